using Microsoft.Win32;

namespace PrintManager
{
    /// <summary>
    /// Whether this installation is the OEM build; read from the value "JMOEM" (1 = OEM) of the
    /// registry key that Repositories.SQL names in RegistryPath.
    /// </summary>
    public class OEMSettings
    {
        public bool IsJMOEM { get; set; }

        public OEMSettings()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(Repositories.SQL.RegistryPath))
            {
                IsJMOEM = key != null && System.Convert.ToInt32(key.GetValue("JMOEM", 0)) == 1;
            }
        }
    }
}
