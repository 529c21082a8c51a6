-- GroupOUView after 900040: GroupOUs.Type is replaced by the IsOU flag.
CREATE OR ALTER VIEW [dbo].[GroupOUView]
AS
SELECT
    GroupOUs.GroupOUID,
    GroupOUs.GroupName,
    GroupOUs.DomainID,
    Domains.DomainName,
    GroupOUs.IsOU,
    GroupOUs.Active,
    (SELECT COUNT(1) FROM UserGroupMemberships WHERE UserGroupMemberships.GroupOUID = GroupOUs.GroupOUID) AS MemberCount
FROM GroupOUs
    LEFT JOIN Domains ON Domains.DomainID = GroupOUs.DomainID;
GO
