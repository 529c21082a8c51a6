/*
 * Tests the database migration program from outside and the mapping of SQL errors to upgrade
 * results. RunProgram starts the migration assembly under mono with a private registry folder;
 * WriteSettings fills that folder with the connection settings the program reads. The result is
 * the exit code and standard output. Those tests point at a server address where nothing listens,
 * so only the no-connection, failure, refusal and usage paths run. MakeSqlException builds a
 * SqlException with a chosen number and severity through non-public members, so SimplifySqlError
 * can be checked without a server.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using PrintManager.DatabaseMigration;
using Xunit;
using static PrintManager.DatabaseMigration.PMMigrationRunner;

namespace PrintManager.Tests
{
    public class MigrationProgramTests
    {
        /// <summary>
        /// Runs the migration program as a user would, with its registry settings in a folder of
        /// the test's own (mono keeps the registry in files under MONO_REGISTRY_PATH).
        /// </summary>
        internal static (int ExitCode, string Output) RunProgram(string server, params string[] args)
        {
            // Each run gets a folder of its own, so settings from one run never reach another.
            // With a null server the folder is not created, and the program finds no settings at
            // all.
            var registry = Path.Combine(Path.GetTempPath(), "pm-registry-" + Guid.NewGuid().ToString("N"));
            if (server != null)
                WriteSettings(registry, server);

            var exe = typeof(PMMigrationRunner).Assembly.Location;
            // Arguments are joined with single spaces and no quoting, so each argument must be
            // free of spaces.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            using (var process = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a child writing more
                // than the pipe buffer holds cannot block while the test waits.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        internal static void WriteSettings(string registry, string server)
        {
            // Builds the key folder as the registry folder, then LocalMachine, then each part of
            // the settings path in lower case; for example a path "A\B" becomes
            // <registry>/LocalMachine/a/b.
            var key = Path.Combine(new[] { registry, "LocalMachine" }.Concat(Repositories.SQL.RegistryPath.ToLowerInvariant().Split('\\')).ToArray());
            Directory.CreateDirectory(key);
            // The server text is placed into the XML unescaped, so it must not contain XML markup
            // characters.
            File.WriteAllText(Path.Combine(key, "values.xml"),
                "<values><value name=\"Server\" type=\"string\">" + server + "</value>" +
                "<value name=\"Catalog\" type=\"string\">PrintManager</value>" +
                "<value name=\"UserName\" type=\"string\">sa</value><value name=\"Password\" type=\"string\">x</value></values>");
        }

        // Port 1 on this machine: nothing listens, so the connection is refused at once.
        internal const string NoServer = "127.0.0.1,1";

        [Fact]
        public void WithoutSettingsTheProgramExitsWithNoDatabaseConnection()
        {
            // With no settings written, the exit code must be exactly the NoDatabaseConnection
            // value.
            var (code, _) = RunProgram(null, "-up");
            Assert.Equal((int)DatabaseUpgradeResult.NoDatabaseConnection, code);
        }

        [Fact]
        public void UnreachableServerPrintsTheFailureAndExitsWithItsNumber()
        {
            // No arguments are passed, so this covers the program's default action.
            var (code, output) = RunProgram(NoServer);
            Assert.NotEqual(0, code);
            // Enum ToString returns a bare number for a value with no name, so this passes only if
            // the exit code is a named DatabaseUpgradeResult.
            Assert.Contains(((DatabaseUpgradeResult)code).ToString(), Enum.GetNames(typeof(DatabaseUpgradeResult)));
            Assert.DoesNotContain("Database Updated...", output);
            Assert.False(string.IsNullOrWhiteSpace(output));
        }

        [Fact]
        public void DownBelowTheBaseVersionIsRefused()
        {
            var (_, output) = RunProgram(NoServer, "-down", "5");
            // The refusal text appears even though the configured server is unreachable.
            Assert.Contains("Target Version of 5", output);
            Assert.Contains("Can't downgrade below base version 900000", output);
        }

        [Fact]
        public void UnknownSwitchPrintsTheUsage()
        {
            var (_, output) = RunProgram(NoServer, "-sideways");
            Assert.Contains("Unsupported command line, use up or down", output);
        }

        /// <summary>
        /// Makes the SqlException that the server would raise with the given number and class.
        /// </summary>
        internal static SqlException MakeSqlException(int number, byte errorClass = 16)
        {
            // Picks the non-public SqlError constructor with the most parameters. This ties the
            // helper to the internals of the System.Data.SqlClient library it loads.
            var errorCtor = typeof(SqlError).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).OrderByDescending(c => c.GetParameters().Length).First();
            // Parameters are filled by name and type: infoNumber and errorClass get the chosen
            // values, strings get "message", other value types get their default, and reference
            // types get null.
            var values = errorCtor.GetParameters().Select(p =>
                p.Name == "infoNumber" ? number :
                p.Name == "errorClass" ? errorClass :
                p.ParameterType == typeof(string) ? "message" :
                p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            var error = (SqlError)errorCtor.Invoke(values);
            // The true argument lets Activator use the collection's non-public constructor.
            var errors = (SqlErrorCollection)Activator.CreateInstance(typeof(SqlErrorCollection), true);
            typeof(SqlErrorCollection).GetMethod("Add", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(errors, new object[] { error });
            // Chooses the non-public static CreateException overload with the fewest parameters.
            // It receives the error collection and empty strings, and every other argument is
            // null.
            var create = typeof(SqlException).GetMethods(BindingFlags.NonPublic | BindingFlags.Static)
                .Where(m => m.Name == "CreateException").OrderBy(m => m.GetParameters().Length).First();
            var args = create.GetParameters().Select(p => p.ParameterType == typeof(SqlErrorCollection) ? errors : p.ParameterType == typeof(string) ? "" : (object)null).ToArray();
            return (SqlException)create.Invoke(null, args);
        }

        [Theory]
        [InlineData(102, 16, DatabaseUpgradeResult.SQLSyntaxError)]
        [InlineData(208, 16, DatabaseUpgradeResult.SQLSyntaxError)]
        [InlineData(2, 16, DatabaseUpgradeResult.SQLUnavailable)]
        [InlineData(4060, 11, DatabaseUpgradeResult.SQLUnavailable)]
        [InlineData(-1, 20, DatabaseUpgradeResult.SQLUnavailable)]
        [InlineData(-1, 16, DatabaseUpgradeResult.SQLOtherError)]
        [InlineData(50000, 16, DatabaseUpgradeResult.PreviousVersionDatabase)]
        [InlineData(5170, 16, DatabaseUpgradeResult.PreviousVersionDatabase)]
        [InlineData(547, 16, DatabaseUpgradeResult.SQLOtherError)]
        public void SqlErrorsMapToResults(int number, byte errorClass, DatabaseUpgradeResult expected)
        {
            var ex = MakeSqlException(number, errorClass);
            // Checks the built exception first, so a helper that breaks shows up here rather than
            // as a wrong mapping.
            Assert.Equal(number, ex.Number);
            // Severity matters as well as the number: -1 maps to SQLUnavailable at class 20 but to
            // SQLOtherError at class 16.
            Assert.Equal(expected, new PMMigrationRunner().SimplifySqlError(ex));
        }
    }
}
