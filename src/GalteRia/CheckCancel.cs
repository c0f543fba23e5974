using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace GalteRia
{
    /// <summary>
    /// Returns true when the user has asked to stop. Checks then return false.
    /// </summary>
    public delegate bool CheckCancel();
}
