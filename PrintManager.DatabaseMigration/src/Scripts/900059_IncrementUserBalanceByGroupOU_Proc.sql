-- IncrementUserBalanceByGroupOU after 900059: also adds @PagesColorSplitAmount to the colour page quota.
-- Adds the amounts to the balance of every member of the group/OU, one transaction per user.
CREATE OR ALTER PROCEDURE [dbo].[IncrementUserBalanceByGroupOU]
    @GroupOUID int,
    @BalanceID int,
    @TransactionType int,
    @CurrencyAmount float = 0,
    @PagesAmount int = 0,
    @TransactionUserID int = NULL,
    @PagesColorSplitAmount int = 0
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @change TABLE (UserID int, NewBalance float, NewPages int, NewPagesColorSplit int);

    UPDATE UserBalances
    SET Currency = ROUND(Currency + ISNULL(@CurrencyAmount, 0), 5), Pages = Pages + ISNULL(@PagesAmount, 0),
        PagesColorSplit = PagesColorSplit + ISNULL(@PagesColorSplitAmount, 0)
    OUTPUT INSERTED.UserID, INSERTED.Currency, INSERTED.Pages, INSERTED.PagesColorSplit INTO @change
    WHERE BalanceID = @BalanceID
      AND UserID IN (SELECT UserID FROM UserGroupMemberships WHERE GroupOUID = @GroupOUID);

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, PagesColorSplitAmount, PagesColorSplitResult,
        TransactionTimeUTC)
    SELECT UserID, @BalanceID, @TransactionType, @TransactionUserID,
        ISNULL(@CurrencyAmount, 0), NewBalance, ISNULL(@PagesAmount, 0), NewPages,
        ISNULL(@PagesColorSplitAmount, 0), NewPagesColorSplit, GETUTCDATE()
    FROM @change;
END
GO
