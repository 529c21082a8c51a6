-- CurrentGroupOUBalances as it stood before 900059 (the form of 0001_DatabaseCreate.sql).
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
    GroupOUBalances.Currency,
    GroupOUBalances.Pages,
    GroupOUBalances.Unlimited
FROM GroupOUBalances
    INNER JOIN GroupOUs ON GroupOUs.GroupOUID = GroupOUBalances.GroupOUID
    INNER JOIN Balances ON Balances.BalanceID = GroupOUBalances.BalanceID;
GO
