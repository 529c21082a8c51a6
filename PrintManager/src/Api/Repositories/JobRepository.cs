/*
 * Reads print jobs and job totals from the database through Dapper, and sets a job's billing ID or
 * retracts it. Each read query repeats the same visibility filter. A UserLevel of 2 sees every job
 * and a level of 0 sees only its own UserID. A level of 1 is limited by the UserRightsByService
 * and UserRightsByPrinter tables when FilterByServer or FilterByPrinter is set. Dates are sent to
 * the database as UTC, and submit times are turned back into local time before results are
 * returned. Each method opens and disposes its own connection from GetConnection.
 */
using Dapper;
using PrintManager.Api.Models;
using PrintManager.Common;
using PrintManager.Repositories;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrintManager.Api.Repositories
{
    /// <summary>
    /// Relies on the inherited GetConnection and UserPrivacy members; it keeps no fields of its
    /// own.
    /// </summary>
    public class JobRepository : PMPBaseRepository
    {
        /// <summary>
        /// Returns at most limit printed jobs (State = 1) that the user may see, newest first.
        /// Users and Services are LEFT joins here, so a job with no matching user row still
        /// appears, with a null UserName; GetJobs and GetJob use inner joins and drop such jobs.
        /// </summary>
        public List<JobModel> GetRecentJobs(IAdminUserData user, int limit)
        {
            // Color is 1 when any colour page exists, so ColorPages of 3 gives 1 and 0 gives 0.
            // Duplex is 1 only when the column equals exactly 1.
            string sql = @"
SELECT TOP (@limit)
    JobID,
    Jobs.UserID,
    UserName,
    DocumentName,
    SourceHost,
    NetBIOSName AS ServerName,
    PrinterName,
    TimeSubmittedUTC as TimeSubmitted,
    PageSizes.Name AS PaperSizeName,
    CAST(CASE WHEN ColorPages > 0 THEN 1 ELSE 0 END AS BIT) AS Color,
    CAST(CASE WHEN Duplex = 1 THEN 1 ELSE 0 END AS BIT) AS Duplex,
    TotalPages,
    TotalCost,
    BillingID
FROM Jobs
    LEFT JOIN Users ON Jobs.UserID = Users.UserID
    INNER JOIN Printers ON Jobs.PrinterID = Printers.PrinterID
    INNER JOIN PageSizes ON Jobs.PageSizeID = PageSizes.PageSizeID
    LEFT JOIN Services ON Printers.ServiceID = Services.ServiceID
WHERE
(
    State = 1 AND
    (@UserLevel = 2 OR -- Admin
    (@UserLevel = 0 AND Jobs.UserID = @UserID) OR -- BasicUser
    (@UserLevel = 1 AND -- Manager
        (@FilterByServer = 0 OR Printers.ServiceID IN (SELECT ServiceID FROM UserRightsByService WHERE UserID = @UserID)) AND
        (@FilterByPrinter = 0 OR Jobs.PrinterID IN (SELECT PrinterID FROM UserRightsByPrinter WHERE UserID = @UserID)))
    )
)
ORDER BY TimeSubmittedUTC DESC;
";

            // UserLevel is cast to int because the SQL compares it with 0, 1 and 2. For example, a
            // level 1 user with FilterByServer false and FilterByPrinter true sees only jobs on
            // printers listed for their UserID in UserRightsByPrinter.
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("limit", limit);
            parameters.Add("UserID", user.UserID);
            parameters.Add("UserLevel", (int)user.UserLevel);
            parameters.Add("FilterByPrinter", user.FilterByPrinter);
            parameters.Add("FilterByServer", user.FilterByServer);

            //Open a database connection
            using (IDbConnection connection = GetConnection())
            {
                // The list is built inside the using block, so every row is read before the
                // connection is disposed.
                List<JobModel> list = connection.Query<JobModel>(sql, parameters)
                    .ToList();

                // ToLocalTime treats a DateTime whose Kind is Unspecified as UTC, so the stored
                // UTC time is shifted into the local zone of the machine. DocumentType is derived
                // from the document name only in this method.
                foreach (JobModel job in list)
                {
                    //Add timezone
                    job.TimeSubmitted = job.TimeSubmitted.ToLocalTime();

                    //Ajust the document type.
                    job.DocumentType = DocumentModel.GetDocumentType(job.DocumentName);
                }

                return list;
            }
        }

        /// <summary>
        /// Gets a list of the jobs in the given state and time range that the user may see.
        /// </summary>
        /// <returns>List of JobModels.</returns>
        public List<JobModel> GetJobs(IAdminUserData user, JobState jobState, DateTime startDate, DateTime endDate)
        {
            // Sheets halves duplex page counts and rounds halves up, so 5 duplex pages give
            // Round(2.5) = 3 sheets and 4 give 2. TotalColorPages and TotalMonoPages are
            // multiplied by Copies, but TotalPages is not. AllowEndUserRelease takes the row for
            // this printer, then the row whose PrinterOverrideID is null, then 0. Height and Area
            // are scaled by TotalPages, so a page 210 wide and 297 high over 2 pages gives Height
            // 594 and Area 124740.
            string sql = @"
SELECT
    JobID,
    Jobs.UserID,
    UserName,
    DocumentName,
    SourceHost,
    NetBIOSName AS ServerName,
    PrinterName,
    TimeSubmittedUTC as TimeSubmitted,
    PageSizes.Name AS PaperSizeName,
	CAST(CASE WHEN ColorPages > 0 THEN 1 ELSE 0 END AS BIT) AS Color,
    CAST(CASE WHEN MonoPages > 0 THEN 1 ELSE 0 END AS BIT) AS MonoPages,
	CAST(CASE WHEN Duplex = 1 THEN 1 ELSE 0 END AS BIT) AS Duplex,
	TotalPages,
	CASE WHEN Duplex = 1 THEN CAST((Round(TotalPages / 2.0, 0)) AS int) ELSE TotalPages END AS Sheets,
    TotalCost,
	dbo.Jobs.ColorPages * Jobs.Copies AS TotalColorPages,
	dbo.Jobs.MonoPages * Jobs.Copies AS TotalMonoPages,
    JOB_INFO_JobId AS WinJobID,
    COALESCE(PrinterWebOptionsOverride.AllowEndUserRelease, PrinterWebOptions.AllowEndUserRelease, 0) as AllowEndUserRelease,
    BillingID, 
	Jobs.Billable,
	Departments.DepartmentName,
	Domains.DomainName,
	Jobs.Duplex,
	Jobs.ByteSize,
	dbo.Users.FullName,
	Jobs.Comments,
	JobLanguageType.Description AS JobLanguage,
	dbo.SuperReportView_ProjectJoin.MainProject,
	SuperReportView_ProjectJoin.SubProject,
	OUMembership.GroupName AS OrganizationalUnit,
	GroupOUs.GroupName AS UserGroup,
	Services.NetBIOSName AS ServerName,
	Printers.ShareName,
    Jobs.Copies,
    PageSizes.Width, 
	PageSizes.Height * TotalPages as Height,
	PageSizes.Width * PageSizes.Height * TotalPages as Area
FROM Jobs
	INNER JOIN Users ON Jobs.UserID = Users.UserID
	INNER JOIN Printers ON Jobs.PrinterID = Printers.PrinterID
	INNER JOIN PageSizes ON Jobs.PageSizeID = PageSizes.PageSizeID
	INNER JOIN Services ON Printers.ServiceID = Services.ServiceID
    LEFT JOIN PrinterWebOptions PrinterWebOptionsOverride ON PrinterWebOptionsOverride.PrinterOverrideID = Jobs.PrinterID
    LEFT JOIN PrinterWebOptions ON PrinterWebOptions.PrinterOverrideID IS NULL
	LEFT OUTER JOIN Departments ON Jobs.DepartmentID = Departments.DepartmentID
	LEFT OUTER JOIN Domains ON dbo.Users.DomainID = dbo.Domains.DomainID
	LEFT OUTER JOIN JobLanguageType ON Jobs.JobLanguage = JobLanguageType.JobLanguageTypeID
	LEFT OUTER JOIN dbo.SuperReportView_ProjectJoin ON dbo.Jobs.BillingID = dbo.SuperReportView_ProjectJoin.ProjectID
	LEFT OUTER JOIN dbo.GroupOUs ON dbo.Jobs.PrimaryGroupID = dbo.GroupOUs.GroupOUID
	LEFT OUTER JOIN dbo.GroupOUs AS OUMembership ON dbo.Jobs.OrganizationalUnitID = OUMembership.GroupOUID
WHERE State = @JobState AND
    TimeSubmittedUTC BETWEEN @StartDate AND @EndDate AND
(
    @UserLevel = 2 OR -- Admin
    (@UserLevel = 0 AND Jobs.UserID = @UserID) OR -- BasicUser
    (@UserLevel = 1 AND -- Manager
        (@FilterByServer = 0 OR Printers.ServiceID IN (SELECT ServiceID FROM UserRightsByService WHERE UserID = @UserID)) AND
        (@FilterByPrinter = 0 OR Jobs.PrinterID IN (SELECT PrinterID FROM UserRightsByPrinter WHERE UserID = @UserID))
    )
);
";

            // As in GetJobSummary, startDate and endDate are converted to UTC before they are
            // compared against TimeSubmittedUTC. BETWEEN includes both ends.
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("UserID", user.UserID);
            parameters.Add("UserLevel", (int)user.UserLevel);
            parameters.Add("FilterByPrinter", user.FilterByPrinter);
            parameters.Add("FilterByServer", user.FilterByServer);
            // The JobState enum is cast to int to match the integer State column.
            parameters.Add("JobState", (int)jobState);
            // ToUniversalTime treats an Unspecified Kind as local time and leaves a value already
            // marked Utc unchanged.
            parameters.Add("StartDate", startDate.ToUniversalTime());
            parameters.Add("EndDate", endDate.ToUniversalTime());

            //Open a database connection
            using (IDbConnection connection = GetConnection())
            {
                List<JobModel> list = connection.Query<JobModel>(sql, parameters)
                    .ToList();
                // Unlike GetRecentJobs, DocumentType is not filled in here.
                foreach (JobModel job in list)
                {
                    //Add timezone
                    job.TimeSubmitted = job.TimeSubmitted.ToLocalTime();
                }

                return list;
            }
        }

        /// <summary>
        /// Gets a printed job from the database.
        /// </summary>
        /// <returns>JobModel.</returns>
        public JobModel GetJob(IAdminUserData user, int jobID)
        {
            // Maps the row to a plain JobModel through the generic overload.
            return GetJob<JobModel>(user, jobID);
        }

        /// <summary>
        /// Gets a printed job from the database and converts its submit time to local time.
        /// </summary>
        /// <returns>JobModel.</returns>
        public TJob GetJob<TJob>(IAdminUserData user, int jobID)
            where TJob : JobModel
        {
            // Columns are mapped onto properties of TJob, so a derived model receives the same
            // fields. FQName comes from Domains only when the service's DomainID is not 1;
            // otherwise it is null. Here AllowEndUserRelease has no 0 fallback, so it is null when
            // neither options row exists. A job the user may not see gives no row, the same as an
            // unknown JobID.
            string sql = @"
SELECT 
    JobID,
    Jobs.UserID,
    UserName,
    DocumentName,
    SourceHost,
    NetBIOSName AS ServerName,
	FQName,
    PrinterName,
    TimeSubmittedUTC as TimeSubmitted,
    PageSizes.Name AS PaperSizeName,
    CAST(CASE WHEN ColorPages > 0 THEN 1 ELSE 0 END AS BIT) AS Color,
    CAST(CASE WHEN Duplex = 1 THEN 1 ELSE 0 END AS BIT) AS Duplex,
    TotalPages,
    TotalCost,
    JOB_INFO_JobId AS WinJobID,
    COALESCE(PrinterWebOptionsOverride.AllowEndUserRelease, PrinterWebOptions.AllowEndUserRelease) as AllowEndUserRelease,
    BillingID
FROM Jobs
    INNER JOIN Users ON Jobs.UserID = Users.UserID
    INNER JOIN Printers ON Jobs.PrinterID = Printers.PrinterID
    INNER JOIN PageSizes ON Jobs.PageSizeID = PageSizes.PageSizeID
    INNER JOIN Services ON Printers.ServiceID = Services.ServiceID
	LEFT JOIN [Domains] on  [Services].DomainID <> 1 and [Services].DomainID = [Domains].DomainID
    LEFT JOIN PrinterWebOptions PrinterWebOptionsOverride ON PrinterWebOptionsOverride.PrinterOverrideID = Jobs.PrinterID
    LEFT JOIN PrinterWebOptions ON PrinterWebOptions.PrinterOverrideID IS NULL
WHERE JobID = @jobID AND (
    @UserLevel = 2 OR -- Admin
    (@UserLevel = 0 AND Jobs.UserID = @UserID) OR -- BasicUser
    (@UserLevel = 1 AND -- Manager
        (@FilterByServer = 0 OR Printers.ServiceID IN (SELECT ServiceID FROM UserRightsByService WHERE UserID = @UserID)) AND
        (@FilterByPrinter = 0 OR Jobs.PrinterID IN (SELECT PrinterID FROM UserRightsByPrinter WHERE UserID = @UserID))
    )
);
";

            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("jobID", jobID);
            parameters.Add("UserID", user.UserID);
            parameters.Add("UserLevel", (int)user.UserLevel);
            parameters.Add("FilterByPrinter", user.FilterByPrinter);
            parameters.Add("FilterByServer", user.FilterByServer);
            //Open a database connection
            using (IDbConnection connection = GetConnection())
            {
                // FirstOrDefault returns null when the filter or the JobID matched no row.
                TJob job = connection.Query<TJob>(sql, parameters).FirstOrDefault();

                // The null check keeps the time conversion from running on a missing job, and null
                // is passed on to the caller.
                if (job != null)
                {
                    //Add timezone
                    job.TimeSubmitted = job.TimeSubmitted.ToLocalTime();
                }

                return job;
            }
        }

        /// <summary>
        /// Retracts a printed job, stops the print job or changes the job state in the db to retracted.
        /// </summary>
        public bool RetractPrintJob(int jobID, JobState jobState)
        {
            //Open a database connection
            using (IDbConnection connection = GetConnection())
            {
                // redactUsers is true only when the privacy option is NoStore, so the procedure can
                // hide user details when retracting.
                var p = new
                {
                    jobID,
                    jobState,
                    redactUsers = UserPrivacy == UserPrivacyOption.NoStore
                };
                // Calls the RetractJob stored procedure and reads the first column of its first
                // row as a bool. First throws InvalidOperationException if the procedure returns
                // no rows. redactUsers is true only when UserPrivacy is NoStore.
                return connection.Query<bool>("[RetractJob]", p, commandType: CommandType.StoredProcedure).First();
            }
        }

        /// <summary>
        /// Sets the billing ID of a printed job.
        /// </summary>
        public bool UpdateJobBilling(int jobID, int? billingID)
        {
            //Open a database connection
            using (IDbConnection connection = GetConnection())
            {

                // A null billingID is sent as a database null, so the job's BillingID is cleared.
                string sql = @"
UPDATE Jobs
SET BillingID = @billingID
WHERE JobID = @jobID;
";
                var p = new
                {
                    jobID,
                    billingID
                };
                // Execute returns the number of rows the UPDATE affected.
                int result = connection.Execute(sql, p);

                // Gives true when at least one row was updated, so an unknown JobID gives false.
                return 0 < result;
            }
        }

        /// <summary>
        /// Gets the totals of printed and saved jobs in the time range that the user may see.
        /// </summary>
        public JobSummaryModel GetJobSummary(IAdminUserData user, DateTime startDate, DateTime endDate)
        {
            // The first query totals printed jobs (State = 1). The second totals saved jobs in
            // states 2 and 3, and those totals become Savings and SheetsSaved. Sheets use CEILING,
            // so 5 duplex pages count as 3. ColorPages and BWPages are multiplied by Copies, but
            // Pages is not. When nothing matches, MAX and SUM yield NULL while COUNT yields 0.
            // Only the last SELECT returns a result set, and it always returns exactly one row.
            string sql = @"
DECLARE @LastJob DATETIME;
DECLARE @ColorPages INT;
DECLARE @BWPages INT;
DECLARE @Pages INT;
DECLARE @Jobs INT;
DECLARE @Cost FLOAT;
DECLARE @Savings FLOAT;
DECLARE @SheetsUsed INT;
DECLARE @SheetsSaved INT;

SELECT
    @LastJob = MAX(TimeSubmittedUTC),
    @ColorPages = SUM(ColorPages * Copies),
    @BWPages = SUM(MonoPages * Copies),
    @Pages = SUM(TotalPages),
    @Jobs = COUNT(1),
    @Cost = SUM(TotalCost),
    @SheetsUsed = SUM(CASE WHEN Duplex = 1 THEN CAST(CEILING(TotalPages / 2.0) AS INT) ELSE TotalPages END)
FROM Jobs
INNER JOIN Printers ON Jobs.PrinterID = Printers.PrinterID
WHERE State = 1 AND
    TimeSubmittedUTC BETWEEN @StartDate AND @EndDate AND
(
    @UserLevel = 2 OR -- Admin
    (@UserLevel = 0 AND Jobs.UserID = @UserID) OR -- BasicUser
    (@UserLevel = 1 AND -- Manager
        (@FilterByServer = 0 OR Printers.ServiceID IN (SELECT ServiceID FROM UserRightsByService WHERE UserID = @UserID)) AND
        (@FilterByPrinter = 0 OR Jobs.PrinterID IN (SELECT PrinterID FROM UserRightsByPrinter WHERE UserID = @UserID))
    )
);

SELECT
    @Savings = SUM(TotalCost),
    @SheetsSaved = SUM(CASE WHEN Duplex = 1 THEN CAST(CEILING(TotalPages / 2.0) AS INT) ELSE TotalPages END)
FROM Jobs
INNER JOIN Printers ON Jobs.PrinterID = Printers.PrinterID
WHERE State IN (2, 3) AND
    TimeSubmittedUTC BETWEEN @StartDate AND @EndDate AND
(
    @UserLevel = 2 OR -- Admin
    (@UserLevel = 0 AND Jobs.UserID = @UserID) OR -- BasicUser
    (@UserLevel = 1 AND -- Manager
        (@FilterByServer = 0 OR Printers.ServiceID IN (SELECT ServiceID FROM UserRightsByService WHERE UserID = @UserID)) AND
        (@FilterByPrinter = 0 OR Jobs.PrinterID IN (SELECT PrinterID FROM UserRightsByPrinter WHERE UserID = @UserID))
    )
);

SELECT
    @LastJob AS LastJob,
    @ColorPages AS ColorPages,
    @BWPages AS BWPages,
    @Pages AS Pages,
    @Jobs AS Jobs,
    @Cost AS Cost,
    @Savings AS Savings,
    @SheetsUsed AS SheetsUsed,
    @SheetsSaved AS SheetsSaved
;
";
            // Both ends are converted to UTC before they are compared against TimeSubmittedUTC.
            // BETWEEN includes both ends.
            startDate = startDate.ToUniversalTime();
            endDate = endDate.ToUniversalTime();


            // user.UserID becomes a property named UserID, which fills the @UserID placeholder in
            // both filters.
            var p = new
            {
                startDate,
                endDate,
                user.UserID,
                UserLevel = (int)user.UserLevel,
                FilterByPrinter = user.FilterByPrinter,
                FilterByServer = user.FilterByServer
            };

            // The connection stays open only for the one batch, which runs the two aggregates and
            // the final SELECT.
            using (IDbConnection connection = GetConnection())
            {
                // The final SELECT always yields a row, so summary is not null here. LastJob is
                // null when no printed job matched, which is why the ?. below is needed.
                // PopulateEnvironmental runs after the counts are filled in.
                JobSummaryModel summary = connection.Query<JobSummaryModel>(sql, p).FirstOrDefault();

                //Add timezone
                summary.LastJob = summary.LastJob?.ToLocalTime();

                //Populate environmental stats
                summary.PopulateEnvironmental();

                //Return result
                return summary;
            }
        }
    }
}
