// STAND-IN for Microsoft.Web.Administration.ServerManager (IIS), NOT the real thing.
// It reads and writes only the <applicationPools><add .../></applicationPools> entries of an
// applicationHost.config file: the path comes from the environment variable PM_APPHOST_CONFIG,
// else "applicationHost.config" in the current directory.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Web.Administration
{
    public class ServerManager : IDisposable
    {
        public const string ConfigPathVariable = "PM_APPHOST_CONFIG";

        private readonly string configPath;
        private XDocument document;
        private ApplicationPoolCollection applicationPools;

        public ServerManager()
        {
            string path = Environment.GetEnvironmentVariable(ConfigPathVariable);
            configPath = String.IsNullOrEmpty(path) ? "applicationHost.config" : path;
        }

        // Like the real one, the file is read on first use, not in the constructor.
        public ApplicationPoolCollection ApplicationPools
        {
            get
            {
                if (applicationPools == null)
                {
                    document = XDocument.Load(configPath, LoadOptions.PreserveWhitespace);
                    XElement pools = document.Descendants("applicationPools").FirstOrDefault();
                    applicationPools = new ApplicationPoolCollection(pools == null
                        ? Enumerable.Empty<XElement>()
                        : pools.Elements("add"));
                }
                return applicationPools;
            }
        }

        public void CommitChanges()
        {
            if (document != null)
            {
                document.Save(configPath, SaveOptions.DisableFormatting);
            }
        }

        public void Dispose()
        {
            document = null;
            applicationPools = null;
        }
    }
}
