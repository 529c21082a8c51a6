using System;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using Microsoft.Win32;

namespace PrintManager
{
    /// <summary>
    /// The SQL Server connection of the library, the migration program and the installer. Its
    /// values (Server, Catalog and, for SQL authentication, UserName and Password) are read from
    /// the registry key that Repositories.SQL names in RegistryPath; without a UserName the
    /// connection uses integrated security.
    /// </summary>
    public class PMDatabaseConnectionOptions
    {
        public string Server { get; set; }
        public string Catalog { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public PMDatabaseConnectionOptions(bool readRegistry)
        {
            if (!readRegistry)
                return;

            using (var key = Registry.LocalMachine.OpenSubKey(Repositories.SQL.RegistryPath))
            {
                if (key == null)
                    return;
                Server = key.GetValue("Server") as string;
                Catalog = key.GetValue("Catalog") as string;
                UserName = key.GetValue("UserName") as string;
                Password = key.GetValue("Password") as string;
            }
        }

        /// <summary>
        /// With withCatalog the connection opens the catalog, otherwise only the server (used
        /// before the catalog exists). Null when no server is configured.
        /// </summary>
        public string GetConnectionString(bool withCatalog)
        {
            if (string.IsNullOrEmpty(Server))
                return null;

            var builder = new SqlConnectionStringBuilder { DataSource = Server };
            if (withCatalog)
            {
                if (string.IsNullOrEmpty(Catalog))
                    return null;
                builder.InitialCatalog = Catalog;
            }

            if (string.IsNullOrEmpty(UserName))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = UserName;
                builder.Password = Password ?? "";
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// True when the server runs on this machine, so its files are this machine's files.
        /// </summary>
        public bool IsLocal()
        {
            if (string.IsNullOrEmpty(Server))
                return false;

            // "tcp:host\instance,port" names the host before the instance and the port.
            string host = Server.Split('\\', ',')[0];
            if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase) || host.StartsWith("np:", StringComparison.OrdinalIgnoreCase))
                host = host.Substring(host.IndexOf(':') + 1);

            if (host == "." || host.Equals("(local)", StringComparison.OrdinalIgnoreCase) || host.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                || host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return true;

            return IPAddress.TryParse(host, out var address) && IPAddress.IsLoopback(address);
        }
    }
}
