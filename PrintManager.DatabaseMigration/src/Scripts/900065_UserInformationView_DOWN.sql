-- UserInformationView as it stood before 900065 (the form of 900064_UserInformationView_UP.sql).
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
    Users.InitializationRequired,
    Users.MonoPageCount,
    Users.ColorPageCount,
    PrimaryMembership.GroupOUID AS PrimaryGroupID,
    PrimaryGroup.GroupName AS PrimaryGroupName,
    PrimaryGroup.IsOU AS PrimaryGroupIsOU,
    UserRule.RefreshEnabled,
    UserRule.UseLocalWhenDCUnreachable,
    UserRule.HandleDisabledAccountsAsOrphans
FROM Users
    LEFT JOIN Domains ON Domains.DomainID = Users.DomainID
    LEFT JOIN Departments ON Departments.DepartmentID = Users.DepartmentID
    OUTER APPLY (SELECT TOP 1 UserGroupMemberships.GroupOUID FROM UserGroupMemberships
                 WHERE UserGroupMemberships.UserID = Users.UserID AND UserGroupMemberships.IsPrimary = 1
                 ORDER BY UserGroupMemberships.GroupOUID) AS PrimaryMembership
    LEFT JOIN GroupOUs AS PrimaryGroup ON PrimaryGroup.GroupOUID = PrimaryMembership.GroupOUID
    OUTER APPLY (SELECT TOP 1 MembershipRules.RefreshEnabled, MembershipRules.UseLocalWhenDCUnreachable,
                        MembershipRules.HandleDisabledAccountsAsOrphans
                 FROM MembershipRules
                 WHERE MembershipRules.DomainID = Users.DomainID OR MembershipRules.DomainID IS NULL
                 ORDER BY CASE WHEN MembershipRules.DomainID IS NULL THEN 1 ELSE 0 END) AS UserRule;
GO
