-- GroupOUView after 900064: adds the group's page counters (GroupOUs.MonoPageCount, ColorPageCount).
CREATE OR ALTER VIEW [dbo].[GroupOUView]
AS
SELECT
    GroupOUs.GroupOUID,
    GroupOUs.GroupName,
    GroupOUs.DomainID,
    Domains.DomainName,
    GroupOUs.IsOU,
    GroupOUs.Active,
    GroupOUs.MonoPageCount,
    GroupOUs.ColorPageCount,
    (SELECT COUNT(1) FROM UserGroupMemberships WHERE UserGroupMemberships.GroupOUID = GroupOUs.GroupOUID) AS MemberCount
FROM GroupOUs
    LEFT JOIN Domains ON Domains.DomainID = GroupOUs.DomainID;
GO
