-- GroupQuotaUpdates: the scheduled balance updates assigned to groups and OUs, limited to active groups and
-- active balances the group holds and that are not unlimited.
CREATE OR ALTER VIEW [dbo].[GroupQuotaUpdates]
AS
SELECT
    GroupOUBalanceUpdates.GroupOUID,
    BalanceUpdates.BalanceUpdateID,
    BalanceUpdates.BalanceID,
    BalanceUpdates.UpdateMethod,
    BalanceUpdates.Schedule,
    BalanceUpdates.Currency,
    BalanceUpdates.Pages,
    BalanceUpdates.NextUpdate,
    BalanceUpdates.LastUpdate,
    GroupOUBalances.Currency AS CurrentCurrency,
    GroupOUBalances.Pages AS CurrentPages
FROM GroupOUBalanceUpdates
    INNER JOIN BalanceUpdates ON BalanceUpdates.BalanceUpdateID = GroupOUBalanceUpdates.BalanceUpdateID
    INNER JOIN GroupOUs ON GroupOUs.GroupOUID = GroupOUBalanceUpdates.GroupOUID
    INNER JOIN Balances ON Balances.BalanceID = BalanceUpdates.BalanceID
    INNER JOIN GroupOUBalances ON GroupOUBalances.GroupOUID = GroupOUBalanceUpdates.GroupOUID
        AND GroupOUBalances.BalanceID = BalanceUpdates.BalanceID
WHERE GroupOUs.Active = 1 AND Balances.Active = 1 AND GroupOUBalances.Unlimited = 0;
GO
