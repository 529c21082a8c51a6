-- IncrementUserBalanceByGroupOU as it stood before 900059 (the form of 0001_DatabaseCreate.sql).
CREATE OR ALTER PROCEDURE [dbo].[IncrementUserBalanceByGroupOU]
    @GroupOUID int,
    @BalanceID int,
    @TransactionType int,
    @CurrencyAmount float = 0,
    @PagesAmount int = 0,
    @TransactionUserID int = NULL
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @change TABLE (UserID int, NewBalance float, NewPages int);

    UPDATE UserBalances
    SET Currency = ROUND(Currency + ISNULL(@CurrencyAmount, 0), 5), Pages = Pages + ISNULL(@PagesAmount, 0)
    OUTPUT INSERTED.UserID, INSERTED.Currency, INSERTED.Pages INTO @change
    WHERE BalanceID = @BalanceID
      AND UserID IN (SELECT UserID FROM UserGroupMemberships WHERE GroupOUID = @GroupOUID);

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], TransactionUserID,
        CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, TransactionTimeUTC)
    SELECT UserID, @BalanceID, @TransactionType, @TransactionUserID,
        ISNULL(@CurrencyAmount, 0), NewBalance, ISNULL(@PagesAmount, 0), NewPages, GETUTCDATE()
    FROM @change;
END
GO
