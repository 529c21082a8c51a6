-- InitalizeUserBalanceByGroupOU after 900059 (name spelt as the callers spell it): also copies the group's colour
-- page quota (PagesColorSplit). Gives a user the balances of a group or OU: missing UserBalances rows are created,
-- every balance the group holds is copied (amount, pages, colour pages, unlimited) and one BalanceTransactions row
-- of type @TransactionType records each change.
-- Called as: exec InitalizeUserBalanceByGroupOU @UserID, @GroupOUID, 0   (0 = BalanceCreation)
CREATE OR ALTER PROCEDURE [dbo].[InitalizeUserBalanceByGroupOU]
    @UserID int,
    @GroupOUID int,
    @TransactionType int
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @Changes TABLE
    (
        BalanceID int,
        PreviousCurrency float,
        Currency float,
        PreviousPages int,
        Pages int,
        PreviousPagesColorSplit int,
        PagesColorSplit int
    );

    INSERT INTO UserBalances (UserID, BalanceID, Currency, Pages, PagesColorSplit, Unlimited)
    SELECT @UserID, GroupOUBalances.BalanceID, 0, 0, 0, 0
    FROM GroupOUBalances
    WHERE GroupOUBalances.GroupOUID = @GroupOUID
        AND NOT EXISTS (SELECT NULL FROM UserBalances
                        WHERE UserBalances.UserID = @UserID AND UserBalances.BalanceID = GroupOUBalances.BalanceID);

    UPDATE UserBalances
    SET Currency = GroupOUBalances.Currency,
        Pages = GroupOUBalances.Pages,
        PagesColorSplit = GroupOUBalances.PagesColorSplit,
        Unlimited = GroupOUBalances.Unlimited
    OUTPUT INSERTED.BalanceID, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages,
        DELETED.PagesColorSplit, INSERTED.PagesColorSplit INTO @Changes
    FROM UserBalances
        INNER JOIN GroupOUBalances ON GroupOUBalances.BalanceID = UserBalances.BalanceID
            AND GroupOUBalances.GroupOUID = @GroupOUID
    WHERE UserBalances.UserID = @UserID;

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], CurrencyAmount, CurrencyResult, PagesAmount, PagesResult,
        PagesColorSplitAmount, PagesColorSplitResult, TransactionTimeUTC)
    SELECT @UserID, BalanceID, @TransactionType, Currency - PreviousCurrency, Currency, Pages - PreviousPages, Pages,
        PagesColorSplit - PreviousPagesColorSplit, PagesColorSplit, GETUTCDATE()
    FROM @Changes;
END
GO
