-- InsertNewUser after 900072 (user import): a given directory GUID is matched first, since it stays the same when
-- the account is renamed; a user found by name that has no GUID yet takes the given one.
-- Callers read the ID as the return value (migration 3, UserRepository.ImportUser) or from the result set
-- (ImportRepository.GetUserID); ImportUser also reads IsNew (OUTPUT and result set).
CREATE OR ALTER PROCEDURE [dbo].[InsertNewUser]
    @UserName nvarchar(255),
    @DomainID int,
    @GUID nvarchar(64) = NULL,
    @IsNew bit = NULL OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @UserID int;
    SET @IsNew = 0;

    IF @GUID IS NOT NULL
        SELECT TOP 1 @UserID = UserID FROM Users WHERE [GUID] = @GUID ORDER BY UserID;

    IF @UserID IS NULL
    BEGIN
        SELECT TOP 1 @UserID = UserID FROM Users
        WHERE UserName = @UserName AND ISNULL(DomainID, 0) = ISNULL(@DomainID, 0)
        ORDER BY UserID;

        IF @UserID IS NOT NULL AND @GUID IS NOT NULL
            UPDATE Users SET [GUID] = @GUID WHERE UserID = @UserID AND [GUID] IS NULL;
    END

    IF @UserID IS NULL
    BEGIN
        INSERT INTO Users (UserName, DomainID, [GUID], Active) VALUES (@UserName, @DomainID, @GUID, 1);
        SET @UserID = SCOPE_IDENTITY();
        SET @IsNew = 1;

        INSERT INTO UserBalances (UserID, BalanceID)
        SELECT @UserID, BalanceID FROM Balances;
    END

    SELECT @UserID AS UserID, @IsNew AS IsNew;
    RETURN @UserID;
END
GO
