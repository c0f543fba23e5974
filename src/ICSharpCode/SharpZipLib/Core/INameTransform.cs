namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// INameTransform transforms names as returned by a scanning operation.
	/// It can be used to modify the name for instances where the generated name should differ from
	/// that source directory.
	/// </summary>
	public interface INameTransform
	{
		/// <summary>
		/// Given a name return a transformed value.
		/// </summary>
		/// <param name="name">The name to transform.</param>
		/// <returns>
		/// The transformed file name.
		/// </returns>
		string TransformFile(string name);

		/// <summary>
		/// Transform a directory name according to the transform rules defined in the object implementing this interface.
		/// </summary>
		/// <param name="name">The name to transform.</param>
		/// <returns>The transformed directory name.</returns>
		string TransformDirectory(string name);
	}
}
