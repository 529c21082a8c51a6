using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Deployment.WindowsInstaller;

namespace InstallerExample
{
    /// <summary>
    /// Does the installer's part for one custom action of PMInstall: loads PMInstall, creates a
    /// session through the engine (msi.dll; here the stand-in libmsi.so), sets the properties the
    /// action reads, calls the action by its name and prints what it wrote and its result.
    /// Usage: InstallerExample.exe Action [Property=value ...] [--mode=InstallRunMode ...]
    /// The engine prints the action's log lines; then come the properties it set and its result.
    /// </summary>
    public class Program
    {
        // The properties the custom actions write.
        static readonly string[] Written = { "PM_CREATE_AND_UPGRADE_RESULT", "PM_SSL_CERT", "PM_SSL_CERT_PASS", "PM_SQL_EXPRESS_PORT" };

        // The stand-in's one extra export: a new, empty session, as the engine gives a custom action.
        [DllImport("msi.dll")]
        static extern int MsiStandInCreateSession();

        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: InstallerExample.exe Action [Property=value ...] [--mode=InstallRunMode ...]");
                return 2;
            }

            MethodInfo action = Assembly.Load("PMInstall").GetType("PMInstall.CustomActions").GetMethod(args[0], BindingFlags.Public | BindingFlags.Static);
            if (action == null || action.GetCustomAttribute<CustomActionAttribute>() == null)
            {
                Console.Error.WriteLine("PMInstall has no custom action {0}", args[0]);
                return 2;
            }

            using (Session session = Session.FromHandle((IntPtr)MsiStandInCreateSession(), true))
            {
                foreach (string arg in args.Skip(1))
                {
                    if (arg.StartsWith("--mode="))
                    {
                        session.SetMode((InstallRunMode)Enum.Parse(typeof(InstallRunMode), arg.Substring("--mode=".Length)), true);
                    }
                    else
                    {
                        int eq = arg.IndexOf('=');
                        session[arg.Substring(0, eq)] = arg.Substring(eq + 1);
                    }
                }

                Dictionary<string, string> before = Written.ToDictionary(name => name, name => session[name]);
                ActionResult result = (ActionResult)action.Invoke(null, new object[] { session });

                foreach (string name in Written.Where(name => session[name] != before[name]))
                {
                    Console.WriteLine("{0}={1}", name, session[name]);
                }
                Console.WriteLine("Result: {0}", result);
                return result == ActionResult.Success ? 0 : 1;
            }
        }
    }
}
