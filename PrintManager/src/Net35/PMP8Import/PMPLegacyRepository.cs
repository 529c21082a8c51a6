/*
 * Reads data out of an older print-accounting database, either on SQL Server or in an Access file,
 * through OLE DB connections and Dapper queries. A data source is chosen by SetSQLDataSource,
 * SetAccessDataSource or DetectPMP8Information, which reads an ODBC entry from the registry. Each
 * of these stores a new settings object in a static field, so every instance of the class shares
 * it, and ValidateConnection then fills in the readable flag, version and creation date. Every
 * query method opens its own connection from Settings.ConnectionString and disposes it before
 * returning. Counts and the last job time are cached per instance in nullable fields and are
 * re-queried only when asked; switching the data source does not clear them.
 */
using Dapper;
using NLog;
using PrintManager.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace PrintManager.Net35.PMP8Import
{
    public class PMPLegacyRepository
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so a data source set through one instance is seen by every other instance. The
        /// Set methods and DetectPMP8Information replace the whole object rather than editing it.
        /// </summary>
        private static PMP8ImportSettings _pmp8databaseSettings = null;
        public static PMP8ImportSettings Settings
        {
            // Creates an empty settings object on first read, so this getter never returns null,
            // even before any data source is set.
            get
            {
                if (_pmp8databaseSettings == null)
                {
                    _pmp8databaseSettings = new PMP8ImportSettings();
                }
                return _pmp8databaseSettings;
            }
        }

        /// <summary>
        /// Returns false without touching the current settings when server or catalog is null or
        /// empty. Otherwise the settings are replaced before any check, so a failed validation
        /// still leaves the new server in place, with IsReadable false.
        /// </summary>
        public bool SetSQLDataSource(string server, string catalog, bool validateNow)
        {
            if (!String.IsNullOrEmpty(server) && !String.IsNullOrEmpty(catalog))
            {
                // Integrated Security=SSPI makes the connection use the Windows account of the
                // running process, so no user name or password is stored. The local service
                // version is read here, for SQL sources only.
                _pmp8databaseSettings = new PMP8ImportSettings()
                {
                    IsAccess = false,
                    ConnectionString = String.Format("Provider=SQLOLEDB;Data Source={0};Initial Catalog={1};Integrated Security=SSPI;", server, catalog),
                    DatabaseLocation = server,
                    LocalServerVersion = GetLocalServiceVersion(),
                    UsingODBC = false
                };
                // With validateNow false the method returns true as soon as the settings are
                // built, without contacting the server.
                if (validateNow)
                {
                    return ValidateConnection();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The file must exist at call time; a missing or empty path returns false and leaves the
        /// current settings as they were. The ACE 12.0 OLE DB provider opens the Access file, and
        /// LocalServerVersion is not set for this kind of source.
        /// </summary>
        public bool SetAccessDataSource(string path, bool validateNow)
        {
            if (!String.IsNullOrEmpty(path) && File.Exists(path))
            {
                _pmp8databaseSettings = new PMP8ImportSettings()
                {
                    IsAccess = true,
                    ConnectionString = String.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0}", path),
                    DatabaseLocation = path
                };
                if (validateNow)
                {
                    return ValidateConnection();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides readability by reading a version number from the _DB_STATS table. Returns true
        /// only when that value parses as an integer. On success it also records the version and a
        /// creation date in the shared settings; on failure it sets IsReadable to false and the
        /// version to 0.
        /// </summary>
        public bool ValidateConnection()
        {
            if (Settings != null)
            {
                string databaseVersion = null;
                try
                {
                    using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
                    {
                        // OLE DB binds the ? placeholder by position, not by name, so the one
                        // anonymous property supplies its value whatever it is called.
                        // FirstOrDefault yields null when no row matches.
                        databaseVersion = connection.Query<string>("Select Top 1 Data From _DB_STATS Where Attribute=? ", new
                        {
                            DB_Version = "DB_VERSION"
                        }).FirstOrDefault();
                    }
                }
                catch (Exception ex)
                {
                    // A server that cannot be reached or a file that cannot be opened has no
                    // readable version.
                    logger.Error("Unable to read the database version from {0}, with error {1}", Settings.DatabaseLocation, ex.Message);
                }
                int dbv;
                // A null, empty or non-numeric value, for example "8.1", takes the unreadable
                // branch below. The same happens when the query above threw and was logged.
                if (!String.IsNullOrEmpty(databaseVersion) && Int32.TryParse(databaseVersion, out dbv))
                {
                    Settings.IsReadable = true;
                    Settings.DatabaseVersion = dbv;
                    logger.Debug("Database is readable running at version {0}", Settings.DatabaseVersion);
                    if (Settings.IsAccess)
                    {
                        try
                        {
                            // For Access the creation time of the file on disk stands in for the
                            // database creation date. A failure is logged and leaves CreatedOn as
                            // it was.
                            Settings.CreatedOn = File.GetCreationTime(Settings.DatabaseLocation);
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Unable to retrieve creation date of {0}, with error {1}", Settings.DatabaseLocation, ex.Message);
                        }
                    }
                    else
                    {
                        using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
                        {
                            // For SQL Server the creation date of the _DB_STATS table is used
                            // instead, read from the sys.tables catalog view. Unlike the version
                            // query, this call is not inside a try block, so an exception here
                            // reaches the caller. No row leaves CreatedOn null.
                            Settings.CreatedOn = connection.Query<DateTime?>(@"SELECT create_date FROM sys.tables WHERE [Name] = '_DB_STATS'").FirstOrDefault();
                        }
                    }
                    return true;
                }
                else
                {
                    Settings.IsReadable = false;
                    Settings.DatabaseVersion = 0;
                    logger.Error("No readable database version.");
                }
            }
            return false;
        }

        //Checks ODBC registry and attempts to build connection information.
        public bool DetectPMP8Information()
        {
            // IntPtr.Size is 8 in a 64-bit process. In that case the 32-bit ODBC entries are read
            // under Wow6432Node; a 32-bit process reads the plain path.
            using (RegistryKey odbcReg = Registry.LocalMachine.OpenSubKey(IntPtr.Size == 8 ? @"SOFTWARE\Wow6432Node\ODBC\ODBC.INI\PrintManagerPlus" : @"SOFTWARE\ODBC\ODBC.INI\PrintManagerPlus"))
            {
                if (odbcReg != null)
                {
                    string driver = odbcReg.GetValue("Driver") as string;
                    // The settings are replaced with a fresh object as soon as the ODBC key
                    // exists. A key with no Driver value therefore leaves empty settings behind
                    // and the method returns false.
                    _pmp8databaseSettings = new PMP8ImportSettings()
                    {
                        UsingODBC = true
                    };
                    if (!String.IsNullOrEmpty(driver))
                    {
                        // Any driver name that contains "sql" in any letter case, for example "SQL
                        // Server", is treated as SQL Server. Every other non-empty driver is taken
                        // as Access, and its file path is read from the DBQ value.
                        if (driver.ToLower().Contains("sql"))
                        {
                            // Validation is forced, so true here means the version table could be
                            // read, not just that the registry values were present. On failure the
                            // log message uses the location stored by the failed call.
                            if (SetSQLDataSource(odbcReg.GetValue("Server") as string, odbcReg.GetValue("Database") as string, true))
                            {
                                logger.Debug("SQL Database connection found on server {0}", _pmp8databaseSettings.DatabaseLocation);
                                return true;
                            }
                            else
                            {
                                logger.Error("SQL Database connection found on server {0}, but could not be contacted.", _pmp8databaseSettings.DatabaseLocation);
                            }
                        }
                        else
                        {
                            if (SetAccessDataSource(odbcReg.GetValue("DBQ") as string, true))
                            {
                                logger.Debug("Access Database connection found located at {0}", _pmp8databaseSettings.DatabaseLocation);
                                return true;
                            }
                            else
                            {
                                logger.Error("Access Database connection found located at {0} but could not be opened.", _pmp8databaseSettings.DatabaseLocation);
                            }
                        }
                    }
                    odbcReg.Close();
                }
                else
                {
                    logger.Debug("Existing database connection not found in ODBC.");
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the version of the local PQService executable through the path registered for the
        /// Windows service. Returns null when the key, the path or the file is missing, and also
        /// when anything throws.
        /// </summary>
        private static Version GetLocalServiceVersion()
        {
            try
            {
                using (RegistryKey serviceKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services\PQService"))
                {
                    if (serviceKey != null)
                    {
                        string imagePath = serviceKey.GetValue("ImagePath") as string;
                        if (!String.IsNullOrEmpty(imagePath))
                        {
                            if (IntPtr.Size == 8) //if the OS is 64 bit, then look elsewhere for the file.
                            {
                                // The swap is case-sensitive. A path written as "system32" is left
                                // unchanged, and the File.Exists check below then runs on the
                                // original path.
                                imagePath = imagePath.Replace("System32", "SysWow64");
                            }
                            if (File.Exists(imagePath))
                            {
                                FileVersionInfo info = FileVersionInfo.GetVersionInfo(imagePath);
                                logger.Debug("PQService.exe version found as {0}", info.ProductVersion);
                                // Version parses dotted numeric text such as "8.0.1234.0". A
                                // ProductVersion in any other form throws, and the catch below
                                // turns that into a null result.
                                return new Version(info.ProductVersion);
                            }
                            else
                            {
                                logger.Error("PQService.exe did not exist at path {0}, could not determine version.", imagePath);
                            }
                        }
                        else
                        {
                            logger.Error("Path to PQService.exe could not be found to verify version.");
                        }
                        // The using block disposes the key in every case. This explicit Close only
                        // runs on the paths that did not return early.
                        serviceKey.Close();
                    }
                    else
                    {
                        logger.Debug("No PQService information in registry, service has likely been uninstalled.");
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("Error Determining Local Service Version: {0} ", e.Message);
            }
            return null;
        }

        /// <summary>
        /// Dapper buffers rows by default, so the whole Project table is read into memory before
        /// the connection is disposed at the end of the using block. The LegacyBillable alias lets
        /// the Billable column map by name onto a differently named property.
        /// </summary>
        public IEnumerable<PM80Project> GetProjects()
        {
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                string query = "SELECT [ProjectName],[SubProjectName],[Status],[Billable] AS LegacyBillable,[JobMarkup],[ProjectPassword] FROM [Project]";
                return connection.Query<PM80Project>(query);
            }
        }

        private int? _projectCount = null;
        /// <summary>
        /// The count is cached per instance and re-queried only when nothing is cached yet or
        /// refresh is true. An empty table gives 0.
        /// </summary>
        public int GetProjectCount(bool refresh = false)
        {
            if (!_projectCount.HasValue || refresh)
            {
                using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
                {
                    string query = "SELECT Count(ProjectID) FROM [Project]";
                    _projectCount = connection.Query<int>(query).FirstOrDefault();
                }
            }
            return _projectCount.Value;
        }

        /// <summary>
        /// Rows whose DomainName is the literal '*' are left out; the same '*' filter is applied in
        /// GetDomains.
        /// </summary>
        public IEnumerable<PM80GroupOU> GetGroupOUs()
        {
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                string query = @"
SELECT [DomainName]
      ,[GroupName]
      ,[Type]
      ,[TrackPagesEnabled]
      ,[TotalPagesPrinted]
      ,[BalanceEnabled]
      ,[Balance]

      ,[DenySizeEnabled]
      ,[DenySizeBytes]
      ,[DenyExtensionsEnabled]
      ,[DenyExtensionsList]
      ,[DenyPagesEnabled]
      ,[DenyPagesCount]
      ,[DenyDuplicateEnabled]
      ,[DenyDuplicateTime]
      ,[DenyCopiesEnabled]
      ,[DenyCopiesCount]
      ,[DenyColorEnabled]
      ,[DenyBlackWhiteEnabled]
      ,[DenyDayTimeEnabled]
      ,[DenyDayTimeTimes]
      ,[DenyDuplexSetting]
      ,[DenyJobCostEnabled]
      ,[DenyJobCost]
  FROM [GroupQuotas]
  WHERE DomainName <> '*'
";
                return connection.Query<PM80GroupOU>(query);
            }
        }

        /// <summary>
        /// Returns every UserQuotas row with no filter on domain, unlike GetGroupOUs. The query is
        /// buffered, so the rows are complete before the connection closes.
        /// </summary>
        public IEnumerable<PM80User> GetUsers()
        {
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                string query = @"
SELECT 
      [DomainName]
      ,[UserName]
      ,[FullName]
      
      ,[BalanceEnabled]
      ,[Balance]
      ,[PaidBalance]
      
      ,[DenySizeEnabled]
      ,[DenySizeBytes]
      ,[DenyExtensionsEnabled]
      ,[DenyExtensionsList]
      ,[DenyPagesEnabled]
      ,[DenyPagesCount]
      ,[DenyDuplicateEnabled]
      ,[DenyDuplicateTime]
      ,[DenyCopiesEnabled]
      ,[DenyCopiesCount]
      ,[DenyColorEnabled]
      ,[DenyBlackWhiteEnabled]
      ,[DenyDayTimeEnabled]
      ,[DenyDayTimeTimes]
      ,[DenyDuplexSetting]
      ,[DenyJobCostEnabled]
      ,[DenyJobCost]
      ,[HoldForRelease]
      ,[UpdateSchedule]
      ,[UpdateFrequency]
      ,[UpdateFrequencySpecific]
      ,[UpdateTimeOfDay]
      ,[UpdateLastCompleted]
      ,[UpdateBalance]
      ,[UpdateBalanceAction]

      ,[Password]
      ,[ADUserField01]
  FROM [UserQuotas]
";
                return connection.Query<PM80User>(query);
            }
        }

        public IEnumerable<PM80PrintQueue> GetPrinters()
        {
            // WindowsName and ProfileName both come from the Printers.Printer column, while the
            // column that is itself called WindowsName becomes PrinterName.
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                // The column list depends on IsLorrobexOEM. OEM databases have coverage and per-ink
                // cost columns, while others have the release and web-print columns in their
                // place.
                string query = string.Format(@"
SELECT 
       [Printer] AS WindowsName
      ,[Printer] AS ProfileName
      ,[WindowsName] AS PrinterName
      ,[PrintServer] AS ServerName
      ,[PrinterGroup]

      
      

      ,[CostPerPage]
      ,[ColorCostPerPage]
      ,[CostSettings]
      ,[PaperCostOverride]
      ,[DuplexDiscount]
      
      ,[DenySizeEnabled]
      ,[DenySizeBytes]
      ,[DenyExtensionsEnabled]
      ,[DenyExtensionsList]
      ,[DenyPagesEnabled]
      ,[DenyPagesCount]
      ,[DenyDuplicateEnabled]
      ,[DenyDuplicateTime]
      ,[DenyCopiesEnabled]
      ,[DenyCopiesCount]
      ,[DenyColorEnabled]
      ,[DenyBlackWhiteEnabled]
      ,[DenyDayTimeEnabled]
      ,[DenyDayTimeTimes]
      ,[DenyDuplexSetting]
      ,[DenyJobCostEnabled]
      ,[DenyJobCost]
      ,[PrinterType]

      ,[Watch]
      ,[AdvancedCounting]

      ,[ClientAction]
      ,[AllowClientCreation]
      ,[Verification]
      ,[AllowComments]
      ,[AllowBatchPrinting]

        {0}
      
  FROM [Printers]
", Settings.IsLorrobexOEM ? @"
      ,[CoverageEmpty]
      ,[CoverageA]
      ,[CoverageB]
      ,[CoverageC]
      ,[CoverageD]
      ,[CoverageE]
      ,[C_cost]
      ,[M_cost]
      ,[Y_cost]
      ,[G_cost]
      ,[mk_cost]
      ,[pk_cost]
      ,[LM_cost]
      ,[LC_cost]
      ,[LG_cost]
      ,[DG_cost]
      ,[R_cost]
      ,[GN_cost]
      ,[B_cost]
      ,[K_cost]
" : @",[ColorOverride]
      ,[HoldForRelease]
      ,[WebPrintSettings] AS WebPrintEnabled
      ,[ReleaseSecurity]");
                return connection.Query<PM80PrintQueue>(query);
            }
        }

        public IEnumerable<PM80Server> GetServers()
        {
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                // Only OEM databases are queried for IsCluster, and its value goes into
                // IsCluster_JM. For other databases that property receives no column.
                if (Settings.IsLorrobexOEM)
                {
                    return connection.Query<PM80Server>("Select ServerName, LicenseStatus, IsCluster AS IsCluster_JM From PrintServers");
                }
                return connection.Query<PM80Server>("Select ServerName, LicenseStatus From PrintServers");
            }
        }

        public IEnumerable<PM80PageSize> GetDefinedPageSizes()
        {
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                string query = "SELECT  [Name],[Width],[Height],[GreyscaleCost],[ColorCost] FROM [PaperTypes]";
                return connection.Query<PM80PageSize>(query);
            }
        }

        /// <summary>
        /// UNION removes duplicate names, so a domain that appears in all three tables is returned
        /// once. Domains rows count only when their Type is 0, and '*' entries in the quota tables
        /// are skipped.
        /// </summary>
        public IEnumerable<string> GetDomains()
        {
            string query = @"
            select DomainName From UserQuotas WHERE DomainName <> '*'
union
Select DomainName From GroupQuotas WHERE DomainName <> '*'
union
Select DomainName From [Domains] Where [Type] = 0
";
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                return connection.Query<string>(query);
            }
        }

        /// <summary>
        /// Per-instance caches for the count methods below. Null means not yet queried. They are
        /// not reset when the shared settings change.
        /// </summary>
        private int? _userCount = null;
        private int? JobCount = null;
        private DateTime? _LastJob = null;
        private int? ScheduledUpdatedCount = null;
        private int? UnknownDomainUserCount = null;

        public int GetJobCount(bool refresh)
        {
            if (refresh || !JobCount.HasValue)
            {
                using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
                {
                    JobCount = connection.Query<int>("Select Count(JobLogID) From JobLog").FirstOrDefault();
                }
            }
            return JobCount.Value;
        }

        public DateTime GetLastJob(bool refresh)
        {
            if (refresh || !_LastJob.HasValue)
            {
                using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
                {
                    // The newest TimeSubmitted, found by a descending sort. On an empty JobLog,
                    // FirstOrDefault gives default(DateTime), which is DateTime.MinValue, and that
                    // value is cached and returned.
                    _LastJob = connection.Query<DateTime>("Select Top 1 TimeSubmitted From JobLog ORDER BY TimeSubmitted DESC").FirstOrDefault();
                }
            }
            return _LastJob.Value;
        }

        public int GetUserCount(bool refresh)
        {
            if (!_userCount.HasValue || refresh)
            {
                using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
                {
                    // UNION merges the names and drops duplicates across both tables. For example,
                    // quota users {a, b} and job users {b, c} give a count of 3.
                    string query = @"
Select Count(*) from (
Select Distinct UserName From UserQuotas
Union
Select Distinct UserName From JobLog
) UniqueUsers
";
                    // commandTimeout is in seconds, so this scan of JobLog may run for up to five
                    // minutes before the command is abandoned.
                    _userCount = connection.Query<int>(query, null, null, buffered: true, commandTimeout: 300).FirstOrDefault();
                }
            }
            return _userCount.Value;
        }

        internal int GetUpdateScheduleCount(bool refresh = false)
        {
            if (!ScheduledUpdatedCount.HasValue || refresh)
            {
                // Reset to 0 before adding, so a refresh recounts from zero instead of adding to
                // the old total. For example, 3 scheduled users plus 2 scheduled groups give 5.
                ScheduledUpdatedCount = 0;

                using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
                {
                    ScheduledUpdatedCount += connection.Query<int>("Select Count(UserID) From UserQuotas WHERE UpdateSchedule <> 0").FirstOrDefault();
                    ScheduledUpdatedCount += connection.Query<int>("Select Count(GroupID) From GroupQuotas WHERE UpdateSchedule <> 0").FirstOrDefault();
                }
            }
            return ScheduledUpdatedCount.Value;
        }

        public int CountUsersWithUnknownDomain(bool refresh)
        {
            if (refresh || !UnknownDomainUserCount.HasValue)
            {
                using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
                {
                    // Counts job rows, not distinct users, whose UserName has no UserQuotas row; a
                    // null UserID after the left join marks a missing match. For example, one
                    // unknown user with 4 jobs counts as 4.
                    UnknownDomainUserCount = connection.Query<int>(@"
Select Count(JobLog.UserName) From JobLog
Left Join UserQuotas on JobLog.UserName=UserQuotas.UserName
WHERE UserQuotas.UserID is null
", null, null, buffered: true, commandTimeout: 300).FirstOrDefault();
                }
            }
            return UnknownDomainUserCount.Value;
        }

        public int GetPrinterCount()
        {
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                // Each printer is identified as server + '\' + printer name. Names from the
                // Printers table and from JobLog are merged by UNION, and jobs whose PrintServer
                // is '*' or '+' are skipped. For example, SRV1\P1 in Printers plus SRV1\P1 and
                // SRV2\P2 in JobLog gives 2. Unlike the other counts, this one is never cached.
                string query = @"
            Select Count(*) from (
Select Distinct (PrintServer + '\' + Printer) AS ImportPrinter From Printers
UNION
Select Distinct (PrintServer + '\' + PrinterName) AS ImportPrinter From JobLog
Where PrintServer <> '*' AND PrintServer <> '+'
) UniquePrinters
";
                return connection.Query<int>(query).FirstOrDefault();
            }
        }

        /// <summary>
        /// Builds the job import SELECT from the PM80JobLogEntry properties that carry a QueryFor
        /// attribute. Each field is prefixed with JobLog., and the joined lookup columns and the
        /// FROM clause are appended for the chosen engine.
        /// </summary>
        public static string BuildSelectQuery(bool IsLorrobex, bool IsAccess)
        {
            List<string> fields = new List<string>();
            foreach (PropertyInfo prop in typeof(PM80JobLogEntry).GetProperties().Where(p => p.IsDefined(typeof(PM80JobLogEntry.QueryFor), true)))
            {
                PM80JobLogEntry.QueryFor attr = prop.GetAttribute<PM80JobLogEntry.QueryFor>(false);
                // && binds tighter than ||, so a property is included when it has the JM flag and
                // the database is OEM, or the PMP flag and it is not. A property with both flags
                // is included for both kinds of database.
                if (attr.Flags.HasFlag(PM80JobLogEntry.QueryFlags.JM) && IsLorrobex || attr.Flags.HasFlag(PM80JobLogEntry.QueryFlags.PMP) && !IsLorrobex)
                {
                    fields.Add("JobLog." + prop.Name);
                }
            }
            // If no property qualifies, the query would have no job columns, so an exception is
            // thrown instead of running it.
            if (fields.Count == 0)
            {
                throw new Exception("No fields available for this query.");
            }
            // The paper name subquery matches a job to a paper type of equal size in either
            // orientation. For example, a job of width 100 and height 200 matches a paper of width
            // 200 and height 100. Paper types with a zero width or height are skipped, and MAX
            // picks one name when several sizes match.
            string query = string.Format(@"
Select {0},
UserQuotas.DomainName AS UserQuotas_DomainName,UserQuotas.UserID AS UserQuotas_UserID,
GroupQuotas.Type AS GroupQuotas_Type, GroupQuotas.GroupID AS GroupQuotas_GroupID,
Printers.WindowsName AS Printers_WindowsName,  Printers.PrinterID AS Printers_PrinterID,
Project.ProjectID AS Project_ProjectID,
(Select MAX([Name]) From PaperTypes Where PaperTypes.Width <> 0 AND PaperTypes.Height <> 0 and 
((JobLog.Height=PaperTypes.Height AND JobLog.Width=PaperTypes.Width) 
OR (JobLog.Height=PaperTypes.Width AND JobLog.Width=PaperTypes.Height))) AS  PaperTypes_Name
From
{1}
", string.Join(",", fields.ToArray()), IsAccess ? AccessFromAndJoins : SQLFromAndJoins);
            return query;
        }

        /// <summary>
        /// The query runs unbuffered, so rows stream from the reader as the import function handles
        /// them. ToList runs to the end inside the using block, which keeps the connection open
        /// until every row has been read and imported.
        /// </summary>
        public IEnumerable<PM80JobLogEntry.ImportResult> ImportJobs(Func<PM80JobLogEntry, PM80JobLogEntry.ImportResult> importFunction)
        {
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                string query = BuildSelectQuery(Settings.IsLorrobexOEM, Settings.IsAccess);
                return connection.Query<PM80JobLogEntry>(query, null, null, buffered: false, commandTimeout: 300).Select(row => importFunction(row)).ToList();
            }
        }

        /// <summary>
        /// The GroupQuotas join compares "domain\group" with at most the first 100 characters of
        /// AppliedGroup_OU. The second Project condition is needed because NULL = NULL is not true
        /// in SQL, so jobs and projects that both have no subproject would otherwise not join.
        /// </summary>
        private const string SQLFromAndJoins = @"
JobLog
Left Join UserQuotas ON UserQuotas.UserName=JobLog.UserName
Left Join Printers ON JobLog.PrintServer = Printers.PrintServer AND JobLog.PrinterName = Printers.Printer
Left Join GroupQuotas ON (GroupQuotas.DomainName + '\' + GroupQuotas.GroupName) = left(JobLog.AppliedGroup_OU,100)
Left Join Project ON
(JobLog.ProjectName = Project.ProjectName AND JobLog.SubProjectName = Project.SubProjectName) OR
(JobLog.ProjectName = Project.ProjectName AND JobLog.SubProjectName is null AND Project.SubProjectName is null) 
";
        /// <summary>
        /// The joins are nested in parentheses because Access SQL requires them when one query has
        /// more than one join. Here the group key is compared on up to 255 characters, and project
        /// names on their first 100 characters only.
        /// </summary>
        private const string AccessFromAndJoins = @"
((((( JobLog
Left Join UserQuotas ON UserQuotas.UserName=JobLog.UserName )
Left Join Printers ON JobLog.PrintServer = Printers.PrintServer AND JobLog.PrinterName = Printers.Printer)
Left Join GroupQuotas ON (GroupQuotas.DomainName + '\' + GroupQuotas.GroupName) = left(JobLog.AppliedGroup_OU,255))
Left Join Project ON
(Left(JobLog.ProjectName,100) = Left(Project.ProjectName,100) AND Left(JobLog.SubProjectName,100) = Left(Project.SubProjectName,100)) OR
(Left(JobLog.ProjectName,100) = Left(Project.ProjectName,100) AND JobLog.SubProjectName is null AND Project.SubProjectName is null))
)
";

        private Dictionary<string, PM80Configuration> Configurations = null;

        /// <summary>
        /// Called by every GetConfigAs method, so each lookup reads the Configuration table again.
        /// Keys are lowercased, so attributes that differ only in case overwrite each other and the
        /// last row read wins. The dictionary is never cleared, so a key stays after its row is
        /// removed. Returns the number of distinct keys.
        /// </summary>
        public int BuildConfigurations()
        {
            if (Configurations == null)
            {
                Configurations = new Dictionary<string, PM80Configuration>();
            }
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                string query = "SELECT [Attribute],[Data] FROM [Configuration]";
                foreach (PM80Configuration config in connection.Query<PM80Configuration>(query))
                {
                    Configurations[config.Attribute.ToLower()] = config;
                }
            }
            return Configurations.Count;
        }

        /// <summary>
        /// The name is lowercased to match the dictionary keys, so the lookup ignores case. A
        /// missing attribute returns defaultValue; any conversion is left to
        /// PM80Configuration.IntVal.
        /// </summary>
        public int GetConfigAsInt(string config, int defaultValue = 0)
        {
            BuildConfigurations();
            PM80Configuration pm80Config;
            if (Configurations.TryGetValue(config.ToLower(), out pm80Config))
            {
                return pm80Config.IntVal;
            }
            return defaultValue;
        }

        public double GetConfigAsDouble(string config, double defaultValue = 0)
        {
            BuildConfigurations();
            PM80Configuration pm80Config;
            if (Configurations.TryGetValue(config.ToLower(), out pm80Config))
            {
                return pm80Config.DoubleVal;
            }
            return defaultValue;
        }

        public BoolEnum GetConfigAsBool(string config, BoolEnum defaultValue = BoolEnum.False)
        {
            BuildConfigurations();
            PM80Configuration pm80Config;
            if (Configurations.TryGetValue(config.ToLower(), out pm80Config))
            {
                return pm80Config.BoolVal;
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads the setting as text in hours:minutes:seconds form and places that time on today's
        /// date. For example, "23:05:00" becomes today at 23:05:00. Anything that does not split
        /// into exactly three integers returns defaultValue.
        /// </summary>
        public DateTime GetConfigAsTime(string config, DateTime defaultValue = default(DateTime))
        {
            BuildConfigurations();
            var val = GetConfigAsString(config);
            if (!String.IsNullOrEmpty(val))
            {
                // RemoveEmptyEntries drops empty pieces, so "23::05:00" still gives three parts
                // and means 23:05:00. A value such as "25:00:00" does parse here, but then makes
                // the DateTime constructor throw.
                string[] hrminsec = val.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                int hrs, mins, sec;
                if (hrminsec.Length == 3 && Int32.TryParse(hrminsec[0], out hrs) && Int32.TryParse(hrminsec[1], out mins) && Int32.TryParse(hrminsec[2], out sec))
                {
                    return new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,hrs,mins,sec);
                }

            }
            return defaultValue;
        }

        /// <summary>
        /// Like the other getters, a missing attribute gives defaultValue, which is null unless one
        /// is passed. The text comes from PM80Configuration.StringVal.
        /// </summary>
        public string GetConfigAsString(string config, string defaultValue = null)
        {
            BuildConfigurations();
            PM80Configuration pm80Config;
            if (Configurations.TryGetValue(config.ToLower(), out pm80Config))
            {
                return pm80Config.StringVal;
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns every AdminRights row with no filter. The default buffered query reads all rows
        /// before the connection is disposed.
        /// </summary>
        internal IEnumerable<PM80AdminRight> GetAdminRights()
        {
            var query =  @"
SELECT [Account],[AccountDomain],[UserFilter],[Domain],[OU],[UserGroup],[ServerFilter],[Server]
  FROM [AdminRights]
";
            using (OleDbConnection connection = new OleDbConnection(Settings.ConnectionString))
            {
                return connection.Query<PM80AdminRight>(query);
            }
        }
    }
}
