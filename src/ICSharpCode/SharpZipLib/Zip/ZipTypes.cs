using System;
using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Enables customised update of archives
	/// </summary>
	public interface IArchiveStorage
	{
		/// <summary>
		/// Update mode determines how updates are performed on an archive.
		/// </summary>
		FileUpdateMode UpdateMode { get;}

		/// <summary>
		/// Get an output stream to write new archive into
		/// </summary>
		/// <returns>Returns a stream used to write a new archive of modified contents.</returns>
		Stream GetTemporaryOutput();

		/// <summary>
		/// Convert the temporary output to its final form and make it current.
		/// </summary>
		/// <returns>Returns a stream positioned at the start of the archive and with length set to archive length.</returns>
		Stream ConvertTemporaryToFinal();

		/// <summary>
		/// Create a temporary copy of the specified stream
		/// </summary>
		/// <param name="stream">The stream to create a temporary clone of</param>
		/// <returns>Returns a <see cref="Stream"/>Stream that can be used to read archive contents.</returns>
		Stream MakeTemporaryCopy(Stream stream);

		/// <summary>
		/// Return a stream suitable for performing direct updates on the original source.
		/// </summary>
		/// <param name="stream">A stream obtained by <see cref="MakeTemporaryCopy"/> to base direct updates on.</param>
		/// <returns>Returns a stream that can be used to update the original source</returns>
		/// <remarks>If direct updating isnt possible the return value can be null.</remarks>
		Stream OpenForDirectUpdate(Stream stream);

		/// <summary>
		/// Dispose this object
		/// </summary>
		void Dispose();
	}

	/// <summary>
	/// Indicates how archives are updated
	/// </summary>
	public enum FileUpdateMode
	{
		/// <summary>
		/// Perform all updates on temporary files ensuring that the original file is saved.
		/// </summary>
		Safe,
		/// <summary>
		/// Update the archive directly, which is faster but less safe.
		/// </summary>
		Direct,
	}

	/// <summary>
	/// An abstract source of data that can be dynamically supplied.
	/// </summary>
	public interface IDynamicDataSource
	{
		/// <summary>
		/// Returns a <see cref="Stream"/> for the given entry.
		/// </summary>
		/// <param name="entry">The entry to get data for.</param>
		/// <param name="name">The name passed by <see cref="ZipFile"/> to <see cref="ZipFile.GetInputStream"/></param>
		/// <returns>The source of the data for the entry.</returns>
		Stream GetSource(ZipEntry entry, string name);
	}

	/// <summary>
	/// An abstract source of data
	/// </summary>
	public interface IStaticDataSource
	{
		/// <summary>
		/// Gets a source of data for the <see cref="ZipFile"/>
		/// </summary>
		/// <returns>The source of the data.</returns>
		Stream GetSource();
	}

	/// <summary>
	/// Basic factory for creating instances of <see cref="ITaggedData"/>
	/// </summary>
	internal interface ITaggedDataFactory
	{
		/// <summary>
		/// Create an instance using the given data.
		/// </summary>
		/// <param name="tag">The type tag of the item to create.</param>
		/// <param name="data">The data buffer to initialise from.</param>
		/// <param name="offset">The offset within the buffer to start from.</param>
		/// <param name="count">The number of bytes to use from the buffer.</param>
		/// <returns>The created <see cref="ITaggedData"/>.</returns>
		ITaggedData Create(short tag, byte[] data, int offset, int count);
	}

	/// <summary>
	/// The operations that can be in progress while testing an archive.
	/// </summary>
	public enum TestOperation
	{
		/// <summary>
		/// Default value. Initialising
		/// </summary>
		Initialising,
		/// <summary>
		/// Setting current entry
		/// </summary>
		EntryHeader,
		/// <summary>
		/// Testing data for current entry.
		/// </summary>
		EntryData,
		/// <summary>
		/// Testing of the current entry is complete.
		/// </summary>
		EntryComplete,
		/// <summary>
		/// Running miscellaneous tests on archive.
		/// </summary>
		MiscellaneousTests,
		/// <summary>
		/// Testing complete
		/// </summary>
		Complete,
	}

	/// <summary>
	/// Strategy used by the <see cref="ZipFile.TestArchive(bool,TestStrategy)">test archive</see> method
	/// </summary>
	public enum TestStrategy
	{
		/// <summary>
		/// Find the first error only.
		/// </summary>
		FindFirstError,
		/// <summary>
		/// Find all possible errors.
		/// </summary>
		FindAllErrors
	}

	/// <summary>
	/// Delegate invoked during <see cref="ZipFile.TestArchive(bool)">testing</see> if supplied.
	/// </summary>
	public delegate void ZipTestResultHandler(TestStatus status, string message);


	/// <summary>
	/// The kind of compression used for an entry in an archive
	/// </summary>
	public enum CompressionMethod
	{
		/// <summary>
		/// A direct copy of the file contents is held in the archive
		/// </summary>
		Stored = 0,

		/// <summary>
		/// Common Zip compression method using a sliding dictionary
		/// of up to 32KB and secondary compression from Huffman/Shannon-Fano trees
		/// </summary>
		Deflated = 8,
		
        /// <summary>
        /// An extension to deflate with a 64KB window.
        /// </summary>
        Deflate64 = 9,

		/// <summary>
		/// BZip2 is an alternative compression method which provides very good
		/// compression for mant types but is slower than deflating.
		/// </summary>
		BZip2 = 11,

		/// <summary>
		/// WinZip special for AES encryption.
		/// </summary>
		WinZipAES = 99,
	}

	/// <summary>
	/// Flags indicating whether entries should be Zip64 enabled.
	/// </summary>
	public enum UseZip64
	{
		/// <summary>
		/// Dont use Zip64 extensions when writing.
		/// </summary>
		Off,
		/// <summary>
		/// Always use Zip64 extensions when writing.
		/// </summary>
		On,
		/// <summary>
		/// Zip64 extensions will be used if the size of any entry in the archive exceeds
		/// a fixed value or the archive expands to a certain size.
		/// </summary>
		Dynamic
	}
}
