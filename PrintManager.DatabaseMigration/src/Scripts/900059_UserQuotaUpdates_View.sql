-- UserQuotaUpdates after 900059: adds the colour pages of the update (BalanceUpdates.PagesColorSplit) and the
-- user's current colour page quota.
CREATE OR ALTER VIEW [dbo].[UserQuotaUpdates]
AS
SELECT
    UserBalanceUpdates.UserID,
    BalanceUpdates.BalanceUpdateID,
    BalanceUpdates.BalanceID,
    BalanceUpdates.UpdateMethod,
    BalanceUpdates.Schedule,
    BalanceUpdates.Currency,
    BalanceUpdates.Pages,
    BalanceUpdates.PagesColorSplit,
    BalanceUpdates.NextUpdate,
    BalanceUpdates.LastUpdate,
    UserBalances.Currency AS CurrentCurrency,
    UserBalances.Pages AS CurrentPages,
    UserBalances.PagesColorSplit AS CurrentPagesColorSplit
FROM UserBalanceUpdates
    INNER JOIN BalanceUpdates ON BalanceUpdates.BalanceUpdateID = UserBalanceUpdates.BalanceUpdateID
    INNER JOIN Users ON Users.UserID = UserBalanceUpdates.UserID
    INNER JOIN Balances ON Balances.BalanceID = BalanceUpdates.BalanceID
    INNER JOIN UserBalances ON UserBalances.UserID = UserBalanceUpdates.UserID
        AND UserBalances.BalanceID = BalanceUpdates.BalanceID
WHERE Users.Active = 1 AND Balances.Active = 1 AND UserBalances.Unlimited = 0;
GO
