namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Scanning filters support
	/// </summary>
	public interface IScanFilter
	{
		/// <summary>
		/// Test a name to see if it 'matches'
		/// </summary>
		/// <param name="name">The name to test.</param>
		/// <returns>Returns true if the name 'matches' false otherwise</returns>
		bool IsMatch(string name);
	}
}
