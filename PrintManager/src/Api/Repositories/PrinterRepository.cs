/*
 * Reads printer, print-server and printer-group data for the web API from SQL through Dapper,
 * mapping rows onto the model classes by column alias. Each public method opens its own connection
 * from the base repository's GetConnection, runs one query, builds the full list inside the using
 * block, and then disposes the connection, so no state is shared between calls. Most printer
 * queries pick a printer's effective PrinterWebOptions row with the same subquery: a row whose
 * PrinterOverrideID matches the printer is preferred over the default row with a NULL
 * PrinterOverrideID. Where an IAdminUserData is passed, its FilterBy flags and UserID limit the
 * rows to those the user has rights to.
 */
using Dapper;
using PrintManager.Api.Models;
using PrintManager.Common;
using PrintManager.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrintManager.Api.Repositories
{
    public class PrinterRepository : PMPBaseRepository
    {
        /// <summary>
        /// Lists every active printer whose effective web options allow web printing. Because
        /// Services and the billing-options join are LEFT JOINs, a printer with no service row
        /// still appears with a null ServerName, and PrinterBillingOptionsLevel is null when
        /// neither a printer-specific nor a default billing row exists. The inner join on
        /// PrinterWebOptions drops any printer that has neither a matching override row nor a
        /// default row. In both subqueries ISNULL maps the default row's key to 0, so for printer 7
        /// with rows keyed 7 and NULL the keys sort as 7 then 0 and the printer's own row wins.
        /// </summary>
        public List<PrinterModel> GetAllPrinters()
        {
            using (var conn = GetConnection())
            {
                return conn.Query<PrinterModel>
                (@"
SELECT
    Printers.PrinterID,
    PrinterName,
    NetBIOSName AS ServerName,
    pwo.EnforceWindowsSecurity,
    pwo.CoverSheet,
    [TimeSubmittedUTC] as LastUse,
    cast(Printers.Active as bit) as Active,    
	pbo.Level as PrinterBillingOptionsLevel    
FROM Printers
    LEFT JOIN Services ON Printers.ServiceID = Services.ServiceID
    INNER JOIN PrinterWebOptions pwo
        ON pwo.PrinterWebOptionID = 
		(Select Top 1 PrinterWebOptionID FROM PrinterWebOptions WHERE PrinterOverrideID = Printers.PrinterID OR PrinterOverrideID is NULL ORDER BY ISNULL(PrinterOverrideID,0) DESC)
    LEFT JOIN Jobs ON Jobs.JobID = Printers.LastJobID
    LEFT JOIN PrinterBillingOptions as pbo 
		ON pbo.PrinterBillingOptionID = (Select Top 1 PrinterBillingOptionID FROM PrinterBillingOptions WHERE PrinterID = Printers.PrinterID OR PrinterID is NULL ORDER BY ISNULL(PrinterID,0) DESC)

    WHERE AllowWebPrint = 1 AND Printers.Active = 1
    ORDER BY PrinterName, NetBIOSName
").ToList();
            }
        }

        public IList<PrinterModel> GetPrintersInGroup(PrinterGrouping grouping, string name)
        {
            string query;
            switch (grouping)
            {
                case PrinterGrouping.None:
                    throw new ArgumentException();

                // Unlike GetAllPrinters, Services is an INNER JOIN here, so a printer without a
                // service row is left out.
                case PrinterGrouping.UseLocation:
                    query = @"
SELECT
    Printers.PrinterID,
    PrinterName,
    NetBIOSName AS ServerName,
    EnforceWindowsSecurity,
    CoverSheet,
    [TimeSubmittedUTC] as LastUse,
    cast(Printers.Active as bit) as Active
FROM Printers
INNER JOIN Services ON Printers.ServiceID = Services.ServiceID
INNER JOIN PrinterWebOptions 
    ON PrinterWebOptions.PrinterWebOptionID = (Select Top 1 PrinterWebOptionID FROM PrinterWebOptions WHERE PrinterOverrideID = Printers.PrinterID OR PrinterOverrideID is NULL ORDER BY ISNULL(PrinterOverrideID,0) DESC)
LEFT JOIN Jobs ON Jobs.JobID = Printers.LastJobID
WHERE AllowWebPrint = 1 AND Printers.Active = 1 AND Location = @Group
ORDER BY PrinterName, NetBIOSName
";
                    break;

                // A printer is reached through its membership rows, so it is returned once for
                // each of its memberships whose group has this name.
                case PrinterGrouping.UseGroupName:
                    query = @"
SELECT
    p.PrinterID,
    p.PrinterName,
    NetBIOSName AS ServerName,
    EnforceWindowsSecurity,
    CoverSheet,
    [TimeSubmittedUTC] as LastUse,
    cast(p.Active as bit) as Active
FROM Printers p
INNER JOIN Services s ON s.ServiceID = p.ServiceID
INNER JOIN PrinterGroupMemberships pgm ON pgm.PrinterID = p.PrinterID
INNER JOIN PrinterGroups pg ON pg.PrinterGroupID = pgm.PrinterGroupID
INNER JOIN PrinterWebOptions 
    ON PrinterWebOptions.PrinterWebOptionID = (Select Top 1 PrinterWebOptionID FROM PrinterWebOptions WHERE PrinterOverrideID = p.PrinterID OR PrinterOverrideID is NULL ORDER BY ISNULL(PrinterOverrideID,0) DESC)
LEFT JOIN Jobs ON Jobs.JobID = p.LastJobID
WHERE AllowWebPrint = 1 AND p.Active = 1 AND pg.GroupName = @Group
ORDER BY p.PrinterName
";
                    break;

                case PrinterGrouping.UseServerName:
                    query = @"
SELECT
    p.PrinterID,
    p.PrinterName,
    NetBIOSName AS ServerName,
    EnforceWindowsSecurity,
    CoverSheet,
    [TimeSubmittedUTC] as LastUse,
    cast(p.Active as bit) as Active
FROM Printers p
INNER JOIN Services s ON s.ServiceID = p.ServiceID
INNER JOIN PrinterWebOptions 
    ON PrinterWebOptions.PrinterWebOptionID = (Select Top 1 PrinterWebOptionID FROM PrinterWebOptions WHERE PrinterOverrideID = p.PrinterID OR PrinterOverrideID is NULL ORDER BY ISNULL(PrinterOverrideID,0) DESC)
LEFT JOIN Jobs ON Jobs.JobID = p.LastJobID
WHERE AllowWebPrint = 1 AND p.Active = 1 AND s.NetBIOSName = @Group
ORDER BY p.PrinterName
";
                    break;

                default:
                    throw new NotImplementedException();
            }

            using (var conn = GetConnection())
            {
                return conn.Query<PrinterModel>(query, new { Group = name }).ToList();
            }
        }

        /// <summary>
        /// Prefix search over printer name, share name and serial. The term is joined to '%' in
        /// SQL, so an empty term matches every row where any of the three columns is non-null, and
        /// % or _ inside the term act as LIKE wildcards. Unlike the web-print lists, this query
        /// does not filter on Active or AllowWebPrint. When a FilterBy flag is 0 its clause is true
        /// and does not restrict rows; when set, the printer's service or the printer itself must
        /// be listed in the user's rights tables, and both checks must pass.
        /// </summary>
        public IEnumerable<PrinterModel> PrinterSearch(IAdminUserData user, string searchTerm)
        {
            var query = @"
select
    p.PrinterID,
    p.PrinterName,
    s.NetBIOSName AS ServerName,
    EnforceWindowsSecurity,
    CoverSheet,
    j.TimeSubmittedUTC as LastUse,
    cast(p.Active as bit) as Active
from Printers p
left join Services s on p.ServiceID = s.ServiceID
join PrinterWebOptions pwo on pwo.PrinterWebOptionID = (SELECT TOP 1 PrinterWebOptionID FROM PrinterWebOptions WHERE PrinterOverrideID = p.PrinterID OR PrinterOverrideID is NULL ORDER BY ISNULL(PrinterOverrideID,0) DESC)
left join Jobs j on j.JobID = p.LastJobID
where
    (
        PrinterName like @searchTerm + '%' or
        ShareName like @searchTerm + '%' or
        Serial like @searchTerm + '%'
    )
    and (
        (@FilterByServer = 0 OR p.ServiceID IN (SELECT ServiceID FROM UserRightsByService WHERE UserID = @UserID)) AND
        (@FilterByPrinter = 0 OR p.PrinterID IN (SELECT PrinterID FROM UserRightsByPrinter WHERE UserID = @UserID))
    )
order by PrinterName, NetBIOSName;
";
            using (var conn = GetConnection())
            {
                return conn.Query<PrinterModel>(
                    query,
                    new { searchTerm, user.UserID, user.FilterByServer, user.FilterByPrinter }).ToList();
            }
        }

        /// <summary>
        /// Returns null from FirstOrDefault when the ID does not exist or its effective options do
        /// not allow web printing; inactive printers are still returned. The Domains join is
        /// skipped for DomainID 1, so DomainName is null for printers on such a service.
        /// </summary>
        public PrinterModel GetPrinter(int printerID)
        {
            using (var conn = GetConnection())
            {
                return conn.Query<PrinterModel>(@"
SELECT
    Printers.PrinterID,
    PrinterName,
	[Domains].DomainName,
    NetBIOSName AS ServerName,
	FQName,
    EnforceWindowsSecurity,
    CoverSheet,
    [TimeSubmittedUTC] as LastUse,
    cast(Printers.Active as bit) as Active,
    HoldAllJobs
FROM Printers
    INNER JOIN Services ON Printers.ServiceID = Services.ServiceID
    INNER JOIN PrinterWebOptions 
    ON PrinterWebOptions.PrinterWebOptionID = (Select Top 1 PrinterWebOptionID FROM PrinterWebOptions WHERE PrinterOverrideID = Printers.PrinterID OR PrinterOverrideID is NULL ORDER BY ISNULL(PrinterOverrideID,0) DESC)
    LEFT JOIN Jobs ON Jobs.JobID = Printers.LastJobID
	LEFT JOIN [Domains] on  [Services].DomainID <> 1 and [Services].DomainID = [Domains].DomainID
WHERE Printers.PrinterID = @PrinterID
    AND AllowWebPrint = 1
", new { PrinterID = printerID }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Lists the distinct names that GetPrintersInGroup accepts for the same grouping.
        /// PrinterGrouping.None returns null here instead of throwing, so callers must check for
        /// null.
        /// </summary>
        public List<string> GetPrinterLocations(PrinterGrouping grouping)
        {
            string query;
            switch (grouping)
            {
                case PrinterGrouping.None: return null;

                // Only the effective AllowWebPrint is checked and not Printers.Active, so a
                // location can be listed even though GetPrintersInGroup returns no rows for it.
                // Null and empty locations are dropped.
                case PrinterGrouping.UseLocation:
                    query = @"
SELECT DISTINCT 
    Location
FROM Printers
    INNER JOIN Services ON Printers.ServiceID = Services.ServiceID
WHERE 
    (Select Top 1 AllowWebPrint FROM PrinterWebOptions WHERE PrinterOverrideID = PrinterID OR PrinterOverrideID is NULL ORDER BY ISNULL(PrinterOverrideID,0) DESC) = 1
    AND Location is not null
    AND Location <> ''            
ORDER BY Location
";
                    break;

                // Groups without any member printer never appear, since membership is an inner
                // join.
                case PrinterGrouping.UseGroupName:
                    query = @"
SELECT DISTINCT 
    GroupName
FROM Printers
    INNER JOIN PrinterGroupMemberships ON Printers.PrinterID = PrinterGroupMemberships.PrinterID
    INNER JOIN PrinterGroups ON PrinterGroupMemberships.PrinterGroupID = PrinterGroups.PrinterGroupID
WHERE (Select Top 1 AllowWebPrint FROM PrinterWebOptions WHERE PrinterOverrideID = Printers.PrinterID OR PrinterOverrideID is NULL ORDER BY ISNULL(PrinterOverrideID,0) DESC) = 1
ORDER BY GroupName
";
                    break;

                case PrinterGrouping.UseServerName:
                    query = @"
SELECT DISTINCT 
    NetBIOSName AS ServerName
FROM Printers p
    INNER JOIN Services s ON s.ServiceID = p.ServiceID
WHERE (Select Top 1 AllowWebPrint FROM PrinterWebOptions WHERE PrinterOverrideID = PrinterID OR PrinterOverrideID is NULL ORDER BY ISNULL(PrinterOverrideID,0) DESC) = 1
ORDER BY NetBIOSName
";
                    break;

                default:
                    throw new NotImplementedException();
            }

            using (var conn = GetConnection())
            {
                // Query<string> maps the first column of each row, so the ServerName alias does
                // not affect the result.
                return conn.Query<string>(query).ToList();
            }
        }

        #region Servers

        /// <summary>
        /// Lists the services with Type 1, 2 or 3, limited to the user's servers when
        /// FilterByServer is set. NumPrinters counts every printer on the service, active or not,
        /// and LastUse is null when the service has no last job.
        /// </summary>
        public List<PrintServerModel> GetAllPrintServers(IAdminUserData user)
        {
            var query = @"
select
    s.ServiceID,
    s.NetBIOSName AS ServerName,
    j.TimeSubmittedUTC as LastUse,
    (select count(1) from Printers where Printers.ServiceID = s.ServiceID) 	
        as NumPrinters,
    cast(s.Active as bit) as Active
from Services s
left join Jobs j on j.JobID = s.LastJobID
where
    s.[Type] in (1, 2, 3) and
    (@FilterByServer = 0 or s.ServiceID in (select ServiceID from UserRightsByService where UserID = @UserID))
order by NetBIOSName;
";
            using (var conn = GetConnection())
            {
                return conn.Query<PrintServerModel>(query, new { user.UserID, user.FilterByServer }).ToList();
            }
        }

        /// <summary>
        /// Prefix search on server name with the same rights filter as GetAllPrintServers; this
        /// query does not restrict on Type, so it can return services that the full list leaves
        /// out.
        /// </summary>
        public List<PrintServerModel> SearchPrintServers(IAdminUserData user, string searchTerm)
        {
            var query = @"
select
    s.ServiceID,
    s.NetBIOSName AS ServerName,
    j.TimeSubmittedUTC as LastUse,
    (select count(1) from Printers where Printers.ServiceID = s.ServiceID) 	
        as NumPrinters,
    cast(s.Active as bit) as Active
from Services s
left join Jobs j on j.JobID = s.LastJobID
where
    (@FilterByServer = 0 or s.ServiceID in (select ServiceID from UserRightsByService where UserID = @UserID))
    and s.NetBIOSName like @searchTerm + '%'
order by s.NetBIOSName;
";
            using (var conn = GetConnection())
            {
                return conn.Query<PrintServerModel>(
                    query,
                    new { user.UserID, user.FilterByServer, searchTerm }).ToList();
            }
        }

        #endregion Servers

        #region Printer Groups

        /// <summary>
        /// NumPrinters counts membership rows, so a group with no members is still listed with 0.
        /// No user rights are applied to groups.
        /// </summary>
        public List<PrinterGroupModel> GetAllPrinterGroups()
        {
            var query = @"
select
    g.PrinterGroupID,
    g.GroupName,
    (select count(1) from PrinterGroupMemberships pgm where pgm.PrinterGroupID = g.PrinterGroupID) 	
        as NumPrinters
from PrinterGroups g
order by GroupName;
";
            using (var conn = GetConnection())
            {
                return conn.Query<PrinterGroupModel>(query).ToList();
            }
        }

        public List<PrinterGroupModel> SearchPrinterGroups(string searchTerm)
        {
            var query = @"
select
    g.PrinterGroupID,
    g.GroupName,
    (select count(1) from PrinterGroupMemberships pgm where pgm.PrinterGroupID = g.PrinterGroupID) 	
        as NumPrinters
from PrinterGroups g
where g.GroupName like @searchTerm + '%'
order by GroupName;
";
            using (var conn = GetConnection())
            {
                return conn.Query<PrinterGroupModel>(query, new { searchTerm }).ToList();
            }
        }

        #endregion Printer Groups

        #region Top Items

        /// <summary>
        /// Ranks printers by summed cost, then pages, over jobs submitted within an inclusive date
        /// range, returning at most limit rows.
        /// </summary>
        public List<TopPrinterModel> GetTopPrinters(IAdminUserData user, DateTime startDate, DateTime endDate, int limit)
        {
            var query = @"
SELECT TOP (@limit)
    Printers.PrinterID,
    PrinterName,
    SUM(TotalPages) AS Pages,
    SUM(TotalCost) AS TotalCost
FROM Jobs
INNER JOIN Printers ON Jobs.PrinterID = Printers.PrinterID
LEFT OUTER JOIN Users ON Jobs.UserID = Users.UserID
WHERE TimeSubmittedUTC BETWEEN @StartDate AND @EndDate AND
(
    @UserLevel = 2 OR -- Admin
    (@UserLevel = 0 AND Jobs.UserID = @UserID) OR -- BasicUser
    (@UserLevel = 1 AND -- Manager

        (@FilterByDomain = 0 OR DomainID IN (SELECT DomainID FROM UserRightsByDomain WHERE UserID = @UserID)) AND
        (@FilterByOU = 0 OR  OUID IN (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID = @UserID)) AND
        (@FilterByGroup = 0 OR (exists (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID=@UserID INTERSECT SELECT GroupOUID FROM UserGroupMemberships WHERE UserID = Users.UserID))) AND
        (@FilterByServer = 0 OR Printers.ServiceID IN (SELECT ServiceID FROM UserRightsByService WHERE UserID = @UserID)) AND
        (@FilterByPrinter = 0 OR Jobs.PrinterID IN (SELECT PrinterID FROM UserRightsByPrinter WHERE UserID = @UserID))
    )
)
GROUP BY Printers.PrinterID, PrinterName
ORDER BY TotalCost DESC, Pages DESC;
";
            // Jobs are stored in UTC, so the bounds are converted first; a DateTime with Kind
            // Unspecified is treated as local time, and one with Kind Utc is unchanged.
            startDate = startDate.ToUniversalTime();
            endDate = endDate.ToUniversalTime();
            using (var conn = GetConnection())
            {
                // UserLevel is passed as an int because the query compares it to 0, 1 and 2: level
                // 2 sees all jobs, level 0 only its own, and level 1 every job that passes all the
                // FilterBy checks whose flags are set. Any other level matches no job and gives an
                // empty list. Under FilterByGroup, a job whose user has no Users row is excluded,
                // because the INTERSECT with its group memberships is empty.
                var parameters = new DynamicParameters(new
                {
                    startDate,
                    endDate,
                    limit,
                    user.UserID,
                    UserLevel = (int)user.UserLevel,
                    user.FilterByDomain,
                    user.FilterByOU,
                    user.FilterByGroup,
                    user.FilterByPrinter,
                    user.FilterByServer
                });
                return conn.Query<TopPrinterModel>(query, parameters).ToList();
            }
        }

        #endregion Top Items
    }
}
