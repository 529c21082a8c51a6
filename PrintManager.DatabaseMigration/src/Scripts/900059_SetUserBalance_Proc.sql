-- SetUserBalance after 900059: also sets the colour page quota (UserBalances.PagesColorSplit) to
-- @pagesColorSplitAmount and returns its previous and new values.
-- Called as a stored procedure (BalanceRepository.SetUserBalance) with @userID, @balanceID, @transactionType,
-- @currencyAmount, @pagesAmount, @pagesColorSplitAmount, @transactionUserID; records the change as a transaction
-- and returns one row read as UpdateBalanceResult.
CREATE OR ALTER PROCEDURE [dbo].[SetUserBalance]
    @userID int,
    @balanceID int,
    @transactionType int,
    @currencyAmount float = 0,
    @pagesAmount int = 0,
    @pagesColorSplitAmount int = 0,
    @transactionUserID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @change TABLE (Unlimited bit, PreviousBalance float, NewBalance float, PreviousPages int, NewPages int,
        PreviousPagesColorSplit int, NewPagesColorSplit int);

    IF NOT EXISTS (SELECT NULL FROM UserBalances WHERE UserID = @userID AND BalanceID = @balanceID)
        INSERT INTO UserBalances (UserID, BalanceID) VALUES (@userID, @balanceID);

    UPDATE UserBalances
    SET Currency = ROUND(ISNULL(@currencyAmount, 0), 5), Pages = ISNULL(@pagesAmount, 0),
        PagesColorSplit = ISNULL(@pagesColorSplitAmount, 0)
    OUTPUT INSERTED.Unlimited, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages,
        DELETED.PagesColorSplit, INSERTED.PagesColorSplit INTO @change
    WHERE UserID = @userID AND BalanceID = @balanceID;

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, PagesColorSplitAmount, PagesColorSplitResult,
        TransactionTimeUTC)
    SELECT @userID, @balanceID, @transactionType, @transactionUserID,
        NewBalance - PreviousBalance, NewBalance, NewPages - PreviousPages, NewPages,
        NewPagesColorSplit - PreviousPagesColorSplit, NewPagesColorSplit, GETUTCDATE()
    FROM @change;

    SELECT CAST(SCOPE_IDENTITY() AS int) AS BalanceTranactionID, Unlimited, PreviousBalance, NewBalance,
        PreviousPages, NewPages, PreviousPagesColorSplit, NewPagesColorSplit
    FROM @change;
END
GO
