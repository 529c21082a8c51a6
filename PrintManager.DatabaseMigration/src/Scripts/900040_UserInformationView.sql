-- UserInformationView after 900040: the primary group's GroupOUs.IsOU replaces its Type.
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
    Users.PrimaryGroupID,
    PrimaryGroup.GroupName AS PrimaryGroupName,
    PrimaryGroup.IsOU AS PrimaryGroupIsOU
FROM Users
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Users.DepartmentID
    LEFT JOIN GroupOUs AS PrimaryGroup ON PrimaryGroup.GroupOUID = Users.PrimaryGroupID;
GO
