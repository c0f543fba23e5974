// Stand-ins for the Garvidex cloud, which can't be had here: the web service (WebServiceStub) and
// the data cloud's SQL Server (SqlServerStub). Not Garvidex's code: small replacements that let
// GalteRia run against this machine. Started by start.sh; settings in App.config.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;

namespace GarvidexStubs
{
    static class Program
    {
        static void Main()
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            string[] lines = File.ReadAllLines(settings["AccountsFile"]);
            string[] header = lines[0].Split(',');
            List<Dictionary<string, string>> accounts = lines.Skip(1).Where(l => l.Trim() != "")
                .Select(l => header.Zip(l.Split(','), (k, v) => new { k, v }).ToDictionary(p => p.k, p => p.v))
                .ToList();

            Dictionary<string, string> logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            logins[settings["CheckLogin"]] = settings["CheckPassword"];
            foreach (Dictionary<string, string> account in accounts)
                logins[account["database_username"]] = account["database_password"];

            new SqlServerStub(logins, settings["SqlFolder"]).Start(int.Parse(settings["SqlServerPort"]));
            new WebServiceStub(settings, accounts).Start();
            Console.WriteLine("Garvidex stand-ins ready: web service at " + settings["WebServicePrefix"] + ", SQL Server at " + settings["SqlServerHost"] + "," + settings["SqlServerPort"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
