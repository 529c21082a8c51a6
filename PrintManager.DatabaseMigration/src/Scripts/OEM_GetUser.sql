-- OEM_GetUser (900060, OEM edition): the UserID of user @UserName in domain @DomainID, as the return value. A user
-- first seen through a device job is created with a row per balance and flagged InitializationRequired, so the
-- service fills in its directory data (groups, balances) later.
CREATE OR ALTER PROCEDURE [dbo].[OEM_GetUser]
    @UserName nvarchar(255),
    @DomainID int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @UserID int;

    SELECT TOP 1 @UserID = UserID FROM Users
    WHERE UserName = @UserName AND ISNULL(DomainID, 0) = ISNULL(@DomainID, 0)
    ORDER BY UserID;

    IF @UserID IS NULL
    BEGIN
        INSERT INTO Users (UserName, DomainID, Active, InitializationRequired) VALUES (@UserName, @DomainID, 1, 1);
        SET @UserID = SCOPE_IDENTITY();

        INSERT INTO UserBalances (UserID, BalanceID)
        SELECT @UserID, BalanceID FROM Balances;
    END

    RETURN @UserID;
END
GO
