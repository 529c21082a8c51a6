-- GroupMembership_PrimaryOnly after 900041: each user's membership flagged IsPrimary.
CREATE OR ALTER VIEW [dbo].[GroupMembership_PrimaryOnly]
AS
SELECT
    UserGroupMemberships.UserID,
    UserGroupMemberships.GroupOUID
FROM UserGroupMemberships
WHERE UserGroupMemberships.IsPrimary = 1;
GO
