-- GroupOUView as it stood before 900040: groups and OUs told apart by GroupOUs.Type.
CREATE OR ALTER VIEW [dbo].[GroupOUView]
AS
SELECT
    GroupOUs.GroupOUID,
    GroupOUs.GroupName,
    GroupOUs.DomainID,
    Domains.DomainName,
    GroupOUs.[Type],
    GroupOUs.Active,
    (SELECT COUNT(1) FROM UserGroupMemberships WHERE UserGroupMemberships.GroupOUID = GroupOUs.GroupOUID) AS MemberCount
FROM GroupOUs
    LEFT JOIN Domains ON Domains.DomainID = GroupOUs.DomainID;
GO
