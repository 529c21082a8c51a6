/*
 * Creates, overwrites, upgrades and rolls back the application's database, reporting each outcome
 * as a DatabaseUpgradeResult. Every public operation reads its connection string and catalog from
 * the PMMigrationContext built in the constructor. On failure it looks for a SqlException at the
 * top level or one level down and maps it with SimplifySqlError. All operations except
 * RevertToPrevious also hand back the error through an out parameter. Schema changes go through
 * Migrate, which builds a fresh runner per call after storing this instance's context in the
 * static ApplicationContext, where migrations read it; with two runners, migrations see whichever
 * context was stored last. Create and Overwrite run raw SQL directly.
 */
using Dapper;
using FluentMigrator;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Generators.SqlServer;
using FluentMigrator.Runner.Initialization;
using FluentMigrator.Runner.Processors;
using FluentMigrator.Runner.Processors.SqlServer;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using PrintManager.Common;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PrintManager.DatabaseMigration
{
    public class PMMigrationRunner
    {
        /// <summary>
        /// Created once per runner and shared by every operation; Migrate also publishes it to
        /// ApplicationContext.
        /// </summary>
        private PMMigrationContext appContext;

        /// <summary>
        /// Members carry explicit numbers, so a caller that stores or compares the integer is
        /// unaffected if they are reordered.
        /// </summary>
        public enum DatabaseUpgradeResult
        {
            Success = 0,
            UnknownError = 1,
            NoDatabaseConnection = 2,
            PreviousVersionDatabase = 3,
            SQLSyntaxError = 4,
            SQLUnavailable = 5,
            SQLOtherError = 6,
            SQLExistingDatabaseFiles =7
        }

        public PMMigrationRunner()
        {
            appContext = new PMMigrationContext();
        }

        /// <summary>
        /// Order matters: the "Helpers" profile runs first so later migrations can call its
        /// functions, and the "MajorVersion" profile runs last so the stored version reflects what
        /// was actually applied. A targetVersion value only migrates up to that version; it never
        /// migrates down.
        /// </summary>
        public DatabaseUpgradeResult Upgrade(out string rawException, int? targetVersion = null)
        {
            // Stays null when the method returns Success or NoDatabaseConnection.
            rawException = null;
            var connectionString = appContext.Connection.GetConnectionString(true);
            if (string.IsNullOrEmpty(connectionString))
                return DatabaseUpgradeResult.NoDatabaseConnection;

            // Version target 0 applies no numbered migration, so the Helpers and MajorVersion
            // calls do only their profile's work. Each Migrate call stands alone: if the main step
            // throws, Helpers is already applied and MajorVersion is skipped.
            try
            {
                // ensure that the helper functions are updated and available
                Migrate(runner => runner.MigrateUp(0), connectionString, "Helpers");

                // Migrate the database to the specified version

                if (targetVersion.HasValue)
                    Migrate(runner => runner.MigrateUp(targetVersion.Value), connectionString);

                // Migrate the datase to the latest version
                else
                    Migrate(runner => runner.MigrateUp(), connectionString);

                // update the major version number to match version that has been loaded
                Migrate(runner => runner.MigrateUp(0), connectionString, "MajorVersion");

            }
            catch (Exception ex)
            {
                // Only the exception and its direct InnerException are checked. A SqlException
                // nested deeper reports UnknownError with the outer message.
                var sqlex = (ex as SqlException) ?? (ex.InnerException as SqlException);
                if (sqlex != null)
                {
                    rawException = sqlex.Message;
                    return SimplifySqlError(sqlex);
                }

                rawException = ex.Message;
                return DatabaseUpgradeResult.UnknownError;
            }

            return DatabaseUpgradeResult.Success;
        }
        public DatabaseUpgradeResult Create(out string rawException)
        {
            rawException = null;
           
                // Both a connection string and a catalog are required, since the SQL below names
                // the catalog.
                var connectionString = appContext.Connection.GetConnectionString(false);
            if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appContext.Connection.Catalog))
                return DatabaseUpgradeResult.NoDatabaseConnection;

            try
            {
                // The catalog is escaped two ways: as an N'' literal for the lookup and as a
                // bracketed name for CREATE. For example, a'b]c becomes N'a''b]c' and [a'b]]c]. An
                // existing database of that name is left alone, and that still returns Success.
                string Sql = $@"
                if not exists(select * from sys.databases where name = N'{QuoteLiteral(appContext.Connection.Catalog)}')
                    create database {QuoteName(appContext.Connection.Catalog)}
                ";

              
                    using (var conn = new SqlConnection(connectionString))
                        conn.Execute(Sql);
     
            }
            catch (Exception ex)
            {
                var sqlex = (ex as SqlException) ?? (ex.InnerException as SqlException);
                if (sqlex != null)
                {

                    // Errors 5170 or 1802 on a local server, whose message contains the catalog
                    // name plus .mdf in any case, are treated as leftover database files. The old
                    // .mdf and _log.ldf are renamed aside and the create is tried once more.
                    if (sqlex.Number == 5170 || sqlex.Number == 1802)
                    {
                        if (sqlex.Message.ToLower().Contains(appContext.Connection.Catalog.ToLower() + ".mdf"))
                        {
                            if (appContext.Connection.IsLocal())
                            {
                                if (GetDefaultDatabasePath(connectionString, out string dataDir, out string logDir))
                                {
                                    // The files are sought in the server's default data and log
                                    // folders, named after the catalog with .mdf and _log.ldf
                                    // appended.
                                    string prevDBFile = $"{dataDir}\\\\{appContext.Connection.Catalog}.mdf";
                                    string prevLogFile = $"{logDir}\\\\{appContext.Connection.Catalog}_log.ldf";
                                    
                                    // Each file is renamed in place with a suffix of the local
                                    // time in yyyy-MM-dd_H-mm-ss form plus _bak, so the old files
                                    // are kept, not deleted.
                                    string prevDBMovefile = $"{prevDBFile}.{DateTime.Now.ToString("yyyy-MM-dd_H-mm-ss")}_bak";
                                    string prevLogMovefile = $"{prevLogFile}.{DateTime.Now.ToString("yyyy-MM-dd_H-mm-ss")}_bak";

                                    try
                                    {
                                        File.Move(prevDBFile, prevDBMovefile);
                                        File.Move(prevLogFile, prevLogMovefile);

                                        //  Move existing database files, and try create again
                                        string Sql = $@"
                                        if not exists(select * from sys.databases where name = N'{QuoteLiteral(appContext.Connection.Catalog)}')
                                            create database {QuoteName(appContext.Connection.Catalog)}
                                        ";

                                        using (var conn = new SqlConnection(connectionString))
                                            conn.Execute(Sql);

                                        // On this path rawException stays null. Any failure in the
                                        // moves or the retry is swallowed, and the original
                                        // SqlException is reported below.
                                        return DatabaseUpgradeResult.Success;
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                   
                    rawException = sqlex.Message;
                    return SimplifySqlError(sqlex);
                }

                rawException = ex.Message;
                return DatabaseUpgradeResult.UnknownError;
            }

            return DatabaseUpgradeResult.Success;
        }

        /// <summary>
        /// Dapper maps the query's DefaultData and DefaultLog columns onto these properties by
        /// name.
        /// </summary>
        class SqlPaths
        {
            public string DefaultData { get; set; }
            public string DefaultLog { get; set; }
        }
        /// <summary>
        /// Reads, through xp_instance_regread, the folders the instance uses for new data and log
        /// files. Where a default is unset, the folder of master's file from startup parameter
        /// SqlArg0 or SqlArg2 takes its place. Returns false, with both outs null, if either path
        /// stays empty or anything throws.
        /// </summary>
        public bool GetDefaultDatabasePath(string MasterConnectionString, out string dataDir, out string logDir)
        {
            dataDir = null;
            logDir = null;
            try
            {
                using (var conn = new SqlConnection(MasterConnectionString))
                {
                    // Each startup value starts with a two-character switch, which substring from
                    // position 3 drops, and the next step cuts at the last backslash. For example,
                    // -dC:\SQL\DATA\master.mdf becomes C:\SQL\DATA\master.mdf. Reverse finds the
                    // backslash 11th from the end, and 22 minus 11 keeps C:\SQL\DATA.
                    var Sql = $@"
declare @DefaultData nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultData', @DefaultData output

declare @DefaultLog nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer', N'DefaultLog', @DefaultLog output

declare @MasterData nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer\Parameters', N'SqlArg0', @MasterData output
select @MasterData=substring(@MasterData, 3, 255)
select @MasterData=substring(@MasterData, 1, len(@MasterData) - charindex('\', reverse(@MasterData)))

declare @MasterLog nvarchar(512)
exec master.dbo.xp_instance_regread N'HKEY_LOCAL_MACHINE', N'Software\Microsoft\MSSQLServer\MSSQLServer\Parameters', N'SqlArg2', @MasterLog output
select @MasterLog=substring(@MasterLog, 3, 255)
select @MasterLog=substring(@MasterLog, 1, len(@MasterLog) - charindex('\', reverse(@MasterLog)))

select 
    isnull(@DefaultData, @MasterData) DefaultData, 
    isnull(@DefaultLog, @MasterLog) DefaultLog
                ";
                    var rec = conn.Query<SqlPaths>(Sql).FirstOrDefault();
                    if (rec != null && !string.IsNullOrEmpty(rec.DefaultData) && !string.IsNullOrEmpty(rec.DefaultLog))
                    {
                        dataDir = rec.DefaultData;
                        logDir = rec.DefaultLog;
                        return true;
                    }
                }
            }
            catch { }


            return false;

        }

        public DatabaseUpgradeResult Overwrite(out string rawException)
        {
            rawException = null;
            var connectionString = appContext.Connection.GetConnectionString(false);
            if (string.IsNullOrEmpty(connectionString) || string.IsNullOrEmpty(appContext.Connection.Catalog))
                return DatabaseUpgradeResult.NoDatabaseConnection;

            // The guards run first. A system database name, or a database with base tables but no
            // _DB_STATS table, raises a fatal error before anything is dropped; an empty database
            // passes.
            try
            {
                // Severity 20 WITH LOG ends the connection, so execution stops at that point and
                // never reaches the drop. The resulting SqlException carries the raised error
                // (number 50000, class 20).
                string Sql = $@"
if('{QuoteLiteral(appContext.Connection.Catalog)}' in ('master','model','msdb','tempdb'))

--Forces script to hard fail
RAISERROR (N'Database is a system database', 20, 2) WITH LOG


USE {QuoteName(appContext.Connection.Catalog)}


--IF isnull(@TableCount,0) > 0 AND NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[_DB_STATS]') AND type in (N'U')) BEGIN
IF (NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[_DB_STATS]') AND type in (N'U')) 
AND isnull((SELECT COUNT(*) from information_schema.tables WHERE table_type = 'base table'  ),0) > 0) BEGIN

--Forces script to hard fail
RAISERROR (N'Database does not appear to be a Print Manager Plus database', 20, 2) WITH LOG

END

alter database {QuoteName(appContext.Connection.Catalog)} set single_user with rollback immediate
Use [master]
Drop Database {QuoteName(appContext.Connection.Catalog)}
Create Database {QuoteName(appContext.Connection.Catalog)}
Alter Database {QuoteName(appContext.Connection.Catalog)} SET AUTO_CLOSE OFF WITH NO_WAIT

";


                // Past the guards, single_user with rollback immediate disconnects other sessions
                // and rolls back their work so the drop is not blocked. The script then switches
                // to master, drops and recreates the database and turns AUTO_CLOSE off.
                using (var conn = new SqlConnection(connectionString))
                    conn.Execute(Sql);
            }
            catch (Exception ex)
            {
                var sqlex = (ex as SqlException) ?? (ex.InnerException as SqlException);
                if (sqlex != null)
                {
                    // A guard's raised error number 50000 becomes PreviousVersionDatabase here.
                    rawException = sqlex.Message;
                    return SimplifySqlError(sqlex);
                }

                rawException = ex.Message;
                return DatabaseUpgradeResult.UnknownError;
            }

            return DatabaseUpgradeResult.Success;
        }

        /// <summary>
        /// Runs the PreviousVersion profile, then reads appContext.PreviousVersion. Only a value
        /// above 0 triggers the down-migration and the MajorVersion refresh; null or 0 returns
        /// Success with nothing reverted. No error text is handed back.
        /// </summary>
        [Obsolete]
        public DatabaseUpgradeResult RevertToPrevious()
        {
            var connectionString = appContext.Connection.GetConnectionString(true);
            if (string.IsNullOrEmpty(connectionString))
                return DatabaseUpgradeResult.NoDatabaseConnection;

            try
            {
                // ensure that the helper functions are updated and available
                Migrate(runner => runner.MigrateUp(0), connectionString, "PreviousVersion");

                if (appContext.PreviousVersion.HasValue)
                {
                    if (appContext.PreviousVersion.Value > 0)
                    {
                        // Migrate the datase to the latest version
                        Migrate(runner => runner.MigrateDown(appContext.PreviousVersion.Value), connectionString);

                        // update the major version number to match version that has been loaded
                        Migrate(runner => runner.MigrateUp(0), connectionString, "MajorVersion");
                    }
                }
            }
            catch (Exception ex)
            {
                var sqlex = (ex as SqlException) ?? (ex.InnerException as SqlException);
                if (sqlex != null)
                    return SimplifySqlError(sqlex);

                return DatabaseUpgradeResult.UnknownError;
            }

            return DatabaseUpgradeResult.Success;
        }

        public DatabaseUpgradeResult RevertTo(int version, out Exception reversionError)
        {
            reversionError = null;
            var connectionString = appContext.Connection.GetConnectionString(true);
            if (string.IsNullOrEmpty(connectionString))
                return DatabaseUpgradeResult.NoDatabaseConnection;

            try
            {
                // MigrateDown(version) rolls back the applied migrations numbered above version,
                // newest first; version itself stays applied.
                Migrate(runner => runner.MigrateDown(version), connectionString);

                // update the major version number to match version that has been loaded
                Migrate(runner => runner.MigrateUp(0), connectionString, "MajorVersion");
            }
            catch (Exception ex)
            {
                // The whole exception is handed back here, not just its message text.
                reversionError = ex;
                var sqlex = (ex as SqlException) ?? (ex.InnerException as SqlException);
                if (sqlex != null)
                    return SimplifySqlError(sqlex);

                return DatabaseUpgradeResult.UnknownError;
            }

            return DatabaseUpgradeResult.Success;
        }


        /// <summary>
        /// Maps the SQL Server error number to a result. For example, -1 with class 20 gives
        /// SQLUnavailable, -1 with another class gives SQLOtherError, and 208 gives SQLSyntaxError.
        /// Any unlisted number is written to the console and gives SQLOtherError.
        /// </summary>
        internal DatabaseUpgradeResult SimplifySqlError(SqlException sqlex)
        {
            switch (sqlex.Number)
            {
                case -1:
                    {
                        if (sqlex.Class == 20) // context is a fatal error which will terminate the connection
                        {
                            return DatabaseUpgradeResult.SQLUnavailable;
                        }
                        return DatabaseUpgradeResult.SQLOtherError;
                    }
                case 102: // Incorrect syntax
                case 106: // Invalid syntax
                case 137: // Invalid use of @variable
                case 207: // Invalid column name
                case 208: // Invalid object name
                case 209: // Ambiguous object name 
                    return DatabaseUpgradeResult.SQLSyntaxError;
                case 2: // connection error
                case 4060: // could not open database provided
                    return DatabaseUpgradeResult.SQLUnavailable;
                case 50000: // raised by MigrationException
                    return DatabaseUpgradeResult.PreviousVersionDatabase; // check for this first
                case 5170: // file already exists
                    return DatabaseUpgradeResult.PreviousVersionDatabase; // check for this first
                default:
                    Console.WriteLine("Unknown Error Number : " + sqlex.Number);
                    break;
            }
            return DatabaseUpgradeResult.SQLOtherError;
        }

        /// <summary>
        /// Brackets an identifier and doubles each ] inside it, so a]b becomes [a]]b].
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Doubles single quotes only, for text placed inside a quoted literal, and adds no
        /// surrounding quotes. For example, it's becomes it''s.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a fresh runner for each call. With a profile, FluentMigrator runs only that
        /// profile's migrations in addition to the version target. Timeout 0 removes the command
        /// time limit so long migrations are not cut off. Without a connection string the runner
        /// works connectionless: it builds every expression and loads every script, and runs none.
        /// </summary>
        internal void Migrate(Action<IMigrationRunner> runnerAction, string connectionString, string profile = null)
        {
            // Only these two options are used; they are copied into ProcessorOptions below.
            var options = new MigrationOptions {PreviewOnly = false, Timeout = 0};

            var migrationAssembly = Assembly.GetAssembly(GetType());
            // Set before the runner is built, because migrations read the context through
            // IsLorrobex, Catalog and Server while they run.
            ApplicationContext = appContext;

            // No logging provider is added, so migration progress is discarded.
            using (var services = new ServiceCollection()
                .AddFluentMigratorCore()
                .ConfigureRunner(rb => rb.AddSqlServer2005().WithGlobalConnectionString(connectionString).ScanIn(migrationAssembly).For.All())
                .Replace(ServiceDescriptor.Scoped<IMigrationProcessor, SqlClientProcessor>())
                .Configure<RunnerOptions>(opt => { opt.Profile = profile; opt.NoConnection = connectionString == null; })
                .Configure<ProcessorOptions>(opt => { opt.PreviewOnly = options.PreviewOnly; opt.Timeout = TimeSpan.FromSeconds(options.Timeout.Value); })
                .BuildServiceProvider(false))
            using (var scope = services.CreateScope())
            {
                // The scope and provider are disposed once runnerAction returns or throws; an
                // exception from the runner passes on to the caller.
                runnerAction.Invoke(scope.ServiceProvider.GetRequiredService<IMigrationRunner>());
            }
        }

        /// <summary>
        /// The context the running migrations reach through MigrationExtensions.
        /// </summary>
        internal static object ApplicationContext { get; private set; }

        /// <summary>
        /// FluentMigrator's SQL Server processor on System.Data.SqlClient, the client the rest of
        /// this program uses, so an SQL error raised inside a migration arrives as the SqlException
        /// that SimplifySqlError maps.
        /// </summary>
        private class SqlClientProcessor : SqlServerProcessor
        {
            /// <summary>
            /// Supplies SqlClientFactory.Instance as the connection factory and names the
            /// SqlServer2005 and SqlServer database types. The other dependencies come from the
            /// container Migrate builds.
            /// </summary>
            public SqlClientProcessor(ILogger<SqlClientProcessor> logger, SqlServer2005Quoter quoter, SqlServer2005Generator generator,
                IOptionsSnapshot<ProcessorOptions> options, IConnectionStringAccessor connectionStringAccessor, IServiceProvider serviceProvider)
                : base(new[] { "SqlServer2005", "SqlServer" }, SqlClientFactory.Instance, generator, quoter, logger, options, connectionStringAccessor, serviceProvider)
            {
            }
        }

        /// <summary>
        /// Holds the preview flag and timeout that Migrate copies into ProcessorOptions.
        /// </summary>
        private class MigrationOptions : IMigrationProcessorOptions
        {
            public bool PreviewOnly { get; set; }
            public int? Timeout { get; set; }
            public string ProviderSwitches { get; set; }
        }
        /// <summary>
        /// Per-runner state: the OEM settings IsLorrobex reads, the connection options every
        /// operation uses, and the version RevertToPrevious reads.
        /// </summary>
        internal class PMMigrationContext
        {
            public PMMigrationContext()
            {
                OEM = new OEMSettings();
                Connection = new PMDatabaseConnectionOptions(true);
            }
            public OEMSettings OEM { get; set; }
            public PMDatabaseConnectionOptions Connection;
            /// <summary>
            /// The constructor leaves this null; nothing in this class assigns it.
            /// </summary>
            public int? PreviousVersion { get; set; }

        }
    }

}
