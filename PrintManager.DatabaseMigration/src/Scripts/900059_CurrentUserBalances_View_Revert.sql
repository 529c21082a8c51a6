-- CurrentUserBalances as it stood before 900059 (the form of 900046_CurrentUserBalances_VIEW.sql).
CREATE OR ALTER VIEW [dbo].[CurrentUserBalances]
AS
SELECT
    UserBalances.UserID,
    Users.UserName,
    Users.DomainID,
    UserBalances.BalanceID,
    Balances.Name AS BalanceName,
    Balances.Active AS BalanceActive,
    Balances.IsDefault,
    Balances.IsPaid,
    Balances.UsePages,
    UserBalances.Currency,
    UserBalances.Pages,
    UserBalances.Unlimited,
    LastTransaction.TransactionTimeUTC AS LastTransactionTimeUTC
FROM UserBalances
    INNER JOIN Users ON Users.UserID = UserBalances.UserID
    INNER JOIN Balances ON Balances.BalanceID = UserBalances.BalanceID
    OUTER APPLY (SELECT MAX(BalanceTransactions.TransactionTimeUTC) AS TransactionTimeUTC
                 FROM BalanceTransactions
                 WHERE BalanceTransactions.UserID = UserBalances.UserID
                     AND BalanceTransactions.BalanceID = UserBalances.BalanceID) AS LastTransaction;
GO
