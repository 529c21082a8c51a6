/*
 * Runs the installer's custom actions as separate mono processes of the example program and checks
 * their exit codes and the name=value lines they print. RunAction builds the command line, gives
 * each run a new empty registry folder unless the test overrides MONO_REGISTRY_PATH, and collects
 * stdout; Property then picks one printed property out of those lines. The certificate tests first
 * copy the openssl files into a temp folder, and the IIS test serves the generated certificate
 * with openssl s_server on a free port. One test calls the example's Main in-process instead,
 * closing its forms from a timer, and the MSI test builds a package with msibuild and reads it
 * back with msiinfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using static PrintManager.DatabaseMigration.PMMigrationRunner;

namespace PrintManager.Tests
{
    /// <summary>
    /// The installer's custom actions, each called as the installer calls it, through the example
    /// (examples/InstallerExample) and the stand-in engine.
    /// </summary>
    public class InstallerTests
    {
        /// <summary>
        /// Each call creates a new, uniquely named folder under the temp path, so no two runs share
        /// registry, setup or config files.
        /// </summary>
        static string NewFolder(string name)
        {
            var folder = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Runs the example for one action; env sets the process's environment, args are the
        /// action's properties (name=value). Returns the exit code and the lines printed.
        /// </summary>
        internal static (int ExitCode, string[] Lines) RunAction(IDictionary<string, string> env, string action, params string[] args)
        {
            var exe = typeof(InstallerExample.Program).Assembly.Location;
            // Each property is wrapped in double quotes so that a value containing spaces reaches
            // the action as a single argument.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + action + " " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // MONO_IOMAP=all makes mono accept paths regardless of case and backslash separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // No registry settings unless the test gives some.
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = NewFolder("pm-registry");
            // The test's variables are applied after the defaults, so a given MONO_REGISTRY_PATH
            // replaces the new empty folder.
            foreach (var pair in env ?? new Dictionary<string, string>())
                start.EnvironmentVariables[pair.Key] = pair.Value;
            using (var process = Process.Start(start))
            {
                // Stderr is drained asynchronously and discarded while stdout is read to the end,
                // so a full stderr pipe cannot stall the child.
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        static string Property(string[] lines, string name)
        {
            // Returns null when the property was not printed and throws if it was printed more
            // than once. The value is everything after the first "=".
            return lines.Where(l => l.StartsWith(name + "=")).Select(l => l.Substring(name.Length + 1)).SingleOrDefault();
        }

        /// <summary>
        /// A temp folder holding openssl.exe and openssl.cnf, as the installer unpacks them.
        /// </summary>
        static string TempFolderWithOpenssl()
        {
            // Walks up from the test assembly's folder to the nearest ancestor that holds
            // stubs/openssl.
            var dir = new FileInfo(typeof(InstallerTests).Assembly.Location).Directory;
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "openssl")))
                dir = dir.Parent;
            var folder = NewFolder("pm-temp");
            foreach (var file in new[] { "openssl.exe", "openssl.cnf" })
                File.Copy(Path.Combine(dir.FullName, "stubs", "openssl", file), Path.Combine(folder, file));
            return folder;
        }

        static (string Pfx, string Password) CreateCertificate()
        {
            // Runs CreateSSLCert with the folder holding openssl and reads back the pfx path and
            // its password from the printed lines. A non-zero exit fails the calling test here.
            var (code, lines) = RunAction(null, "CreateSSLCert", "TempFolder=" + TempFolderWithOpenssl() + "/");
            Assert.Equal(0, code);
            return (Property(lines, "PM_SSL_CERT"), Property(lines, "PM_SSL_CERT_PASS"));
        }

        [Fact]
        public void CreateSSLCertLeavesAPfxForThisMachineAndItsPassword()
        {
            var (pfx, password) = CreateCertificate();

            // The printed path may use backslashes, so they are turned into slashes before the
            // file is opened.
            var certificate = new X509Certificate2(pfx.Replace('\\', '/'), password);
            Assert.True(certificate.HasPrivateKey);
            Assert.Contains("CN=" + Environment.MachineName, certificate.Subject);
        }

        [Fact]
        public void CreateSSLCertWithoutOpensslLeavesNoCertificate()
        {
            // Without openssl in TempFolder the action still exits 0, but it prints no PM_SSL_CERT
            // and logs the invalid key path instead.
            var (code, lines) = RunAction(null, "CreateSSLCert", "TempFolder=" + NewFolder("pm-temp") + "/");
            Assert.Equal(0, code);
            Assert.Null(Property(lines, "PM_SSL_CERT"));
            Assert.Contains(lines, l => l.StartsWith("Key (") && l.EndsWith("path are invalid"));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void InitializeIISSiteSucceedsOnlyWhenTheSiteAnswers(bool listening)
        {
            var (pfx, password) = CreateCertificate();
            // The pfx is converted into an unencrypted PEM holding both certificate and key,
            // because s_server below reads -cert and -key from the same file.
            var pem = Path.ChangeExtension(pfx.Replace('\\', '/'), ".pem");
            Process.Start("openssl", "pkcs12 -in \"" + pfx.Replace('\\', '/') + "\" -passin pass:" + password + " -nodes -out \"" + pem + "\"").WaitForExit();

            // Listening on port 0 lets the system choose a free port. The listener is stopped at
            // once so that openssl can take the same port.
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Process server = null;
            try
            {
                if (listening)
                {
                    server = Process.Start(new ProcessStartInfo("openssl", "s_server -quiet -www -accept " + port + " -cert \"" + pem + "\" -key \"" + pem + "\"")
                    {
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                    });
                    // Polls every 100 ms until s_server accepts a connection. The exception filter
                    // lets the failure at tries = 50 propagate, which limits the wait to about
                    // five seconds.
                    for (var tries = 0; ; tries++)
                    {
                        try { using (new TcpClient("127.0.0.1", port)) break; }
                        catch (SocketException) when (tries < 50) { System.Threading.Thread.Sleep(100); }
                    }
                }

                // The action builds its URL from the machine name, the SSL port and the virtual
                // directory. It exits 1 when nothing answers on that port.
                var (code, lines) = RunAction(null, "InitializeIISSite", "PM_WEB_PORT_SSL=" + port, "PM_WEB_VIR_DIR=PrintManager");
                Assert.Contains(string.Format("Initializing url: https://{0}:{1}/PrintManager", Environment.MachineName, port), lines);
                Assert.Equal(listening ? 0 : 1, code);
            }
            finally
            {
                // The server exists only in the listening case. It is killed and awaited so that
                // it is gone before the test ends.
                if (server != null)
                {
                    server.Kill();
                    server.WaitForExit();
                }
            }
        }

        [Theory]
        [InlineData("49172", "49172")]
        [InlineData("0", null)]
        [InlineData(null, null)]
        public void DetermineSQLPMPPortTakesOnlyAPositivePortFromTheRegistry(string registered, string expected)
        {
            var registry = NewFolder("pm-registry");
            if (registered != null)
            {
                // Writes TcpPort the way mono's file-based registry stores it: one lower-case
                // folder per key under LocalMachine, with a values.xml listing the values.
                var key = Path.Combine(registry, "LocalMachine", "software", "microsoft", "microsoft sql server", "pmp", "mssqlserver", "supersocketnetlib", "tcp");
                Directory.CreateDirectory(key);
                File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"TcpPort\" type=\"string\">" + registered + "</value></values>");
            }

            // PM_SQL_EXPRESS_PORT goes in as 1433, yet it is missing from the output when the
            // registry holds 0 or nothing. The action prints it only when it takes a positive port
            // from the registry.
            var (code, lines) = RunAction(new Dictionary<string, string> { ["MONO_REGISTRY_PATH"] = registry }, "DetermineSQLPMPPort", "PM_SQL_EXPRESS_PORT=1433");
            Assert.Equal(0, code);
            Assert.Equal(expected, Property(lines, "PM_SQL_EXPRESS_PORT"));
        }

        /// <summary>
        /// Runs the example in this process (the tests run under xvfb-run), with a timer that closes
        /// and records every form shown, so the message box does not block.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RebootRequiredShowsItsMessageBoxWhenTheModeAsksForAReboot(bool reboot)
        {
            var shown = new List<string>();
            int code;
            using (var timer = new Timer { Interval = 200 })
            {
                // Every 200 ms each open form is recorded by type name and closed, so a modal
                // message box returns and Main can finish.
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        shown.Add(form.GetType().Name);
                        form.Close();
                    }
                };
                timer.Start();
                // With --mode=RebootAtEnd exactly one MessageBoxForm must appear, and without it
                // no form may appear. Both runs exit 0.
                code = InstallerExample.Program.Main(reboot ? new[] { "RebootRequired", "--mode=RebootAtEnd" } : new[] { "RebootRequired" });
            }
            Assert.Equal(0, code);
            Assert.Equal(reboot ? new[] { "MessageBoxForm" } : new string[0], shown.ToArray());
        }

        [Theory]
        [InlineData("printmanagerpool", true)]
        [InlineData("OtherPool", false)]
        public void UpdateApplicationPoolVersionChangesTheNamedPool(string poolName, bool changed)
        {
            var config = Path.Combine(NewFolder("pm-iis"), "applicationHost.config");
            // Two pools are written so the test can show that only the named one changes.
            var original = "<configuration><system.applicationHost><applicationPools>" +
                "<add name=\"DefaultAppPool\" managedRuntimeVersion=\"v2.0\" managedPipelineMode=\"Classic\" />" +
                "<add name=\"PrintManagerPool\" managedRuntimeVersion=\"v2.0\" managedPipelineMode=\"Classic\" />" +
                "</applicationPools></system.applicationHost></configuration>";
            File.WriteAllText(config, original);

            // The pool name is matched regardless of case: "printmanagerpool" switches
            // PrintManagerPool to v4.0 Integrated, while DefaultAppPool stays v2.0 Classic.
            var (code, lines) = RunAction(new Dictionary<string, string> { ["PM_APPHOST_CONFIG"] = config }, "UpdateApplicationPoolVersion", "PM_APP_POOL_NAME=" + poolName);
            Assert.Equal(0, code);
            var text = File.ReadAllText(config);
            if (changed)
            {
                Assert.Contains("<add name=\"DefaultAppPool\" managedRuntimeVersion=\"v2.0\" managedPipelineMode=\"Classic\" />", text);
                Assert.Contains("<add name=\"PrintManagerPool\" managedRuntimeVersion=\"v4.0\" managedPipelineMode=\"Integrated\" />", text);
            }
            else
            {
                // For an unknown pool the file must keep exactly the text written, and the action
                // logs the name as invalid while still exiting 0.
                Assert.Equal(original, text);
                Assert.Contains(lines, l => l.Contains(poolName + " is not a valid App Pool"));
            }
        }

        [Theory]
        [InlineData("CheckAndInstallDatabase", "creating or upgrading")]
        [InlineData("OverwriteDatabase", "overwriting")]
        public void DatabaseActionsWithoutSqlServerStoreTheFailureNumber(string action, string doing)
        {
            var registry = NewFolder("pm-registry");
            // Writes the settings from MigrationProgramTests.NoServer into the new registry
            // folder, so the action has settings to use yet exits 1.
            MigrationProgramTests.WriteSettings(registry, MigrationProgramTests.NoServer);

            var (code, lines) = RunAction(new Dictionary<string, string> { ["MONO_REGISTRY_PATH"] = registry }, action);
            Assert.Equal(1, code);
            // The printed property is the result's numeric value, and the log line names the same
            // result by its enum name, so the two must agree.
            var result = (DatabaseUpgradeResult)int.Parse(Property(lines, "PM_CREATE_AND_UPGRADE_RESULT"));
            Assert.NotEqual(DatabaseUpgradeResult.Success, result);
            Assert.Contains(lines, l => l.StartsWith(result + " result " + doing + " database with exception: "));
        }

        /// <summary>
        /// A downgrade is tried only for a prior version from the base 900000 up that is below the
        /// new one; a failed one names its result (NoDatabaseConnection without settings, where
        /// RevertTo gives no exception).
        /// </summary>
        [Theory]
        [InlineData(true, "900010", "900080", 1, @"^SQL\w+ result downgrading database with exception: \w")]
        [InlineData(false, "900010", "900080", 1, @"^NoDatabaseConnection result downgrading database with exception: $")]
        [InlineData(false, "900080", "900080", 0, @"^No Change Required, Leaving at 900080$")]
        [InlineData(false, "9", "900080", 0, @"^Error parsing old and new database versions - Old: 9 - New: 900080$")]
        [InlineData(false, "", "900080", 0, @"^Error parsing old and new database versions - Old:  - New: 900080$")]
        public void RollbackDatabaseDowngradesOnlyAfterAnUpgrade(bool settings, string prior, string current, int expectedCode, string expectedLine)
        {
            var registry = NewFolder("pm-registry");
            if (settings)
                MigrationProgramTests.WriteSettings(registry, MigrationProgramTests.NoServer);

            // "9" is below the 900000 base and "" is not a number. Both print the parsing message
            // and exit 0 without attempting a downgrade.
            var (code, lines) = RunAction(new Dictionary<string, string> { ["MONO_REGISTRY_PATH"] = registry }, "RollbackDatabase",
                "PM_OriginalDatabaseVersion=" + prior, "PM_DatabaseVersion=" + current);
            Assert.Equal(expectedCode, code);
            Assert.Contains(lines, l => Regex.IsMatch(l, expectedLine));
            // A tried downgrade stores its result's number, as the other database actions do.
            Assert.Equal(expectedCode == 1, Property(lines, "PM_CREATE_AND_UPGRADE_RESULT") is string stored && stored != "0");
        }

        /// <summary>
        /// With no database the folder copy alone makes the action succeed; a rerun for the same
        /// version overwrites the copy.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void SaveInstallationCopiesTheSetupFileIntoTheUpdatesFolder(int runs)
        {
            var folder = NewFolder("pm-setup");
            var setup = Path.Combine(folder, "setup.exe");
            // Updates exists beforehand for the action to copy into, and the copy is named after
            // ProductVersion.
            var updates = Directory.CreateDirectory(Path.Combine(folder, "Updates")).FullName;

            for (var run = 1; run <= runs; run++)
            {
                // Each run writes different content, so the final check proves that the second run
                // replaced the first copy.
                File.WriteAllText(setup, "setup, run " + run);
                var (code, _) = RunAction(null, "SaveInstallation", "AI_SETUPEXEPATH=" + setup, "ProductVersion=10.2.3", "Updates_Dir=" + updates);
                Assert.Equal(0, code);
            }
            Assert.Equal("setup, run " + runs, File.ReadAllText(Path.Combine(updates, "10.2.3")));
        }

        [Fact]
        public void SaveInstallationFailsWhenNeitherTheFolderNorTheDatabaseTakesIt()
        {
            var setup = Path.Combine(NewFolder("pm-setup"), "setup.exe");
            File.WriteAllText(setup, "setup");

            // No Updates_Dir is given, so the folder copy cannot happen. With no database either,
            // the action exits 1 and logs why the folder copy failed.
            var (code, lines) = RunAction(null, "SaveInstallation", "AI_SETUPEXEPATH=" + setup, "ProductVersion=10.2.3");
            Assert.Equal(1, code);
            Assert.Contains("SaveMediaToUpdatesFolder failed because updates folder path was unknown", lines);
        }

        /// <summary>
        /// The library's MSIHelpers sets one property of an .msi file (made and read back with msitools);
        /// a name that isn't in the Property table gives false and leaves the file as it was.
        /// </summary>
        [Fact]
        public void SetMSIPropertyChangesOnlyTheNamedPropertyInTheFile()
        {
            var folder = NewFolder("pm-msi");
            var msi = Path.Combine(folder, "setup.msi");
            // The .idt text follows msitools' import layout: a line of column names, a line of
            // column types, a line with the table name and key column, then one row per property.
            File.WriteAllText(Path.Combine(folder, "Property.idt"), "Property\tValue\r\ns72\tl0\r\nProperty\tProperty\r\nPM_URL\thttp://localhost/\r\nPM_PRINTER_NAME\tOffice\r\n");
            Process.Start("msibuild", "\"" + msi + "\" -i \"" + Path.Combine(folder, "Property.idt") + "\"").WaitForExit();

            // MSI_PROPERTY_WEB_URL names the PM_URL row, as the exported rows below show.
            Assert.True(MSI.MSIHelpers.SetMSIProperty(msi, MSI.MSIHelpers.MSI_PROPERTY_WEB_URL, "https://localhost:8443/pm"));
            var export = new ProcessStartInfo("msiinfo", "export \"" + msi + "\" Property") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(export))
            {
                // Skip(3) drops the export's three header lines. The rows must keep their order,
                // with only PM_URL changed.
                var rows = process.StandardOutput.ReadToEnd().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Skip(3);
                Assert.Equal(new[] { "PM_URL\thttps://localhost:8443/pm", "PM_PRINTER_NAME\tOffice" }, rows);
            }

            // The file's bytes are saved first to prove that a failed set writes nothing.
            var before = File.ReadAllBytes(msi);
            Assert.False(MSI.MSIHelpers.SetMSIProperty(msi, "PM_NOT_THERE", "x"));
            Assert.Equal(before, File.ReadAllBytes(msi));
        }
    }
}
