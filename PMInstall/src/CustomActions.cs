/*
 * Windows Installer custom actions for an installation that keeps its database, IIS site and
 * update media in step with the installed version. Every action reads its inputs from installer
 * session properties and writes its results back into them. The database actions (create and
 * upgrade, revert or overwrite) drive the migration runner and store its numeric result in
 * PM_CREATE_AND_UPGRADE_RESULT. The certificate and media actions pass the real work to Helpers
 * and turn its null or false results into session values or a Failure. DetermineSQLPMPPort and
 * RebootRequired catch and log their errors and return Success, so they cannot stop the install.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Microsoft.Deployment.WindowsInstaller;
using PrintManager.DatabaseMigration;
using System.Net;
using System.Net.Security;
using Microsoft.Web.Administration;

namespace PMInstall
{
    /// <summary>
    /// Each public static method is a separate entry point that the installer calls with the
    /// current Session. The methods share no fields, only the session properties they read and set.
    /// </summary>
    public class CustomActions
    {
        /// <summary>
        /// Creates the database and then upgrades it. PM_CREATE_AND_UPGRADE_RESULT ends up holding
        /// the result of whichever step ran last.
        /// </summary>
        [CustomAction]
        public static ActionResult CheckAndInstallDatabase(Session session)
        {
            try
            {
                string error;
                PMMigrationRunner runner = new PMMigrationRunner();
                // Upgrade runs only when Create reports Success, so a failed create is never
                // followed by an upgrade attempt. Any other result goes straight to the failure
                // branch below.
                PMMigrationRunner.DatabaseUpgradeResult result = runner.Create(out error);
                if (result == PMMigrationRunner.DatabaseUpgradeResult.Success)
                {
                    result = runner.Upgrade(out error);
                }
                // The numeric enum value is stored before the success check, so the outcome is
                // visible as a session property even when the action then returns Failure.
                session["PM_CREATE_AND_UPGRADE_RESULT"] = ((int)result).ToString();
                if (result != PMMigrationRunner.DatabaseUpgradeResult.Success)
                {
                    // If Create failed, error holds Create's message, because Upgrade never ran to
                    // overwrite it.
                    session.Log("{0} result creating or upgrading database with exception: {1}", result, error);
                    return ActionResult.Failure;
                }
            } catch (Exception exe)
            {
                // An exception thrown before the assignment above leaves
                // PM_CREATE_AND_UPGRADE_RESULT untouched, and only the exception message is
                // logged.
                session.Log("Unknown result creating or upgrading database with exception: {0}", exe.Message);
                return ActionResult.Failure;
            }
            return ActionResult.Success;
        }

        /// <summary>
        /// Reverts the database to the version recorded before this install. For example, prior
        /// 900100 and new 900200 gives RevertTo(900100). Prior 900200 and new 900200 leaves the
        /// database alone. A prior of 0 takes the parse-error branch.
        /// </summary>
        [CustomAction]
        public static ActionResult RollbackDatabase(Session session)
        {
            try
            {
                int priorVersion, newVersion;
                // Both versions must parse, and the prior one must be at least the base version
                // 900000 (the migrations below it are forward-only), before anything is touched. A
                // missing or unparsable property is only logged, and the action still returns
                // Success, so rollback itself never fails on bad input.
                if (Int32.TryParse(session["PM_OriginalDatabaseVersion"], out priorVersion) && priorVersion >= 900000 && Int32.TryParse(session["PM_DatabaseVersion"], out newVersion) && newVersion > 0)
                {
                    session.Log("Analyzing rollback downgrade options Old Version: {0} - New Version: {1}", session["PM_OriginalDatabaseVersion"], session["PM_DatabaseVersion"]);
                    // A revert happens only when the install actually raised the version. An equal
                    // or lower new version is logged and left as it is.
                    if (newVersion > priorVersion)
                    {
                        session.Log("Downgrading database to {0}", session["PM_OriginalDatabaseVersion"]);
                        PMMigrationRunner runner = new PMMigrationRunner();
                        // RevertTo hands back an Exception rather than a string, which is why the
                        // log below uses its Message.
                        Exception error = null;
                        PMMigrationRunner.DatabaseUpgradeResult result = runner.RevertTo(priorVersion, out error);
                        session["PM_CREATE_AND_UPGRADE_RESULT"] = ((int)result).ToString();
                        if (result != PMMigrationRunner.DatabaseUpgradeResult.Success)
                        {
                            // RevertTo gives no exception for NoDatabaseConnection.
                            session.Log("{0} result downgrading database with exception: {1}", result, error?.Message);
                            return ActionResult.Failure;
                        }
                    } else
                    {
                        session.Log("No Change Required, Leaving at {0}", session["PM_DatabaseVersion"]);
                    }
                } else
                {
                    session.Log("Error parsing old and new database versions - Old: {0} - New: {1}", session["PM_OriginalDatabaseVersion"], session["PM_DatabaseVersion"]);
                }
            } catch (Exception exe)
            {
                session.Log("Unknown result downgrading the database with exception: {0}", exe.Message);
                return ActionResult.Failure;
            }
            return ActionResult.Success;
        }

        /// <summary>
        /// Runs the runner's Overwrite in a single step. It records the result and handles failure
        /// the same way the create-and-upgrade action does.
        /// </summary>
        [CustomAction]
        public static ActionResult OverwriteDatabase(Session session)
        {
            try
            {
                string error;
                PMMigrationRunner runner = new PMMigrationRunner();
                PMMigrationRunner.DatabaseUpgradeResult result = runner.Overwrite(out error);
                session["PM_CREATE_AND_UPGRADE_RESULT"] = ((int)result).ToString();
                if (result != PMMigrationRunner.DatabaseUpgradeResult.Success)
                {
                    session.Log("{0} result overwriting database with exception: {1}", result, error);
                    return ActionResult.Failure;
                }
            }
            catch (Exception exe)
            {
                session.Log("Unknown result overwriting database with exception: {0}", exe.Message);
                return ActionResult.Failure;
            }
            return ActionResult.Success;
        }

        /// <summary>
        /// The password is the first 8 characters of a fresh Guid string, which in the default
        /// format are 8 hex digits. A new password is made on every run.
        /// </summary>
        [CustomAction]
        public static ActionResult CreateSSLCert(Session session)
        {
            try
            {
                string certPass = Guid.NewGuid().ToString().Substring(0, 8);
                // The helper returns null instead of throwing when it cannot produce the .pfx. In
                // that case the location is still stored and the action still returns Success.
                string certLoc = Helpers.CreateSSLCert(session, Environment.MachineName, certPass);

                session["PM_SSL_CERT"] = certLoc;
                session["PM_SSL_CERT_PASS"] = certPass;
            } catch (Exception e)
            {
                session.Log(e.Message);
                return ActionResult.Failure;
            }
            return ActionResult.Success;
        }

        [CustomAction]
        public static ActionResult InitializeIISSite(Session session)
        {
            try
            {
                string url = string.Format("https://{0}:{1}/{2}", Environment.MachineName, session["PM_WEB_PORT_SSL"], session["PM_WEB_VIR_DIR"]);
                session.Log("Initializing url: {0}", url);
#pragma warning disable CS0618 // Type or member is obsolete
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                //The local site uses a self-signed certificate, so only an untrusted chain is tolerated, and only for this request
                request.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None || sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors; };
                WebProxy proxy = new WebProxy("myproxy", 80);
                proxy.BypassProxyOnLocal = true;
#pragma warning restore CS0618 // Type or member is obsolete
                request.Proxy = WebProxy.GetDefaultProxy();

                using WebResponse response = request.GetResponse();

            }
            catch (Exception e)
            {
                session.Log(e.Message);
                return ActionResult.Failure;
            }
            return ActionResult.Success;
        }

        /// <summary>
        /// Looks up the TCP port configured for the named SQL Server instance and, if it finds one,
        /// copies it into PM_SQL_EXPRESS_PORT.
        /// </summary>
        [CustomAction]
        public static ActionResult DetermineSQLPMPPort(Session session)
        {
            try
            {
                // Registry.GetValue returns null if the key is missing and the "0" default if only
                // the TcpPort value is missing. The check below rejects both cases.
                object port = Microsoft.Win32.Registry.GetValue(Microsoft.Win32.Registry.LocalMachine.Name + "\\SOFTWARE\\Microsoft\\Microsoft SQL Server\\PMP\\MSSQLServer\\SuperSocketNetLib\\Tcp", "TcpPort", "0");

                int portNum;

                // Only a string holding a positive integer is accepted. "1433" is copied, while
                // "", "0" or a non-string registry value leave PM_SQL_EXPRESS_PORT as it was.
                if (null != port && port is string && Int32.TryParse(port as string, out portNum) && portNum > 0)
                {
                    session["PM_SQL_EXPRESS_PORT"] = port as string;
                    session.Log("Detected SQL PMP Port : {0}", port);
                }
            }
            catch (Exception e)
            {
                session.Log("Failed on action DetermineSQLPMPPort() : {0}", e.Message);
            }
            return ActionResult.Success;
        }
        
        /// <summary>
        /// Checks that the setup file path, the file itself and the product version are all
        /// present, then saves the media in two independent ways.
        /// </summary>
        [CustomAction]
        public static ActionResult SaveInstallation(Session session)
        {
            //Get installation paths
            bool mediaSavedToFolder = false;
            bool mediaSavedToDatabase = false;

            try
            {
                string setupEXEPath = session["AI_SETUPEXEPATH"];
                string productVersion = session["ProductVersion"];
                
                if(String.IsNullOrEmpty(setupEXEPath))
                {
                    session.Log("SaveInstallation failed because AI_SETUPEXEPATH path was unknown");
                    return ActionResult.Failure;
                }
                if(!System.IO.File.Exists(setupEXEPath))
                {
                    session.Log("SaveInstallation failed because installation was not found at {0}", setupEXEPath);
                    return ActionResult.Failure;
                }
                if(String.IsNullOrEmpty(productVersion))
                {
                    session.Log("SaveInstallation failed because ProductVersion was unknown.");
                    return ActionResult.Failure;
                }

                string updateUNCPath;
                // updateUNCPath is null when the folder copy fails. The database save then stores
                // an empty UNC path (the column is NOT NULL).
                mediaSavedToFolder = Helpers.SaveMediaToUpdatesFolder(session, setupEXEPath, productVersion, out updateUNCPath);

                // The database save runs even if the folder copy failed. It then receives a null
                // UNC path.
                mediaSavedToDatabase = Helpers.SaveMediaAndURLToDatabase(session, setupEXEPath, updateUNCPath, productVersion);
            }
            catch (Exception e)
            {
                session.Log(e.Message);
                return ActionResult.Failure;
            }

            // One successful save is enough. For example, a failed folder copy followed by a
            // successful database save still returns Success.
            if(mediaSavedToDatabase || mediaSavedToFolder)
            {
                return ActionResult.Success;
            } else
            {
                return ActionResult.Failure;
            }
        }

        /// <summary>
        /// Only tells the user that a reboot is needed, and only when the installer's run mode says
        /// it will reboot at the end. It does not schedule a reboot itself.
        /// </summary>
        [CustomAction]
        public static ActionResult RebootRequired(Session session)
        {
            try
            {
                if(session.GetMode(InstallRunMode.RebootAtEnd))
                {
                    MessageBox.Show("Reboot Required");
                }
            }
            catch (Exception e)
            {
                session.Log("Failed on RebootRequired() : {0}", e.Message);
            }
            return ActionResult.Success;
        }

        /// <summary>
        /// Switches the application pool named in PM_APP_POOL_NAME to the v4.0 runtime in
        /// Integrated pipeline mode. A missing pool or an error inside the try is only logged, and
        /// the action returns Success.
        /// </summary>
        [CustomAction]
        public static ActionResult UpdateApplicationPoolVersion(Session session)
        {
            using (ServerManager mgr = new ServerManager())
            {
                string AppPoolName = session["PM_APP_POOL_NAME"];
                try
            {

                    ApplicationPool pool = null;
                    foreach (var ap in mgr.ApplicationPools)
                    {
                        // The name match ignores case. The loop does not stop, so if more than one
                        // pool matched, the last one would be used.
                        if (String.Compare(ap.Name, AppPoolName, true) == 0)
                        {
                            pool = ap;
                        }
                    }
                    if (pool != null)
                    {
                        pool.ManagedRuntimeVersion = "v4.0";
                        pool.ManagedPipelineMode = ManagedPipelineMode.Integrated;
                        // CommitChanges writes the two settings to the IIS configuration. It is
                        // reached only when a matching pool was found.
                        mgr.CommitChanges();
                    }
                    else
                    {
                        session.Log(String.Format("Failed on UpdateApplicationPoolVersion() : {0} is not a valid App Pool.  Manually update your Application Pool to use .NET 4.0", AppPoolName));
                    }
                }
                catch (Exception e)
                {
                    session.Log(String.Format("Failed on UpdateApplicationPoolVersion() : {0} failed to update to .NET 4.0 with error: {1}.  Manually update your Application Pool to use .NET 4.0.", AppPoolName, e.Message));
                }
            }

            return ActionResult.Success;
        }

    }
}
