-- GroupQuotaUpdates after 900059: adds the colour pages of the update (BalanceUpdates.PagesColorSplit) and the
-- group's current colour page quota.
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
    BalanceUpdates.PagesColorSplit,
    BalanceUpdates.NextUpdate,
    BalanceUpdates.LastUpdate,
    GroupOUBalances.Currency AS CurrentCurrency,
    GroupOUBalances.Pages AS CurrentPages,
    GroupOUBalances.PagesColorSplit AS CurrentPagesColorSplit
FROM GroupOUBalanceUpdates
    INNER JOIN BalanceUpdates ON BalanceUpdates.BalanceUpdateID = GroupOUBalanceUpdates.BalanceUpdateID
    INNER JOIN GroupOUs ON GroupOUs.GroupOUID = GroupOUBalanceUpdates.GroupOUID
    INNER JOIN Balances ON Balances.BalanceID = BalanceUpdates.BalanceID
    INNER JOIN GroupOUBalances ON GroupOUBalances.GroupOUID = GroupOUBalanceUpdates.GroupOUID
        AND GroupOUBalances.BalanceID = BalanceUpdates.BalanceID
WHERE GroupOUs.Active = 1 AND Balances.Active = 1 AND GroupOUBalances.Unlimited = 0;
GO
