-- InsertNewUser as it stood before 900072 (the form of 0001_DatabaseCreate.sql).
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

    SELECT TOP 1 @UserID = UserID FROM Users
    WHERE UserName = @UserName AND ISNULL(DomainID, 0) = ISNULL(@DomainID, 0)
    ORDER BY UserID;

    IF @UserID IS NULL AND @GUID IS NOT NULL
        SELECT TOP 1 @UserID = UserID FROM Users WHERE [GUID] = @GUID ORDER BY UserID;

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
