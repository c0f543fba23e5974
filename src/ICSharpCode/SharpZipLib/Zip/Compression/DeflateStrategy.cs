namespace ICSharpCode.SharpZipLib.Zip.Compression
{
	/// <summary>
	/// This enum contains the possible values for the Deflate strategy
	/// </summary>
	/// <remarks>
	/// Use <see cref="DeflateStrategy.Filtered"/> for data produced by a filter or predictor.
	/// <see cref="DeflateStrategy.HuffmanOnly"/> force Huffman encoding only.
	/// </remarks>
	public enum DeflateStrategy
	{
		/// <summary>
		/// The default strategy.
		/// </summary>
		Default = 0,

		/// <summary>
		/// This strategy should be used when the data to be compressed has been
		/// preprocessed or filtered.
		/// </summary>
		Filtered = 1,
		
		/// <summary>
		/// Huffman coding only
		/// </summary>
		HuffmanOnly = 2,
	}
}
