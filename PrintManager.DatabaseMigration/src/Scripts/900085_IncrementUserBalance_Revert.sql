-- IncrementUserBalance as it stood before 900084 (the form of 900059_IncrementUserBalance_Proc.sql).
CREATE OR ALTER PROCEDURE [dbo].[IncrementUserBalance]
    @userID int,
    @balanceID int,
    @transactionType int,
    @currencyAmount float = 0,
    @pagesAmount int = 0,
    @pagesColorSplitAmount int = 0,
    @transactionUserID int = NULL,
    @jobID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @transactionID int;
    DECLARE @change TABLE (Unlimited bit, PreviousBalance float, NewBalance float, PreviousPages int, NewPages int,
        PreviousPagesColorSplit int, NewPagesColorSplit int);

    IF NOT EXISTS (SELECT NULL FROM UserBalances WHERE UserID = @userID AND BalanceID = @balanceID)
        INSERT INTO UserBalances (UserID, BalanceID) VALUES (@userID, @balanceID);

    UPDATE UserBalances
    SET Currency = ROUND(Currency + ISNULL(@currencyAmount, 0), 5), Pages = Pages + ISNULL(@pagesAmount, 0),
        PagesColorSplit = PagesColorSplit + ISNULL(@pagesColorSplitAmount, 0)
    OUTPUT INSERTED.Unlimited, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages,
        DELETED.PagesColorSplit, INSERTED.PagesColorSplit INTO @change
    WHERE UserID = @userID AND BalanceID = @balanceID;

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], JobID, TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, PagesColorSplitAmount, PagesColorSplitResult,
        TransactionTimeUTC)
    SELECT @userID, @balanceID, @transactionType, @jobID, @transactionUserID,
        ISNULL(@currencyAmount, 0), NewBalance, ISNULL(@pagesAmount, 0), NewPages,
        ISNULL(@pagesColorSplitAmount, 0), NewPagesColorSplit, GETUTCDATE()
    FROM @change;
    SET @transactionID = SCOPE_IDENTITY();

    SELECT @transactionID AS BalanceTranactionID, Unlimited, PreviousBalance, NewBalance, PreviousPages, NewPages,
        PreviousPagesColorSplit, NewPagesColorSplit
    FROM @change;
END
GO
