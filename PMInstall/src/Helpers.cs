/*
 * Static helpers for the custom actions: running a console program hidden and capturing its
 * output, making a self-signed certificate with openssl and packing it into a password-protected
 * .pfx, copying setup media into the updates folder, and recording an update row in the Updates
 * table. Most helpers log problems through the session and return null or false instead of
 * throwing. The certificate helper runs the key-generation command first, and the export command
 * depends on the .key and .cer files that the first command leaves in the tools folder.
 */
using Microsoft.Deployment.WindowsInstaller;
using PrintManager;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;

namespace PMInstall
{
    class Helpers
    {
        private const string INFFileName = "IIS_install.inf";

        /// <summary>
        /// Writes the embedded INF text to a temporary file and runs sysocmgr with it as the
        /// unattended answer file. The finally block deletes the INF whether or not the run
        /// succeeded.
        /// </summary>
        internal static void InstallIIS_2003()
        {
            try
            {
                System.IO.File.WriteAllText(GetIISInfPath(), Properties.Resources.IIS6Install);

                //install roles and services
                string commandPath = string.Format("{0}\\sysocmgr.exe", Environment.SystemDirectory);
                string parameters = string.Format("/i:sysoc.inf /u:\"{0}\"", GetIISInfPath());

                Helpers.RunCommandProcessSilent(commandPath, parameters, "");

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                System.IO.File.Delete(GetIISInfPath());
            }
        }

        private static string GetIISInfPath()
        {
            // Path.GetTempPath ends with a directory separator, so plain concatenation gives a
            // valid file path.
            return string.Format("{0}{1}", Path.GetTempPath(), INFFileName);
        }

        /// <summary>
        /// Runs a program with no window and returns its standard output as text. An empty
        /// workingdir means the current directory. Standard error is not captured and the exit code
        /// is not checked.
        /// </summary>
        internal static string RunCommandProcessSilent(string commandPath, string parameters, string workingdir)
        {
            string results = "";

            using System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = commandPath;
            p.StartInfo.Arguments = parameters;
            p.StartInfo.WorkingDirectory = workingdir;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.Start();
            // Output is read to the end before WaitForExit. Waiting first could hang if the child
            // blocks on a full output pipe.
            results = p.StandardOutput.ReadToEnd();
            p.WaitForExit();

            return results;
        }

        /// <summary>
        /// Returns the full path of CN.pfx, or null if any stage fails. For example, with CN "HOST"
        /// and tools folder C:\T, the steps create C:\T\HOST.key and C:\T\HOST.cer and return
        /// C:\T\HOST.pfx.
        /// </summary>
        internal static string CreateSSLCert(Session session, string CN, string certPass)
        {
            string certLoc = null;

            //To run, openssl needs the files openssl.cnf, openssl.exe, libeay32.dll, and ssleay32.dll
            String sslToolsPath = session["TempFolder"]; //..\Local\Temp\2\
            string sslToolsExe = string.Format("{0}\\{1}", sslToolsPath, "openssl.exe");

            //It seems that openssl is extracting into a session temp folder and not the normal temp folder, let's search the logfile directory next since that's where these SHOULD go.

            try
            {
                if(File.Exists(sslToolsExe))
                {
                    session.Log("OpenSSL Exists at Standard Path: {0}", sslToolsExe);
                } else
                {
                    // The fallback is the folder that contains the installer log file.
                    // sslToolsPath changes here as well, so the output files are looked for there
                    // too.
                    sslToolsPath = Path.GetDirectoryName(session["AI_LOGFILELOCATION"]);
                    sslToolsExe = string.Format("{0}\\{1}", sslToolsPath, "openssl.exe");
                    session.Log("Trying OpenSSL at Session Path: {0}", sslToolsExe);

                }
                // This makes a 2048-bit RSA key with no passphrase and a self-signed certificate
                // valid for 1825 days. The file names in the command are relative, which is why
                // sslToolsPath is passed as the working directory.
                string parameters = String.Format(@"req -config openssl.cnf -new -newkey rsa:2048 -days 1825 -nodes -x509 -subj ""/C=US/ST=California/L=Exampleville/O=Print Manager/CN={0}"" -keyout {0}.key  -out {0}.cer", CN);
                RunCommandProcessSilent(sslToolsExe, parameters, sslToolsPath);
            } catch(FileNotFoundException fe)
            {
                session.Log("Could not find needed file {0}, with error {1} ", sslToolsExe, fe.Message);
            }
            catch(Exception e)
            {
                session.Log("Error creating SSL Cert: " + e.Message);
            }
            // These paths must match the relative names used in the req command above.
            string certKey = String.Format("{0}\\{1}.key", sslToolsPath, CN);
            string certCer = String.Format("{0}\\{1}.cer", sslToolsPath, CN);
            if(File.Exists(certKey) && File.Exists(certCer))
            {
                // The export protects the .pfx with certPass and gives the certificate the
                // friendly name shown in quotes.
                string parameters = string.Format("pkcs12 -export -out {0}.pfx -inkey {0}.key -in {0}.cer -name \"PMWebPortal\" -passout pass:{1}", CN, certPass);
                string results = RunCommandProcessSilent(sslToolsExe, parameters, sslToolsPath);
                

                certLoc = String.Format("{0}\\{1}.pfx", sslToolsPath, CN);

                // The key and certificate files are deleted only after the .pfx is confirmed to
                // exist. Otherwise they stay where they are and null is returned.
                if (File.Exists(certLoc))
                {
                    //Nuke the old files as they are not needed.
                    File.Delete(certKey);
                    File.Delete(certCer);
                }
                else
                {
                    certLoc = null;
                }

            } else
            {
                session.Log("Key ({0}) or Cert ({1}) path are invalid", certKey, certCer);
                certLoc = null;
            }

            return certLoc;
        }

        public static string AssemblyDirectory
        {
            get
            {
                // CodeBase is a URI, so the path is unescaped (for example %20 becomes a space)
                // before the directory is taken from it.
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path);
            }
        }

        /// <summary>
        /// Copies the setup file into Updates_Dir under the product version as its file name. It
        /// reports the media's UNC path through the PMUpdates$ share on this machine. For example,
        /// version "9.1.0" gives \\HOST\PMUpdates$\9.1.0.
        /// </summary>
        internal static bool SaveMediaToUpdatesFolder(Session session, string sourceMedia, string ProductVersion, out string updateUNCPath)
        {
            string updateFolder = session["Updates_Dir"];

            if (String.IsNullOrEmpty(updateFolder))
            {
                session.Log("SaveMediaToUpdatesFolder failed because updates folder path was unknown");
                updateUNCPath = null;
                return false;
            }
            if (!Directory.Exists(updateFolder))
            {
                session.Log("SaveMediaToUpdatesFolder failed because updates folder does not exist at {0}", updateFolder);
                updateUNCPath = null;
                return false;
            }
            try
            {
                string downloadPath = string.Format(@"{0}\{1}", updateFolder, ProductVersion);
                // The file is copied under the bare version string as its name. A rerun for the
                // same version overwrites it.
                System.IO.File.Copy(sourceMedia, downloadPath, true);
                // The UNC path is handed out only after the copied file is confirmed to exist.
                if (System.IO.File.Exists(downloadPath))
                {
                    updateUNCPath = string.Format(@"\\{0}\PMUpdates$\{1}", System.Environment.MachineName, ProductVersion);
                    return true;
                }
            } catch (Exception e)
            {
                session.Log("SaveMediaToUpdatesFolder failed to save file with error {0}", e.Message);
            }

            // Every failure path leaves updateUNCPath null.
            updateUNCPath = null;

            return false;
        }

        /// <summary>
        /// Reads the whole media file into memory and stores it, together with the update URL and
        /// UNC path, against the product version. A read failure leaves fileData null, and the row
        /// is still written with NULL media.
        /// </summary>
        internal static bool SaveMediaAndURLToDatabase(Session session, string sourceMedia, string uncPath, string ProductVersion)
        {
            byte[] fileData =  null;
            //Check if file exists
            //Save file to a byte array
            //If not send null
            try
            {
                using (FileStream fileStream = new FileStream(sourceMedia, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(fileStream))
                    {
                        fileData = reader.ReadBytes((int)fileStream.Length);
                    }
                }
            } catch (Exception e)
            {
                session.Log("SaveMediaAndURLToDatabase failed while reading file with error: {0}", e.Message);
            }
            if (fileData == null || fileData.Length == 0)
            {
                session.Log("Media file was null or had 0 bytes, saving only update URL to database");
            }
            //Save files and return url
            try
            {
                PMDatabaseConnectionOptions options = new PMDatabaseConnectionOptions(true);
                string url = session["PM_UpdateUrl"];
                String curDBVersion = session["PM_DatabaseVersion"];
                int curDBVerNum = 0;
                // A missing or non-numeric PM_DatabaseVersion, such as "abc", is stored as 0.
                if(String.IsNullOrEmpty(curDBVersion) || !Int32.TryParse(curDBVersion, out curDBVerNum))
                {
                    curDBVerNum = 0;
                    session.Log("No valid database version found, adding as 0");
                }
                // The batch updates the row for this version if it exists and inserts it
                // otherwise. It then clears Media on all other rows, so only the current version
                // keeps its binary.
                string SQL = @"
if exists (Select NULL From [Updates] WHERE [VersionString] = @versionString ) BEGIN

UPDATE [Updates]
SET [DatabaseVersion] = @databaseVersion
    ,[UpdateURL] = @UpdateURL
    ,[UpdateUNC] = @UpdateUNC
    ,[Media] = @media
WHERE [VersionString] = @versionString

END

else BEGIN

INSERT INTO [Updates]([VersionString],[DatabaseVersion],[UpdateURL],[UpdateUNC],[Media])
    VALUES (@versionString,@databaseVersion,@UpdateURL,@UpdateUNC,@media)

END

Update [Updates] Set [Media] = null WHERE [VersionString] <> @versionString;
";
                using (SqlConnection connection = new SqlConnection(options.GetConnectionString(true)))
                {
                    using (SqlCommand command = new SqlCommand(SQL, connection))
                    {
                        connection.Open();
                        command.CommandTimeout = 120;
                        // String parameter sizes are taken from the actual values.
                        command.Parameters.Add("@versionString", System.Data.SqlDbType.NVarChar, ProductVersion.Length).Value = ProductVersion;
                        command.Parameters.Add("@UpdateURL", System.Data.SqlDbType.NVarChar, url.Length).Value = url;
                        command.Parameters.Add("@UpdateUNC", System.Data.SqlDbType.NVarChar).Value = uncPath ?? "";
                        command.Parameters.Add("@databaseVersion", System.Data.SqlDbType.Int).Value = curDBVerNum;
                        // A null fileData is sent as DBNull with size -1, which SqlClient treats
                        // as varbinary(max). An empty array is sent as zero bytes.
                        command.Parameters.Add("@media", System.Data.SqlDbType.VarBinary, fileData == null ? -1 : fileData.Length).Value = fileData == null ? System.DBNull.Value : (object)fileData;

                        command.ExecuteNonQuery();
                    }
                }
                // True is returned only after the batch has executed. Any exception from opening
                // the connection, building the parameters or executing is logged, and the method
                // returns false.
                return true;
            } catch (Exception e)
            {
                session.Log("SaveMediaAndURLToDatabase failed while saving install to database {0}", e.Message);
            }
            return false;
        }
    }
}
