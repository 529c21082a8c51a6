-- RetractJob as it stood before 900086 (the form of 900078_RetractJobProc_UP.sql).
CREATE OR ALTER PROCEDURE [dbo].[RetractJob]
    @jobID int,
    @jobState int,
    @redactUsers bit = 0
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
    DECLARE @TransactionID int, @UserID int, @BalanceID int, @CurrencyAmount float, @PagesAmount float, @PagesColorSplitAmount float;
    DECLARE @CurrencyResult float, @PagesResult float, @PagesColorSplitResult float, @RetractionID int;

    BEGIN TRANSACTION;

    -- Page counters (900064): the job's pages are taken off the counters of its user, printer, server, groups
    -- and billing code.
    DECLARE @MonoCount int, @ColorCount int, @CountUserID int, @CountPrinterID int, @CountBillingID int,
        @CountPrimaryGroupID int, @CountOrganizationalUnitID int;
    SELECT @MonoCount = ISNULL(MonoPages, 0) * ISNULL(Copies, 0), @ColorCount = ISNULL(ColorPages, 0) * ISNULL(Copies, 0),
        @CountUserID = UserID, @CountPrinterID = PrinterID, @CountBillingID = BillingID,
        @CountPrimaryGroupID = PrimaryGroupID, @CountOrganizationalUnitID = OrganizationalUnitID
    FROM Jobs WHERE JobID = @jobID;

    IF @MonoCount IS NOT NULL
    BEGIN
        UPDATE Users SET MonoPageCount = MonoPageCount - @MonoCount, ColorPageCount = ColorPageCount - @ColorCount
        WHERE UserID = @CountUserID;
        UPDATE Printers SET MonoPageCount = MonoPageCount - @MonoCount, ColorPageCount = ColorPageCount - @ColorCount
        WHERE PrinterID = @CountPrinterID;
        UPDATE [Services] SET MonoPageCount = MonoPageCount - @MonoCount, ColorPageCount = ColorPageCount - @ColorCount
        WHERE ServiceID = (SELECT ServiceID FROM Printers WHERE PrinterID = @CountPrinterID);
        UPDATE GroupOUs SET MonoPageCount = MonoPageCount - @MonoCount, ColorPageCount = ColorPageCount - @ColorCount
        WHERE GroupOUID IN (@CountPrimaryGroupID, @CountOrganizationalUnitID);
        UPDATE Billings SET MonoPageCount = MonoPageCount - @MonoCount, ColorPageCount = ColorPageCount - @ColorCount
        WHERE BillingID = @CountBillingID;
    END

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
            @PagesAmount = PagesAmount,
            @PagesColorSplitAmount = PagesColorSplitAmount
        FROM BalanceTransactions
        WHERE JobID = @jobID AND [Type] = 1 AND RevocationID IS NULL
            AND NOT EXISTS (SELECT NULL FROM BalanceTransactions AS Revoked
                            WHERE Revoked.RevocationID = BalanceTransactions.BalanceTransactionID)
        ORDER BY BalanceTransactionID;

        IF @TransactionID IS NULL BREAK;

        UPDATE UserBalances
        SET Currency = ROUND(Currency - @CurrencyAmount, 5),
            Pages = Pages - CAST(@PagesAmount AS int),
            PagesColorSplit = PagesColorSplit - CAST(@PagesColorSplitAmount AS int)
        WHERE UserID = @UserID AND BalanceID = @BalanceID;

        SET @CurrencyResult = 0;
        SET @PagesResult = 0;
        SET @PagesColorSplitResult = 0;
        SELECT @CurrencyResult = Currency, @PagesResult = Pages, @PagesColorSplitResult = PagesColorSplit
        FROM UserBalances WHERE UserID = @UserID AND BalanceID = @BalanceID;

        INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], JobID, CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, PagesColorSplitAmount, PagesColorSplitResult, TransactionTimeUTC)
        VALUES (@UserID, @BalanceID, 1, @jobID, -@CurrencyAmount, @CurrencyResult, -@PagesAmount, @PagesResult, -@PagesColorSplitAmount, @PagesColorSplitResult, @Now);
        SET @RetractionID = SCOPE_IDENTITY();

        UPDATE BalanceTransactions
        SET RevocationID = @RetractionID,
            TransactionTimeUTC = ISNULL(TransactionTimeUTC, @Now)
        WHERE BalanceTransactionID = @TransactionID;
    END

    -- User privacy (900078): when users are redacted the job keeps no record of who printed it.
    IF @redactUsers = 1
        EXEC [dbo].[ClearUserRecord] @jobID;

    COMMIT TRANSACTION;

    SELECT CAST(1 AS bit) AS Retracted;
END
GO
