/*
 * Reads users, groups, OUs, departments and domains with Dapper queries, each on its own
 * connection from GetConnection. It also writes imported users and departments. Most user, group
 * and OU reads take an IAdminUserData whose non-zero filter flags limit rows to what that admin's
 * UserID is granted in the UserRightsBy tables. Searches prefix-match a bound searchTerm.
 * GetDepartment can resolve a department name to the non-zero ID that ImportUser requires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using System.Data.SqlClient;
using PrintManager.Common;
using PrintManager.Repositories;
using PrintManager.Api.Models;

namespace PrintManager.Api.Repositories {
    public class UserRepository : PMPBaseRepository {
        /// <summary>
        /// A filter flag of 0 disables its clause. The domain filter keeps users in granted
        /// domains, and the OU filter keeps users whose OUID is granted. The group filter keeps
        /// users who share at least one granted group, found by the INTERSECT. A null domainID
        /// lists every domain.
        /// </summary>
        public List<UserModel> GetAllUsers(IAdminUserData user, int? domainID = null) {
            using(SqlConnection DB = GetConnection()) {
                return DB.Query<UserModel>(@"
SELECT
    u.UserID,
    d.DomainID,
    u.UserName,
    u.FullName,
    d.DomainName,
    j.TimeSubmittedUTC as LastJobDate,
    cast(u.Active as bit) as Active,
    u.Active as ActiveInt,
    d.Active as DomainActiveInt
FROM Users u
JOIN Domains d on d.DomainID = u.DomainID
LEFT JOIN Jobs j on j.JobID = u.LastJobID
WHERE
    (@FilterByDomain = 0 OR u.DomainID IN (SELECT DomainID FROM UserRightsByDomain WHERE UserID = @UserID)) AND
    (@domainID is null or u.DomainID = @domainID) AND
    (@FilterByOU = 0 OR OUID IN (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID = @UserID)) AND
    (@FilterByGroup = 0 OR (exists (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID=@UserID INTERSECT SELECT GroupOUID FROM UserGroupMemberships WHERE UserID=u.UserID)) )
ORDER BY UserName, FullName
", new { user.UserID, user.FilterByDomain, user.FilterByOU, user.FilterByGroup, domainID }).ToList();
            }
        }

        /// <summary>
        /// UserName must start with searchTerm. FullName matches only where a word after a space
        /// starts with it: 'smi' finds FullName 'John Smith' but not 'Smith John'. activeOnly also
        /// requires an active domain when the user has one.
        /// </summary>
        public List<UserModel> UserSearch(IAdminUserData user, string searchTerm, bool activeOnly, int? DomainID = null) {
            using(SqlConnection DB = GetConnection()) {
                return DB.Query<UserModel>(@"
SELECT
    u.UserID,
    d.DomainID,
    u.UserName,
    u.FullName,
    d.DomainName,
    j.TimeSubmittedUTC as LastJobDate,
    cast(u.Active as bit) as Active,
    u.Active as ActiveInt
FROM Users u
JOIN Domains d on d.DomainID = u.DomainID
LEFT JOIN Jobs j on j.JobID = u.LastJobID
WHERE
	( 
		(UserName LIKE @searchTerm + '%'
		OR FullName LIKE '% ' + @searchTerm + '%')
		and
		(@activeOnly = 0 or (u.Active = 1 and (u.DomainID is null or d.Active = 1))) 	--Active only
		AND 
		(@domainID is null or u.DomainID = @domainID)
	)
	AND
	(@FilterByDomain = 0 OR u.DomainID IN (SELECT DomainID FROM UserRightsByDomain WHERE UserID = @UserID)) AND
    (@FilterByOU = 0 OR OUID IN (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID = @UserID)) AND
    (@FilterByGroup = 0 OR (exists (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID=@UserID INTERSECT SELECT GroupOUID FROM UserGroupMemberships WHERE UserID=u.UserID))) 
ORDER BY
	UserName, FullName;
", new { searchTerm, DomainID, activeOnly, user.UserID, user.FilterByDomain, user.FilterByOU, user.FilterByGroup }).ToList();
            }
        }


        /// <summary>
        /// Groups and OUs share GroupOUs, and IsOU = 0 selects groups. FilterByGroup limits rows to
        /// GroupOUIDs granted to the admin.
        /// </summary>
        public List<UserGroupModel> GetAllUserGroups(IAdminUserData user) {
            string sql = @"
select
    g.GroupOUID as GroupID,
    g.GroupName,
    d.DomainName,
    j.[TimeSubmittedUTC] as LastJobDate,
    cast(g.Active as bit) as Active
from GroupOUs g
join [Domains] d ON d.DomainID = g.DomainID
left join Jobs j on j.JobID = g.LastJobID
where 
    g.IsOU=0 and
    (@FilterByGroup = 0 OR g.GroupOUID in (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID=@UserID))
order by GroupName, DomainName;
";

            using (SqlConnection DB = GetConnection()) {
                return DB.Query<UserGroupModel>(sql, new { user.UserID, user.FilterByGroup }).ToList();
            }
        }

        /// <summary>
        /// Prefix match on GroupName, with the same group filter as GetAllUserGroups.
        /// </summary>
        public List<UserGroupModel> SearchUserGroups(IAdminUserData user, string searchTerm) {
            string sql = @"
select
    g.GroupOUID as GroupID,
    g.GroupName,
    d.DomainName,
    j.[TimeSubmittedUTC] as LastJobDate,
    cast(g.Active as bit) as Active
from GroupOUs g
inner join [Domains] d ON d.DomainID = g.DomainID
left join Jobs j on j.JobID = g.LastJobID
where ( g.GroupName like @searchTerm + '%')
    and g.IsOU=0
    and (@FilterByGroup = 0 OR g.GroupOUID in (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID=@UserID))
order by GroupName, DomainName;
";

            using (SqlConnection DB = GetConnection()) {
                return DB.Query<UserGroupModel>(sql, new { searchTerm, user.UserID, user.FilterByGroup }).ToList();
            }
        }

        public List<DepartmentModel> GetAllDepartments() {
            string sql = @"
select
    DepartmentID,
    DepartmentName
from Departments
order by DepartmentName;
";

            using (SqlConnection DB = GetConnection()) {
                return DB.Query<DepartmentModel>(sql).ToList();
            }
        }

        /// <summary>
        /// Prefix search. Departments are not filtered by admin rights.
        /// </summary>
        public List<DepartmentModel> SearchDepartments(string searchTerm) {
            string sql = @"
select
    DepartmentID,
    DepartmentName
from Departments
where DepartmentName like @searchTerm + '%'
order by DepartmentName;
";

            using (SqlConnection DB = GetConnection()) {
                return DB.Query<DepartmentModel>(sql, new { searchTerm }).ToList();
            }
        }

        /// <summary>
        /// Same query as GetAllUserGroups with IsOU = 1. OUs are restricted by the FilterByGroup
        /// flag and the same UserRightsByGroupOU grants.
        /// </summary>
        public List<UserOUModel> GetAllUserOUs(IAdminUserData user) {
            string sql = @"
select
    g.GroupOUID as OUID,
    g.GroupName as OUName,
    d.DomainName,
    j.[TimeSubmittedUTC] as LastJobDate,
    cast(g.Active as bit) as Active
from GroupOUs g
join [Domains] d ON d.DomainID = g.DomainID
left join Jobs j on j.JobID = g.LastJobID
where 
    g.IsOU=1 and
    (@FilterByGroup = 0 OR g.GroupOUID in (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID=@UserID))
order by OUName, DomainName;
";

            using (SqlConnection DB = GetConnection()) {
                return DB.Query<UserOUModel>(sql, new { user.UserID, user.FilterByGroup }).ToList();
            }
        }

        /// <summary>
        /// Prefix match on the OU name with the same filter as GetAllUserOUs.
        /// </summary>
        public List<UserOUModel> SearchUserOUs(IAdminUserData user, string searchTerm) {
            string sql = @"
select
    g.GroupOUID as OUID,
    g.GroupName as OUName,
    d.DomainName,
    j.[TimeSubmittedUTC] as LastJobDate,
    cast(g.Active as bit) as Active
from GroupOUs g
inner join [Domains] d ON d.DomainID = g.DomainID
left join Jobs j on j.JobID = g.LastJobID
where ( g.GroupName like @searchTerm + '%')
    and g.IsOU=1
    and (@FilterByGroup = 0 OR g.GroupOUID in (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID=@UserID))
order by OUName, DomainName;
";

            using (SqlConnection DB = GetConnection()) {
                return DB.Query<UserOUModel>(sql, new { searchTerm, user.UserID, user.FilterByGroup }).ToList();
            }
        }

        /// <summary>
        /// Only numbers 1 to 5 are accepted, and any other number throws. Each maps through nameof
        /// to a fixed column, so only those names are formatted into the SQL, while searchTerm
        /// stays a bound parameter.
        /// </summary>
        public List<string> SearchCustomField(int number, string searchTerm) {
            string column;
            switch (number) {
                case 1: column = nameof(UserModelDB.ADUserField01); break;
                case 2: column = nameof(UserModelDB.ADUserField02); break;
                case 3: column = nameof(UserModelDB.ADUserField03); break;
                case 4: column = nameof(UserModelDB.ADUserField04); break;
                case 5: column = nameof(UserModelDB.ADUserField05); break;
                default: throw new ArgumentOutOfRangeException("Invalid CustomField number");
            }

            string sql = @"
select distinct
    [{0}] as CustomField
from Users
where
    [{0}] is not null
    and [{0}] like @searchTerm + '%'
order by CustomField;
";
            sql = string.Format(sql, column);

            using (SqlConnection DB = GetConnection()) {
                return DB.Query<string>(sql, new { searchTerm }).ToList();
            }
        }

        /// <summary>
        /// Sorted by name in descending order, and unlike SearchDomains it returns Type.
        /// </summary>
        public List<UserDomainModel> GetAllDomains() {
            string sql = @"
select
    d.DomainID,
    d.DomainName,
    cast(d.Active as bit) as Active,
    d.Type
from Domains d
order by DomainName DESC;
";
            using (SqlConnection DB = GetConnection()) {
                return DB.Query<UserDomainModel>(sql).ToList();
            }
        }


        /// <summary>
        /// Ascending order and no Type column, unlike GetAllDomains.
        /// </summary>
        public List<UserDomainModel> SearchDomains(string searchTerm) {
            string sql = @"
select
    d.DomainID,
    d.DomainName,
    cast(d.Active as bit) as Active
from Domains d
where d.DomainName like @searchTerm + '%'
order by DomainName;
";

            using (SqlConnection DB = GetConnection()) {
                return DB.Query<UserDomainModel>(sql, new { searchTerm }).ToList();
            }
        }

        /// <summary>
        /// Sums pages and cost per user for jobs submitted in the range and keeps the top limit
        /// rows by cost, then by pages. UserLevel 2 skips every rights filter. Otherwise the
        /// domain, OU, group, server and printer filters all apply together.
        /// </summary>
        public List<TopUserModel> GetTopUsers(IAdminUserData user, DateTime startDate, DateTime endDate, int limit) {
            string sql = @"
SELECT TOP (@limit)
    Users.UserID,
    UserName,
    SUM(TotalPages) AS Pages,
    SUM(TotalCost) AS TotalCost
FROM Jobs
INNER JOIN Users ON Jobs.UserID = Users.UserID
LEFT OUTER JOIN Printers ON Jobs.PrinterID = Printers.PrinterID
WHERE TimeSubmittedUTC BETWEEN @StartDate AND @EndDate AND (
    @UserLevel = 2 OR -- Admin
    (
        (@FilterByDomain = 0 OR DomainID IN (SELECT DomainID FROM UserRightsByDomain WHERE UserID = @UserID)) AND
        (@FilterByOU = 0 OR OUID IN (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID = @UserID)) AND
        (@FilterByGroup = 0 OR (exists (SELECT GroupOUID FROM UserRightsByGroupOU WHERE UserID=@UserID INTERSECT SELECT GroupOUID FROM UserGroupMemberships WHERE UserID=Users.UserID))) AND
        (@FilterByServer = 0 OR Printers.ServiceID IN (SELECT ServiceID FROM UserRightsByService WHERE UserID = @UserID)) AND
        (@FilterByPrinter = 0 OR Jobs.PrinterID IN (SELECT PrinterID FROM UserRightsByPrinter WHERE UserID = @UserID))
    )
)
GROUP BY Users.UserID, UserName
ORDER BY TotalCost DESC, Pages DESC;
";
            // Both bounds are converted to match TimeSubmittedUTC, and DateTime values of
            // Unspecified kind are treated as local time here. BETWEEN includes both ends.
            startDate = startDate.ToUniversalTime();
            endDate = endDate.ToUniversalTime();

            using (SqlConnection DB = GetConnection()) {
                DynamicParameters parameter = new DynamicParameters(
                    new {
                        startDate,
                        endDate,
                        limit,
                        user.UserID,
                        user.UserLevel,
                        user.FilterByDomain,
                        user.FilterByOU,
                        user.FilterByGroup,
                        user.FilterByServer,
                        user.FilterByPrinter
                    });

                return DB.Query<TopUserModel>(sql, parameter).ToList();
            }
        }

        /// <summary>
        /// Active rows of both groups and OUs, since IsOU is not filtered, ordered by Priority.
        /// </summary>
        public List<DatabaseGroupOU> GetLocalUserGroups() {
            string sql = @"
select g.GroupOUID, g.GroupName, d.DomainName, g.Active
from GroupOUs g
join [Domains] d on d.DomainID = g.DomainID
where g.Active <> 0
order by [Priority] asc
";
            using(SqlConnection DB = GetConnection()) {
                return DB.Query<DatabaseGroupOU>(sql).ToList();
            }
        }

        /// <summary>
        /// Find-or-create: returns the first matching department's ID, or inserts the name and
        /// returns its new identity. If no row comes back, FirstOrDefault leaves the ID at 0.
        /// </summary>
        public DepartmentModel GetDepartment(string departmentName) {
            string sql = @"
DECLARE @ID int SET @ID = ISNULL((Select Top 1 [DepartmentID] FROM Departments WHERE [DepartmentName] = @departmentName),0) 

if( @ID = 0 ) BEGIN 

	INSERT INTO [dbo].[Departments] ([DepartmentName]) VALUES (@departmentName) 
	SET @ID = SCOPE_IDENTITY() END 

Select @ID 
";
            using(SqlConnection DB = GetConnection()) {
                int id = DB.Query<int>(sql, new { departmentName }).FirstOrDefault();
                return new DepartmentModel() {
                    DepartmentID = id,
                    DepartmentName = departmentName
                };
            }
        }

        /// <summary>
        /// Row shape ImportUser reads back from its SQL batch.
        /// </summary>
        private class UserImportDatabaseResult {
            public int UserID { get; set; }
            public bool IsNew { get; set; }
        }
        /// <summary>
        /// Imports a User to the database, optionally overriding a user that is found.
        /// </summary>
        /// <param name="OverrideUser">Override user or leave already set properties</param>
        /// <param name="user">New User Definition</param>
        public UserImportResult ImportUser(bool OverrideUser, UserImport user) {
            // Rejects a missing UserName and a zero DomainID, DepartmentID or GroupID before
            // touching the database.
            if(string.IsNullOrEmpty(user.UserName)) { throw new ArgumentNullException(nameof(user.UserName)); }
            if(user.DomainID == 0) { throw new ArgumentOutOfRangeException(nameof(user.DomainID)); }
            if(user.DepartmentID == 0) { throw new ArgumentOutOfRangeException(nameof(user.DepartmentID)); }
            if(user.GroupID == 0) { throw new ArgumentOutOfRangeException(nameof(user.GroupID)); }

            // InsertNewUser gives the user ID and whether the row is new, and existing users
            // change only when OverrideUser is set. In that branch, isnull keeps current values
            // for null inputs, and UseCustomPassword becomes 1 only when a password is given.
            // QuotaSourceID is set to GroupID. When GroupID is not null, every membership is
            // deleted, GroupID becomes the sole primary one and the balance is initialised for it.
            string sql = @"
declare @outIsNew bit
declare @outUserID int
declare @CustomPassword bit
exec @outUserID = [dbo].[InsertNewUser] @UserName, @DomainID, null, @outIsNew output



if(@OverrideUser = 1 or @outIsNew = 1) begin

    if(@Password is not null) begin
        set @CustomPassword = 1
    end

	update Users set
	FullName=isnull(@FullName,FullName),
	Email = isnull(@Email, Email),
	DepartmentID = isnull(@DepartmentID, DepartmentID),
	[Password] = isnull(@Password,Password),
    [UseCustomPassword] = isnull(@CustomPassword,[UseCustomPassword]),
    QuotaSourceID = @GroupID
	where UserID = @outUserID 

	if(@GroupID is not null) begin

	delete from UserGroupMemberships
	where UserID = @outUserID

	insert into UserGroupMemberships
	(UserID, GroupOUID, ADPrimary, IsPrimary)
	Values
	(@outUserID, @GroupID, 0, 1)

	exec InitalizeUserBalanceByGroupOU @outUserID, @GroupID, 0 --0 = Balance Creation in Update Source Enumeration

	end

end
";

            using (SqlConnection DB = GetConnection()) {
                // Password is bound to the value of user.GetEncryptedPassword(), so a null return
                // keeps the stored password through isnull.
                var result = DB.Query<UserImportDatabaseResult>(sql, new {
                    OverrideUser,
                    user.UserName,
                    user.DomainID,
                    user.FullName,
                    user.Email,
                    user.DepartmentID,
                    Password = user.GetEncryptedPassword(),
                    user.GroupID
                }).FirstOrDefault();

                // When the batch returns a row, Duplicate is set if the user already existed.
                // Otherwise only ImportedUser is filled in.
                if(result != null) {
                    return new UserImportResult() {
                        ImportedUser = user,
                        UserID = result.UserID,
                        Duplicate = !result.IsNew
                    };
                } else {
                    return new UserImportResult() {
                        ImportedUser = user,
                    };
                }
            }
        }

        /// <summary>
        /// True when no active domain has a non-zero Type, including when there are no domains at
        /// all.
        /// </summary>
        public bool IsWorkgroup() {
            string sql = @"
select count(DomainID) from [Domains]
where Active > 0 and [Type] <> 0
";
            using(SqlConnection DB = GetConnection()) {
                int count = DB.Query<int>(sql).FirstOrDefault();
                return count == 0; 
            }
        }
    }
}
