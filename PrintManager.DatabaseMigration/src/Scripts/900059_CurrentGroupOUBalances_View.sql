-- CurrentGroupOUBalances after 900059: adds the balance's UseSeparateColorQuota and the group's colour page
-- quota (GroupOUBalances.PagesColorSplit).
CREATE OR ALTER VIEW [dbo].[CurrentGroupOUBalances]
AS
SELECT
    GroupOUBalances.GroupOUID,
    GroupOUs.GroupName,
    GroupOUs.DomainID,
    GroupOUBalances.BalanceID,
    Balances.Name AS BalanceName,
    Balances.IsPaid,
    Balances.UsePages,
    Balances.UseSeparateColorQuota,
    GroupOUBalances.Currency,
    GroupOUBalances.Pages,
    GroupOUBalances.PagesColorSplit,
    GroupOUBalances.Unlimited
FROM GroupOUBalances
    INNER JOIN GroupOUs ON GroupOUs.GroupOUID = GroupOUBalances.GroupOUID
    INNER JOIN Balances ON Balances.BalanceID = GroupOUBalances.BalanceID;
GO
