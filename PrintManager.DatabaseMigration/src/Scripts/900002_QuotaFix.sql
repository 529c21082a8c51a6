-- UserQuotaUpdates: the scheduled balance updates assigned to users, limited to active users and active
-- balances the user holds and that are not unlimited (an unlimited balance is never topped up).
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
    BalanceUpdates.NextUpdate,
    BalanceUpdates.LastUpdate,
    UserBalances.Currency AS CurrentCurrency,
    UserBalances.Pages AS CurrentPages
FROM UserBalanceUpdates
    INNER JOIN BalanceUpdates ON BalanceUpdates.BalanceUpdateID = UserBalanceUpdates.BalanceUpdateID
    INNER JOIN Users ON Users.UserID = UserBalanceUpdates.UserID
    INNER JOIN Balances ON Balances.BalanceID = BalanceUpdates.BalanceID
    INNER JOIN UserBalances ON UserBalances.UserID = UserBalanceUpdates.UserID
        AND UserBalances.BalanceID = BalanceUpdates.BalanceID
WHERE Users.Active = 1 AND Balances.Active = 1 AND UserBalances.Unlimited = 0;
GO
