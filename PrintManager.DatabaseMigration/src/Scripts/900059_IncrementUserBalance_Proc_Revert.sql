-- IncrementUserBalance as it stood before 900059 (the form of 0001_DatabaseCreate.sql).
CREATE OR ALTER PROCEDURE [dbo].[IncrementUserBalance]
    @userID int,
    @balanceID int,
    @transactionType int,
    @currencyAmount float = 0,
    @pagesAmount int = 0,
    @transactionUserID int = NULL,
    @jobID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @change TABLE (Unlimited bit, PreviousBalance float, NewBalance float, PreviousPages int, NewPages int);

    IF NOT EXISTS (SELECT NULL FROM UserBalances WHERE UserID = @userID AND BalanceID = @balanceID)
        INSERT INTO UserBalances (UserID, BalanceID) VALUES (@userID, @balanceID);

    UPDATE UserBalances
    SET Currency = ROUND(Currency + ISNULL(@currencyAmount, 0), 5), Pages = Pages + ISNULL(@pagesAmount, 0)
    OUTPUT INSERTED.Unlimited, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages INTO @change
    WHERE UserID = @userID AND BalanceID = @balanceID;

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], JobID, TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, TransactionTimeUTC)
    SELECT @userID, @balanceID, @transactionType, @jobID, @transactionUserID,
        ISNULL(@currencyAmount, 0), NewBalance, ISNULL(@pagesAmount, 0), NewPages, GETUTCDATE()
    FROM @change;

    SELECT CAST(SCOPE_IDENTITY() AS int) AS BalanceTranactionID, Unlimited, PreviousBalance, NewBalance, PreviousPages, NewPages
    FROM @change;
END
GO
