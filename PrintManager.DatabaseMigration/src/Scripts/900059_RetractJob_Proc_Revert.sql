-- RetractJob as it stood before 900059 (the form of 900046_RetractJobProcedure.sql).
CREATE OR ALTER PROCEDURE [dbo].[RetractJob]
    @jobID int,
    @jobState int
AS
BEGIN
    SET NOCOUNT ON;
    SET XACT_ABORT ON;

    IF NOT EXISTS (SELECT NULL FROM Jobs WHERE JobID = @jobID AND Retracted = 0)
    BEGIN
        SELECT CAST(0 AS bit) AS Retracted;
        RETURN;
    END

    DECLARE @Now datetime = GETUTCDATE();
    DECLARE @TransactionID int, @UserID int, @BalanceID int, @CurrencyAmount float, @PagesAmount float;
    DECLARE @CurrencyResult float, @PagesResult float, @RetractionID int;

    BEGIN TRANSACTION;

    UPDATE Jobs SET [State] = @jobState, Retracted = 1 WHERE JobID = @jobID;

    -- Each print-job transaction (Type 1) of the job that is not revoked and is not itself a retraction
    -- is given back to the balance and linked to the retraction through its RevocationID.
    WHILE 1 = 1
    BEGIN
        SET @TransactionID = NULL;
        SELECT TOP 1
            @TransactionID = BalanceTransactionID,
            @UserID = UserID,
            @BalanceID = BalanceID,
            @CurrencyAmount = CurrencyAmount,
            @PagesAmount = PagesAmount
        FROM BalanceTransactions
        WHERE JobID = @jobID AND [Type] = 1 AND RevocationID IS NULL
            AND NOT EXISTS (SELECT NULL FROM BalanceTransactions AS Revoked
                            WHERE Revoked.RevocationID = BalanceTransactions.BalanceTransactionID)
        ORDER BY BalanceTransactionID;

        IF @TransactionID IS NULL BREAK;

        UPDATE UserBalances
        SET Currency = ROUND(Currency - @CurrencyAmount, 5),
            Pages = Pages - CAST(@PagesAmount AS int)
        WHERE UserID = @UserID AND BalanceID = @BalanceID;

        SET @CurrencyResult = 0;
        SET @PagesResult = 0;
        SELECT @CurrencyResult = Currency, @PagesResult = Pages
        FROM UserBalances WHERE UserID = @UserID AND BalanceID = @BalanceID;

        INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], JobID, CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, TransactionTimeUTC)
        VALUES (@UserID, @BalanceID, 1, @jobID, -@CurrencyAmount, @CurrencyResult, -@PagesAmount, @PagesResult, @Now);
        SET @RetractionID = SCOPE_IDENTITY();

        UPDATE BalanceTransactions
        SET RevocationID = @RetractionID,
            TransactionTimeUTC = ISNULL(TransactionTimeUTC, @Now)
        WHERE BalanceTransactionID = @TransactionID;
    END

    COMMIT TRANSACTION;

    SELECT CAST(1 AS bit) AS Retracted;
END
GO
