-- CommitJob after 900059: a page balance with UseSeparateColorQuota charges the colour pages to the colour quota.
-- Marks a job printed, notes it as the last job of its user, printer, server, group and billing code, and charges it
-- to the printer's balance (or the default balance) unless unlimited: pages for a page balance (mono pages from the
-- page quota and colour pages from the colour quota when the balance uses a separate colour quota), otherwise the
-- cost.
CREATE OR ALTER PROCEDURE [dbo].[CommitJob]
    @JobID int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @UserID int, @PrinterID int, @BalanceID int, @Cost float, @Pages int, @UsePages bit;
    DECLARE @MonoPages int, @ColorPages int, @UseSeparateColorQuota bit;

    SELECT @UserID = Jobs.UserID, @PrinterID = Jobs.PrinterID, @Cost = Jobs.TotalCost, @Pages = Jobs.TotalPages,
           @MonoPages = ISNULL(Jobs.MonoPages, 0) * ISNULL(Jobs.Copies, 0),
           @ColorPages = ISNULL(Jobs.ColorPages, 0) * ISNULL(Jobs.Copies, 0),
           @BalanceID = ISNULL(Printers.BalanceID, (SELECT TOP 1 BalanceID FROM Balances WHERE IsDefault = 1))
    FROM Jobs
        LEFT JOIN Printers ON Printers.PrinterID = Jobs.PrinterID
    WHERE Jobs.JobID = @JobID;

    UPDATE Jobs SET [State] = 1 WHERE JobID = @JobID;

    UPDATE Users SET LastJobID = @JobID WHERE UserID = @UserID;
    UPDATE Printers SET LastJobID = @JobID WHERE PrinterID = @PrinterID;
    UPDATE Services SET LastJobID = @JobID WHERE ServiceID = (SELECT ServiceID FROM Printers WHERE PrinterID = @PrinterID);
    UPDATE GroupOUs SET LastJobID = @JobID
    WHERE GroupOUID IN (SELECT PrimaryGroupID FROM Jobs WHERE JobID = @JobID UNION SELECT OrganizationalUnitID FROM Jobs WHERE JobID = @JobID);
    UPDATE Billings SET LastJobID = @JobID WHERE BillingID = (SELECT BillingID FROM Jobs WHERE JobID = @JobID);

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
