-- GroupMembership_PrimaryOnly as it stood before 900041: each user's primary group from Users.PrimaryGroupID.
CREATE OR ALTER VIEW [dbo].[GroupMembership_PrimaryOnly]
AS
SELECT
    Users.UserID,
    Users.PrimaryGroupID AS GroupOUID
FROM Users
WHERE Users.PrimaryGroupID IS NOT NULL;
GO
