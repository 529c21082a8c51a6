-- SetUserBalance as it stood before 900059 (the form of 0001_DatabaseCreate.sql).
CREATE OR ALTER PROCEDURE [dbo].[SetUserBalance]
    @userID int,
    @balanceID int,
    @transactionType int,
    @currencyAmount float = 0,
    @pagesAmount int = 0,
    @transactionUserID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @change TABLE (Unlimited bit, PreviousBalance float, NewBalance float, PreviousPages int, NewPages int);

    IF NOT EXISTS (SELECT NULL FROM UserBalances WHERE UserID = @userID AND BalanceID = @balanceID)
        INSERT INTO UserBalances (UserID, BalanceID) VALUES (@userID, @balanceID);

    UPDATE UserBalances
    SET Currency = ROUND(ISNULL(@currencyAmount, 0), 5), Pages = ISNULL(@pagesAmount, 0)
    OUTPUT INSERTED.Unlimited, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages INTO @change
    WHERE UserID = @userID AND BalanceID = @balanceID;

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, TransactionTimeUTC)
    SELECT @userID, @balanceID, @transactionType, @transactionUserID,
        NewBalance - PreviousBalance, NewBalance, NewPages - PreviousPages, NewPages, GETUTCDATE()
    FROM @change;

    SELECT CAST(SCOPE_IDENTITY() AS int) AS BalanceTranactionID, Unlimited, PreviousBalance, NewBalance, PreviousPages, NewPages
    FROM @change;
END
GO
