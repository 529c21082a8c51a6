/*
 * Tests the migration project's SQL scripts and migrations without a database. One test scans the
 * project's C# sources for EmbeddedScript("...") names and requires a matching embedded resource
 * for each. Another parses every embedded .sql resource, batch by batch, with the T-SQL parser.
 * The runner tests set the OEM flag on a PMMigrationRunner's context first. They then run the
 * migrations with no connection, up and back down, and pass as long as nothing throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FluentMigrator.Infrastructure;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using PrintManager.DatabaseMigration;
using Xunit;

namespace PrintManager.Tests
{
    public class MigrationScriptTests
    {
        private static readonly System.Reflection.Assembly MigrationAssembly = typeof(PMMigrationRunner).Assembly;

        /// <summary>
        /// Feeds the parse Theory one case per embedded resource whose name ends in ".sql".
        /// </summary>
        public static IEnumerable<object[]> EmbeddedScripts()
        {
            return MigrationAssembly.GetManifestResourceNames().Where(n => n.EndsWith(".sql")).Select(n => new object[] { n });
        }

        [Fact]
        public void EveryScriptTheMigrationsNameIsEmbedded()
        {
            // Climbs five folders from the test assembly's location to reach the migration
            // project's src folder, so this depends on the build output layout.
            var source = Path.Combine(Path.GetDirectoryName(typeof(MigrationScriptTests).Assembly.Location), "..", "..", "..", "..", "..", "PrintManager.DatabaseMigration", "src");
            // Only literal names written exactly as EmbeddedScript("name") are found.
            var named = Directory.GetFiles(source, "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"EmbeddedScript\(\s*""([^""]+)""\s*\)").Cast<Match>().Select(m => m.Groups[1].Value))
                .Distinct().ToList();
            var embedded = MigrationAssembly.GetManifestResourceNames();
            // Guards against a wrong path or pattern finding nothing, which would make the next
            // check pass with no names checked.
            Assert.NotEmpty(named);
            // Embedded resource names carry a prefix before the file name, hence the match on "."
            // plus the name. Comparing with an empty array makes a failure list every missing
            // name.
            Assert.Equal(new string[0], named.Where(n => !embedded.Any(r => r.EndsWith("." + n))).ToArray());
        }

        [Theory]
        [MemberData(nameof(EmbeddedScripts))]
        public void EmbeddedScriptParsesAsTSql(string resource)
        {
            string text;
            using (var reader = new StreamReader(MigrationAssembly.GetManifestResourceStream(resource)))
                text = reader.ReadToEnd();

            // FluentMigrator sends the script batch by batch, split on lines holding only GO.
            var parser = new TSql160Parser(true);
            foreach (var batch in Regex.Split(text, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(b => b.Trim().Length > 0))
            {
                parser.Parse(new StringReader(batch), out IList<ParseError> errors);
                // Line numbers in the failure message count from the start of the batch, not from
                // the start of the script.
                Assert.True(errors.Count == 0, resource + ": " + string.Join("; ", errors.Select(e => $"line {e.Line}: {e.Message}")));
            }
        }

        /// <summary>
        /// A runner for one edition: the OEM flag stays on the runner's context for all its runs.
        /// </summary>
        private static PMMigrationRunner Runner(bool oem)
        {
            var runner = new PMMigrationRunner();
            // The first Migrate call only sets the flag. Every call here passes null as the second
            // argument.
            runner.Migrate(r => ((PMMigrationRunner.PMMigrationContext)PMMigrationRunner.ApplicationContext).OEM.IsJMOEM = oem, null);
            return runner;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ConnectionlessRunBuildsMigrationsOneToNine(bool oem)
        {
            var runner = Runner(oem);
            // The "Helpers" run goes first, then migrations up to version 9. The test has no
            // assertions and fails only if a run throws.
            runner.Migrate(r => r.MigrateUp(0), null, "Helpers");
            runner.Migrate(r => r.MigrateUp(9), null);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ConnectionlessRunBuildsEveryMigrationUpAndBackDownTo900000(bool oem)
        {
            var runner = Runner(oem);
            runner.Migrate(r => r.MigrateUp(), null);
            // The "MajorVersion" run comes after all other migrations have been run up.
            runner.Migrate(r => r.MigrateUp(0), null, "MajorVersion");

            // Connectionless, nothing is recorded as applied, so each Down is run by hand, latest first.
            runner.Migrate(r =>
            {
                foreach (var info in r.MigrationLoader.LoadMigrations().Where(m => m.Key > 900000).OrderByDescending(m => m.Key))
                {
                    // ForwardOnlyMigration has no Down step, so such migrations are skipped.
                    if (!(info.Value.Migration is FluentMigrator.ForwardOnlyMigration))
                        r.Down(info.Value.Migration);
                }
            }, null);
        }
    }
}
