-- InitalizeUserBalanceByGroupOU (name spelt as the callers spell it): gives a user the balances of a group or OU.
-- Missing UserBalances rows are created, every balance the group holds is copied (amount, pages, unlimited) and
-- one BalanceTransactions row of type @TransactionType records each change.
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
        Pages int
    );

    INSERT INTO UserBalances (UserID, BalanceID, Currency, Pages, Unlimited)
    SELECT @UserID, GroupOUBalances.BalanceID, 0, 0, 0
    FROM GroupOUBalances
    WHERE GroupOUBalances.GroupOUID = @GroupOUID
        AND NOT EXISTS (SELECT NULL FROM UserBalances
                        WHERE UserBalances.UserID = @UserID AND UserBalances.BalanceID = GroupOUBalances.BalanceID);

    UPDATE UserBalances
    SET Currency = GroupOUBalances.Currency,
        Pages = GroupOUBalances.Pages,
        Unlimited = GroupOUBalances.Unlimited
    OUTPUT INSERTED.BalanceID, DELETED.Currency, INSERTED.Currency, DELETED.Pages, INSERTED.Pages INTO @Changes
    FROM UserBalances
        INNER JOIN GroupOUBalances ON GroupOUBalances.BalanceID = UserBalances.BalanceID
            AND GroupOUBalances.GroupOUID = @GroupOUID
    WHERE UserBalances.UserID = @UserID;

    INSERT INTO BalanceTransactions (UserID, BalanceID, [Type], CurrencyAmount, CurrencyResult, PagesAmount, PagesResult, TransactionTimeUTC)
    SELECT @UserID, BalanceID, @TransactionType, Currency - PreviousCurrency, Currency, Pages - PreviousPages, Pages, GETUTCDATE()
    FROM @Changes;
END
GO
