-- InsertNewBalance after 900059: also takes @UseSeparateColorQuota (colour pages counted against their own page
-- quota, PagesColorSplit). Creates a balance with a row for every user and group; returns the new BalanceID
-- (migration 6 reads the return value).
CREATE OR ALTER PROCEDURE [dbo].[InsertNewBalance]
    @Name nvarchar(255),
    @UsePages bit,
    @IsPaid bit,
    @BalanceOutActionID int = NULL,
    @BalanceLowActionID int = NULL,
    @UseSeparateColorQuota bit = 0
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @BalanceID int;

    INSERT INTO Balances (Name, UsePages, IsPaid, BalanceOutActionID, BalanceLowActionID, UseSeparateColorQuota)
    VALUES (@Name, ISNULL(@UsePages, 0), ISNULL(@IsPaid, 0), @BalanceOutActionID, @BalanceLowActionID,
        ISNULL(@UseSeparateColorQuota, 0));
    SET @BalanceID = SCOPE_IDENTITY();

    INSERT INTO UserBalances (UserID, BalanceID)
    SELECT UserID, @BalanceID FROM Users;

    INSERT INTO GroupOUBalances (GroupOUID, BalanceID)
    SELECT GroupOUID, @BalanceID FROM GroupOUs;

    RETURN @BalanceID;
END
GO
