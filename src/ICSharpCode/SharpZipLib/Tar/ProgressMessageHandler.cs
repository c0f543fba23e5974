namespace ICSharpCode.SharpZipLib.Tar
{
	/// <summary>
	/// A delegate that can be registered to receive messages during
	/// read and write operations on a Tar archive.
	/// </summary>
	public delegate void ProgressMessageHandler(TarArchive archive, TarEntry entry, string message);
}
