-- InsertNewBalance as it stood before 900059 (the form of 0001_DatabaseCreate.sql).
CREATE OR ALTER PROCEDURE [dbo].[InsertNewBalance]
    @Name nvarchar(255),
    @UsePages bit,
    @IsPaid bit,
    @BalanceOutActionID int = NULL,
    @BalanceLowActionID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @BalanceID int;

    INSERT INTO Balances (Name, UsePages, IsPaid, BalanceOutActionID, BalanceLowActionID)
    VALUES (@Name, ISNULL(@UsePages, 0), ISNULL(@IsPaid, 0), @BalanceOutActionID, @BalanceLowActionID);
    SET @BalanceID = SCOPE_IDENTITY();

    INSERT INTO UserBalances (UserID, BalanceID)
    SELECT UserID, @BalanceID FROM Users;

    INSERT INTO GroupOUBalances (GroupOUID, BalanceID)
    SELECT GroupOUID, @BalanceID FROM GroupOUs;

    RETURN @BalanceID;
END
GO
