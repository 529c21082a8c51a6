-- CommitJob as it stood before 900078 (the form of 900064_CommitJobProc_UP.sql).
CREATE OR ALTER PROCEDURE [dbo].[CommitJob]
    @JobID int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @UserID int, @PrinterID int, @BalanceID int, @Cost float, @Pages int, @UsePages bit;
    DECLARE @MonoPages int, @ColorPages int, @UseSeparateColorQuota bit;
    DECLARE @MonoCount int, @ColorCount int, @CountUserID int, @CountPrinterID int, @CountBillingID int,
        @CountPrimaryGroupID int, @CountOrganizationalUnitID int;
    DECLARE @Counted bit;

    SELECT @UserID = Jobs.UserID, @PrinterID = Jobs.PrinterID, @Cost = Jobs.TotalCost, @Pages = Jobs.TotalPages,
           @MonoPages = ISNULL(Jobs.MonoPages, 0) * ISNULL(Jobs.Copies, 0),
           @ColorPages = ISNULL(Jobs.ColorPages, 0) * ISNULL(Jobs.Copies, 0),
           @BalanceID = ISNULL(Printers.BalanceID, (SELECT TOP 1 BalanceID FROM Balances WHERE IsDefault = 1))
    FROM Jobs
        LEFT JOIN Printers ON Printers.PrinterID = Jobs.PrinterID
    WHERE Jobs.JobID = @JobID;

    -- Page counters (900064): the job's mono and colour pages times copies are added to its user, printer, server,
    -- groups and billing code, unless the job was counted already (printed or scheduled, not retracted).
    SELECT @MonoCount = ISNULL(MonoPages, 0) * ISNULL(Copies, 0), @ColorCount = ISNULL(ColorPages, 0) * ISNULL(Copies, 0),
        @CountUserID = UserID, @CountPrinterID = PrinterID, @CountBillingID = BillingID,
        @CountPrimaryGroupID = PrimaryGroupID, @CountOrganizationalUnitID = OrganizationalUnitID,
        @Counted = CASE WHEN [State] IN (1, 8) AND Retracted = 0 THEN 1 ELSE 0 END
    FROM Jobs WHERE JobID = @JobID;

    UPDATE Jobs SET [State] = 1 WHERE JobID = @JobID;

    UPDATE Users SET LastJobID = @JobID WHERE UserID = @UserID;
    UPDATE Printers SET LastJobID = @JobID WHERE PrinterID = @PrinterID;
    UPDATE Services SET LastJobID = @JobID WHERE ServiceID = (SELECT ServiceID FROM Printers WHERE PrinterID = @PrinterID);
    UPDATE GroupOUs SET LastJobID = @JobID
    WHERE GroupOUID IN (SELECT PrimaryGroupID FROM Jobs WHERE JobID = @JobID UNION SELECT OrganizationalUnitID FROM Jobs WHERE JobID = @JobID);
    UPDATE Billings SET LastJobID = @JobID WHERE BillingID = (SELECT BillingID FROM Jobs WHERE JobID = @JobID);

    IF @Counted = 0
    BEGIN
        UPDATE Users SET MonoPageCount = MonoPageCount + @MonoCount, ColorPageCount = ColorPageCount + @ColorCount
        WHERE UserID = @CountUserID;
        UPDATE Printers SET MonoPageCount = MonoPageCount + @MonoCount, ColorPageCount = ColorPageCount + @ColorCount
        WHERE PrinterID = @CountPrinterID;
        UPDATE [Services] SET MonoPageCount = MonoPageCount + @MonoCount, ColorPageCount = ColorPageCount + @ColorCount
        WHERE ServiceID = (SELECT ServiceID FROM Printers WHERE PrinterID = @CountPrinterID);
        UPDATE GroupOUs SET MonoPageCount = MonoPageCount + @MonoCount, ColorPageCount = ColorPageCount + @ColorCount
        WHERE GroupOUID IN (@CountPrimaryGroupID, @CountOrganizationalUnitID);
        UPDATE Billings SET MonoPageCount = MonoPageCount + @MonoCount, ColorPageCount = ColorPageCount + @ColorCount
        WHERE BillingID = @CountBillingID;
    END

    SELECT @UsePages = UsePages, @UseSeparateColorQuota = UseSeparateColorQuota FROM Balances WHERE BalanceID = @BalanceID;

    IF @UserID IS NOT NULL AND @BalanceID IS NOT NULL
       AND NOT EXISTS (SELECT NULL FROM UserBalances WHERE UserID = @UserID AND BalanceID = @BalanceID AND Unlimited = 1)
    BEGIN
        -- 1 = BalanceTransactionType.PrintJob
        IF @UsePages = 1 AND @UseSeparateColorQuota = 1
        BEGIN
            SET @MonoPages = -@MonoPages;
            SET @ColorPages = -@ColorPages;
            EXEC [dbo].[IncrementUserBalance] @userID = @UserID, @balanceID = @BalanceID, @transactionType = 1,
                @pagesAmount = @MonoPages, @pagesColorSplitAmount = @ColorPages, @jobID = @JobID;
        END
        ELSE IF @UsePages = 1
        BEGIN
            SET @Pages = -ISNULL(@Pages, 0);
            EXEC [dbo].[IncrementUserBalance] @userID = @UserID, @balanceID = @BalanceID, @transactionType = 1,
                @pagesAmount = @Pages, @jobID = @JobID;
        END
        ELSE
        BEGIN
            SET @Cost = -ISNULL(@Cost, 0);
            EXEC [dbo].[IncrementUserBalance] @userID = @UserID, @balanceID = @BalanceID, @transactionType = 1,
                @currencyAmount = @Cost, @jobID = @JobID;
        END
    END
END
GO
