using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using GalteRia.pub_ws_garvidex;

namespace GalteRia.Classes
{
    /// <summary>
    /// Shared helpers of the installer: the web service client, the install log, unzipping,
    /// shortcuts and the write check.
    /// </summary>
    public static class CodeHelper
    {
        private static pub_ws garvidexClient;

        public static pub_ws GarvidexClient
        {
            get
            {
                if (garvidexClient == null)
                    garvidexClient = new pub_ws();
                return garvidexClient;
            }
        }

        /// <summary>
        /// Appends a timestamped line to the install log kept in options["Log"].
        /// </summary>
        public static void AddLogEntry(string entry, Hashtable options)
        {
            options["Log"] = (string)options["Log"] + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + entry + "\r\n";
        }

        public static void AddError(string entry, Hashtable options)
        {
            AddLogEntry("ERROR " + entry, options);
        }

        /// <summary>
        /// Unpacks zipFile into folder, folders included, until CheckCancel says stop.
        /// </summary>
        public static void ExtractZip(string zipFile, string folder, CheckCancel CheckCancel)
        {
            using (ZipFile zip = new ZipFile(zipFile))
            {
                foreach (ZipEntry entry in zip)
                {
                    if (CheckCancel())
                        return;
                    string target = Path.Combine(folder, entry.Name);
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream input = zip.GetInputStream(entry))
                    using (FileStream output = File.Create(target))
                        input.CopyTo(output);
                }
            }
        }

        /// <summary>
        /// Writes an Internet shortcut, name.url, to target into folder.
        /// </summary>
        public static void appShortcutToDesktop(string name, string target, string folder)
        {
            File.WriteAllText(Path.Combine(folder, name + ".url"),
                "[InternetShortcut]\r\nURL=file:///" + target.Replace('\\', '/').TrimStart('/') + "\r\n");
        }

        /// <summary>
        /// Proves dir can be written by writing a file there and removing it.
        /// </summary>
        public static bool HasWritePermissionOnDir(string dir)
        {
            try
            {
                string probe = Path.Combine(dir, Path.GetRandomFileName());
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
