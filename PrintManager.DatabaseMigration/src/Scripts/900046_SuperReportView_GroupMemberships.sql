-- SuperReportView_GroupMemberships: each user's group and OU memberships with names, for report filters.
CREATE OR ALTER VIEW [dbo].[SuperReportView_GroupMemberships]
AS
SELECT
    UserGroupMemberships.UserID,
    Users.UserName,
    Users.DomainID,
    UserGroupMemberships.GroupOUID,
    GroupOUs.GroupName,
    GroupOUs.IsOU,
    UserGroupMemberships.IsPrimary,
    UserGroupMemberships.ADPrimary
FROM UserGroupMemberships
    INNER JOIN Users ON Users.UserID = UserGroupMemberships.UserID
    INNER JOIN GroupOUs ON GroupOUs.GroupOUID = UserGroupMemberships.GroupOUID;
GO
