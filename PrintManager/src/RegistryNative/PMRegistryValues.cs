using System.IO;
using Microsoft.Win32;

namespace PrintManager.RegistryNative
{
    /// <summary>
    /// Values of the registry key that Repositories.SQL names in RegistryPath.
    /// </summary>
    public static class PMRegistryValues
    {
        /// <summary>
        /// The folder holding the shared components (the PDF library's files): the value
        /// "CommonDirectory", or this assembly's folder when the value is missing or empty.
        /// </summary>
        public static string CommonDirectory
        {
            get
            {
                using (var key = Registry.LocalMachine.OpenSubKey(Repositories.SQL.RegistryPath))
                {
                    var directory = key == null ? null : key.GetValue("CommonDirectory") as string;
                    return string.IsNullOrEmpty(directory) ? Path.GetDirectoryName(typeof(PMRegistryValues).Assembly.Location) : directory;
                }
            }
        }
    }
}
