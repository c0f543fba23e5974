using System.Configuration;

namespace GalteRia.Classes
{
    /// <summary>
    /// The addresses of the Garvidex cloud, from GalteRia.exe.config (App.config).
    /// </summary>
    public static class Consts
    {
        public static string GarvidexServiceURL
        {
            get { return Setting("GarvidexServiceURL"); }
        }

        public static string DownloadPackageURL
        {
            get { return Setting("DownloadPackageURL"); }
        }

        /// <summary>
        /// Reads the config file beside GalteRia.exe itself, whichever process has loaded it.
        /// </summary>
        private static string Setting(string key)
        {
            return ConfigurationManager.OpenExeConfiguration(typeof(Consts).Assembly.Location).AppSettings.Settings[key].Value;
        }
    }
}
