using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using Microsoft.Win32;
using GalteRia.pub_ws_garvidex;

namespace GalteRia.Classes
{
    /// <summary>
    /// Configures the installed Garvidex program: its config file, ralrirexStockControl.exe.config,
    /// and its registry key.
    /// </summary>
    public static class ralrirexConfigurator
    {
        private const string PatchKey = "CurrentPatch";

        private static Configuration OpenConfig(string installDir)
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = Path.Combine(installDir, "ralrirexStockControl.exe.config");
            // This opens the file in installDir, not this installer's own config, and
            // ConfigurationUserLevel.None merges in no per-user settings.
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }

        /// <summary>
        /// The patch number that the installed package carries.
        /// </summary>
        public static int CurrentPatch(string installDir)
        {
            // A missing CurrentPatch key throws NullReferenceException, and a value that is not an
            // integer throws FormatException.
            return int.Parse(OpenConfig(installDir).AppSettings.Settings[PatchKey].Value);
        }

        public static void SetCurrentPatch(string installDir, int patch)
        {
            Configuration config = OpenConfig(installDir);
            // The key must already be in the file: this overwrites its value and never adds it.
            config.AppSettings.Settings[PatchKey].Value = patch.ToString();
            config.Save();
        }

        /// <summary>
        /// Note the order: password comes before username.
        /// </summary>
        internal static string ConnectionString(string server, string database, string password, string username)
        {
            // The builder quotes values that hold semicolons or quotes, so a password such as a;b
            // reaches the server intact.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server;
            builder.InitialCatalog = database;
            builder.UserID = username;
            builder.Password = password;
            return builder.ConnectionString;
        }

        public static void SetConnectionDetails(string installDir, string server, string database, string password, string username)
        {
            Configuration config = OpenConfig(installDir);
            // Remove does nothing when there is no entry, and Add would refuse a duplicate name,
            // so together they replace or create "Garvidex".
            config.ConnectionStrings.ConnectionStrings.Remove("Garvidex");
            config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings("Garvidex", ConnectionString(server, database, password, username), "System.Data.SqlClient"));
            config.Save();
        }

        /// <summary>
        /// The patch number that the account's database is at, from its AppSettings table.
        /// </summary>
        public static int GetAppSettingsPatchNumber(Account account)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString(account.DatabaseServer, account.DatabaseReference, account.DatabasePassword, account.DatabaseUsername)))
            {
                con.Open();
                SqlCommand cmd = new SqlCommand("SELECT SettingValue FROM AppSettings WHERE SettingName = @name AND SettingCategory = @category", con);
                cmd.Parameters.AddWithValue("@name", "PATCH_NUMBER");
                cmd.Parameters.AddWithValue("@category", "SYSTEM");
                // A missing row makes ExecuteScalar give null, which Convert.ToInt32 turns into 0;
                // a SettingValue that is not numeric throws.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        public static void SetRegistry(string login, string password, string registration, string proxy)
        {
            // CreateSubKey opens the key when it already exists, so these values overwrite earlier
            // ones.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Linn Systems\Garvidex"))
            {
                key.SetValue("Login", login);
                key.SetValue("Password", password);
                key.SetValue("Registration", registration);
                key.SetValue("Proxy", proxy);
            }
        }
    }
}
