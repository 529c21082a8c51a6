-- SetUserBalanceByGroupOU after 900059: also sets the colour page quota to @PagesColorSplitAmount.
-- Sets the balance of every member of the group/OU to the amounts, one transaction per user.
CREATE OR ALTER PROCEDURE [dbo].[SetUserBalanceByGroupOU]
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
    DECLARE @change TABLE (UserID int, PreviousBalance float, NewBalance float, PreviousPages int, NewPages int,
        PreviousPagesColorSplit int, NewPagesColorSplit int);

    UPDATE UserBalances
    SET Currency = ROUND(ISNULL(@CurrencyAmount, 0), 5), Pages = ISNULL(@PagesAmount, 0),
        PagesColorSplit = ISNULL(@PagesColorSplitAmount, 0)
    OUTPUT INSERTED.UserID, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages,
        DELETED.PagesColorSplit, INSERTED.PagesColorSplit INTO @change
    WHERE BalanceID = @BalanceID
      AND UserID IN (SELECT UserID FROM UserGroupMemberships WHERE GroupOUID = @GroupOUID);

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, PagesColorSplitAmount, PagesColorSplitResult,
        TransactionTimeUTC)
    SELECT UserID, @BalanceID, @TransactionType, @TransactionUserID,
        NewBalance - PreviousBalance, NewBalance, NewPages - PreviousPages, NewPages,
        NewPagesColorSplit - PreviousPagesColorSplit, NewPagesColorSplit, GETUTCDATE()
    FROM @change;
END
GO
