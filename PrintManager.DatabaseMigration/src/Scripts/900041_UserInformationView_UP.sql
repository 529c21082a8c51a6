-- UserInformationView after 900041: the primary group is the user's membership with IsPrimary = 1.
-- Also run by 900043 Down.
CREATE OR ALTER VIEW [dbo].[UserInformationView]
AS
SELECT
    Users.UserID,
    Users.UserName,
    Users.FullName,
    Users.Email,
    Users.DomainID,
    Domains.DomainName,
    Domains.[Type] AS DomainType,
    Users.Active,
    Users.AdminLevel,
    Users.DepartmentID,
    Departments.DepartmentName,
    Users.OUID,
    Users.QuotaSourceID,
    PrimaryMembership.GroupOUID AS PrimaryGroupID,
    PrimaryGroup.GroupName AS PrimaryGroupName,
    PrimaryGroup.IsOU AS PrimaryGroupIsOU
FROM Users
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Users.DepartmentID
    OUTER APPLY (SELECT TOP 1 UserGroupMemberships.GroupOUID FROM UserGroupMemberships
                 WHERE UserGroupMemberships.UserID = Users.UserID AND UserGroupMemberships.IsPrimary = 1
                 ORDER BY UserGroupMemberships.GroupOUID) AS PrimaryMembership
    LEFT JOIN GroupOUs AS PrimaryGroup ON PrimaryGroup.GroupOUID = PrimaryMembership.GroupOUID;
GO
