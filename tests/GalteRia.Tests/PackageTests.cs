/*
 * Tests zip extraction, the package download and the edits to the installed program's config file,
 * each in its own temporary folder. xUnit builds a new PackageTests for each test, so the
 * constructor makes a randomly named folder under the temp path and Dispose deletes it with
 * everything inside. InstalledConnectionString reads the connection string back from a config
 * file, and InstallerTests uses it too.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using GalteRia.Classes;
using Xunit;

namespace GalteRia.Tests
{
    /// <summary>
    /// The package's way in: download, unzip, and the installed program's config file.
    /// </summary>
    public class PackageTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public PackageTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ExtractZip_UnpacksEntriesInFolders_AndStopsOnCancel()
        {
            string zip = Path.Combine(dir, "p.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // A name ending in / is a folder entry with no data, which extraction must turn
                // into an empty folder. The nested entry needs its parent folders created.
                archive.CreateEntry("Help/");
                using (StreamWriter w = new StreamWriter(archive.CreateEntry("a.txt").Open())) w.Write("first");
                using (StreamWriter w = new StreamWriter(archive.CreateEntry("Tools/Bin/b.txt").Open())) w.Write("second");
            }

            CodeHelper.ExtractZip(zip, Path.Combine(dir, "all"), () => false);
            Assert.True(Directory.Exists(Path.Combine(dir, "all", "Help")));
            Assert.Equal("first", File.ReadAllText(Path.Combine(dir, "all", "a.txt")));
            Assert.Equal("second", File.ReadAllText(Path.Combine(dir, "all", "Tools", "Bin", "b.txt")));

            int asked = 0;
            // The cancel handler answers false on its first two calls and true from the third on.
            // The asserts expect a.txt to be extracted but not b.txt, the last entry.
            CodeHelper.ExtractZip(zip, Path.Combine(dir, "cut"), () => ++asked > 2);
            Assert.True(File.Exists(Path.Combine(dir, "cut", "a.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "cut", "Tools", "Bin", "b.txt")));
        }

        [Fact]
        public void Downloader_FetchesThePackageWithProgress_AndStopsWhenCancelled()
        {
            string file = Path.Combine(dir, "garvidex.zip");
            List<int> progress = new List<int>();
            Downloader downloader = new Downloader();
            downloader.OnProgress += (percentage, action) => progress.Add(percentage);
            downloader.OnCancelCheck += () => false;
            // Consts.DownloadPackageURL is expected to name the path that the local web service
            // answers with a zip of its package folder. The unzipped package reports patch 42.
            downloader.Init(Consts.DownloadPackageURL, file, "Garvidex Installation Package");
            Assert.Equal(100, progress[progress.Count - 1]);
            CodeHelper.ExtractZip(file, Path.Combine(dir, "package"), () => false);
            Assert.Equal(42, ralrirexConfigurator.CurrentPatch(Path.Combine(dir, "package")));

            progress.Clear();
            Downloader cancelled = new Downloader();
            cancelled.OnProgress += (percentage, action) => progress.Add(percentage);
            cancelled.OnCancelCheck += () => true;
            // Cancelled from the start, Init reports no progress and leaves the target file empty,
            // overwriting the earlier download. FileInfo.Length would throw if the file were
            // missing.
            cancelled.Init(Consts.DownloadPackageURL, file, "Garvidex Installation Package");
            Assert.Empty(progress);
            Assert.Equal(0, new FileInfo(file).Length);

            // A path the service does not serve gets a 404, which the download surfaces as a
            // WebException.
            Assert.ThrowsAny<System.Net.WebException>(() => new Downloader().Init(Consts.DownloadPackageURL + ".missing", file, "nothing"));
        }

        [Fact]
        public void Configurator_KeepsThePatchAndTheConnectionDetailsInTheConfigFile()
        {
            // A minimal config file holding only the patch setting; the configurator has to add
            // the connection string itself.
            File.WriteAllText(Path.Combine(dir, "ralrirexStockControl.exe.config"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings><add key=\"CurrentPatch\" value=\"42\" /></appSettings></configuration>");
            Assert.Equal(42, ralrirexConfigurator.CurrentPatch(dir));
            ralrirexConfigurator.SetCurrentPatch(dir, 40);
            Assert.Equal(40, ralrirexConfigurator.CurrentPatch(dir));

            ralrirexConfigurator.SetConnectionDetails(dir, "localhost,14330", "shop", "p@ss;word", "shop_user");
            // A second identical call must still leave a config that opens with one readable
            // entry. The password holds @ and ;, which must be quoted so that the builder reads it
            // back unchanged.
            ralrirexConfigurator.SetConnectionDetails(dir, "localhost,14330", "shop", "p@ss;word", "shop_user");
            SqlConnectionStringBuilder written = new SqlConnectionStringBuilder(InstalledConnectionString(dir));
            Assert.Equal("localhost,14330", written.DataSource);
            Assert.Equal("shop", written.InitialCatalog);
            Assert.Equal("shop_user", written.UserID);
            Assert.Equal("p@ss;word", written.Password);
            // Writing the connection details leaves the patch setting as it was set before.
            Assert.Equal(40, ralrirexConfigurator.CurrentPatch(dir));
        }

        internal static string InstalledConnectionString(string installDir)
        {
            // Mapping the file by path makes ConfigurationManager open that program's config
            // instead of the test process's own.
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = Path.Combine(installDir, "ralrirexStockControl.exe.config");
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings["Garvidex"].ConnectionString;
        }
    }
}
