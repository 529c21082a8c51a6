/*
 * Reads and changes per-user and per-group balance rows in SQL tables through Dapper. Each method
 * opens its own connection from the inherited GetConnection and disposes it before returning, so
 * calls need no particular order and share no state beyond the database. Reads map rows onto
 * UserBalanceModel. User balance changes go through stored procedures. Group balance changes run
 * inline UPDATE statements that capture the new values with OUTPUT and return them as an
 * UpdateBalanceResult.
 */
using System.Linq;
using PrintManager.Api.Models;
using PrintManager.Common;
using PrintManager.Repositories;

using Dapper;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;

namespace PrintManager.Api.Repositories
{
    public class BalanceRepository : PMPBaseRepository
    {
        #region Get/Save Balance Methods

        public UserBalanceModel GetPaidBalance(bool ActiveOnly)
        {
            // When ActiveOnly is false it binds as 0, so the OR is satisfied and inactive paid
            // balances are returned too. When true, only rows whose Active equals
            // ActiveState.Active pass.
            string sql = @"
                                SELECT
                                    Balances.BalanceID,
                                    Balances.Name,
                                    Balances.IsPaid
                                FROM Balances
                                WHERE Balances.IsPaid = 1 AND (@ActiveOnly=0 OR Balances.Active = @Active);
                                ";
            using (var connection = GetConnection())
            {
                var results = connection.Query<UserBalanceModel>(
                   sql, new
                   {
                       ActiveOnly = ActiveOnly,
                       Active = ActiveState.Active,
                   });
                // With no ORDER BY, if several paid balances match, whichever row the database
                // returns first is used. If none match, null is returned rather than an exception.
                return results.Count() > 0 ? results.First() : null;
            }
        }

        public List<UserBalanceModel> GetUserBalances(int userID)
        {
            // The BT subquery keeps the latest transaction time per user and balance as
            // LastUpdate. The left joins keep balances that have no transactions or no scheduled
            // update, leaving those columns null. A balance appears once per matching
            // UserBalanceUpdates row, so several updates for one balance repeat it. Inactive
            // balances are excluded.
            string sql = @"
SELECT
    UserBalances.UserID,
    Balances.BalanceID,
    Balances.Name,
    UserBalances.Currency as Balance,
    UserBalances.Unlimited,
    BT.TransactionTimeUTC as LastUpdate,
	BalanceUpdates.Currency AS QuotaChangeAmount,
    BalanceUpdates.Pages AS QuotaChangePages,
	NextUpdate,
    Balances.IsPaid,
    Balances.UsePages,
    Balances.UseSeparateColorQuota,
    UserBalances.Pages,
    UserBalances.PagesColorSplit
FROM UserBalances
	INNER JOIN Balances ON UserBalances.BalanceID = Balances.BalanceID
	LEFT OUTER JOIN (SELECT UserID, BalanceID, MAX(TransactionTimeUTC) AS TransactionTimeUTC FROM BalanceTransactions GROUP BY UserID, BalanceID) AS BT ON UserBalances.UserID = BT.UserID AND UserBalances.BalanceID = BT.BalanceID
	LEFT OUTER JOIN (UserBalanceUpdates
	INNER JOIN BalanceUpdates ON UserBalanceUpdates.BalanceUpdateID = BalanceUpdates.BalanceUpdateID) ON UserBalances.UserID = UserBalanceUpdates.UserID AND BalanceUpdates.BalanceID=UserBalances.BalanceID
WHERE UserBalances.UserID = @userID AND Balances.Active = @Active;
";
            using (var connection = GetConnection())
            {
                var results = connection.Query<UserBalanceModel>(
                   sql, new
                   {
                       userID = userID,
                       Active = ActiveState.Active,
                   });
                // Times come back with unspecified kind, and ToLocalTime treats those as UTC. For
                // example, a stored 12:00 becomes 14:00 on a server at UTC+2. NextUpdate is
                // converted the same way, so it is assumed to be stored in UTC as well.
                foreach (var b in results)
                {
                    b.LastUpdate = b.LastUpdate == null ? null : (DateTime?)b.LastUpdate.Value.ToLocalTime();
                    b.NextUpdate = b.NextUpdate == null ? null : (DateTime?)b.NextUpdate.Value.ToLocalTime();
                }
                // A user with no active balances gets an empty list, not null.
                return results.ToList();
            }
        }

        /// <summary>
        /// Only the Unlimited flag changes. If the user has no row for that balance, zero rows are
        /// updated and no error is raised.
        /// </summary>
        public void SetUnlimitedBalance(int userID, int balanceID, bool unlimited)
        {
            string sql = @"
UPDATE UserBalances
SET Unlimited = @unlimited
WHERE UserID = @userID AND BalanceID = @balanceID;
";
            using (var connection = GetConnection())
            {
                connection.Execute(
                    sql, new
                    {
                        userID = userID,
                        balanceID = balanceID,
                        unlimited = unlimited,
                    });
            }
        }

        #region stored procedures
        /// <summary>
        /// Increment and Set both delegate the arithmetic and the transaction record to stored
        /// procedures. Amounts default to 0, so a caller changing only pages passes just
        /// pagesAmount. transactionUserID and jobID bind as SQL NULL when omitted.
        /// </summary>
        public UpdateBalanceResult IncrementUserBalance(int userID, int balanceID, BalanceTransactionType type, double currencyAmount = 0, int pagesAmount = 0, int pagesColorSplitAmount = 0, int? transactionUserID = null, int? jobID = null)
        {
            using (var connection = GetConnection())
            {
                var results = connection.Query<UpdateBalanceResult>(
                   "[IncrementUserBalance]",
                    new
                    {
                        userID = userID,
                        balanceID = balanceID,
                        transactionType = type,
                        currencyAmount = currencyAmount,
                        pagesAmount = pagesAmount,
                        pagesColorSplitAmount = pagesColorSplitAmount,
                        transactionUserID = transactionUserID,
                        jobID = jobID
                    },
                    commandType: System.Data.CommandType.StoredProcedure);
                // First throws InvalidOperationException if the procedure returns no result row.
                return results.First();
            }
        }

        /// <summary>
        /// This mirrors IncrementUserBalance but calls the SetUserBalance procedure and takes no
        /// jobID.
        /// </summary>
        public UpdateBalanceResult SetUserBalance(int userID, int balanceID, BalanceTransactionType type, double currencyAmount = 0, int pagesAmount = 0, int pagesColorSplitAmount = 0, int? transactionUserID = null )
        {
            using (var connection = GetConnection())
            {
                var results = connection.Query<UpdateBalanceResult>(
                   "[SetUserBalance]",
                    new
                    {
                        userID = userID,
                        balanceID = balanceID,
                        transactionType = type,
                        currencyAmount = currencyAmount,
                        pagesAmount = pagesAmount,
                        pagesColorSplitAmount = pagesColorSplitAmount,
                        transactionUserID = transactionUserID
                    },
                    commandType: System.Data.CommandType.StoredProcedure);
                return results.First();
            }
        }
        #endregion

        #region Increment/Set GroupOU balances
        public UpdateBalanceResult IncrementGroupOUBalance(int GroupOUID, int BalanceID , double CurrencyAmount = 0, int PagesAmount = 0,int PagesColorSplitAmount=0)
        {
            string sql = @"
DECLARE @BALANCE_CHANGE TABLE
(
  Currency float,
  Pages int,
  PagesColorSplit int
)
		
Update GroupOUBalances Set Currency= Round((Currency+@CurrencyAmount),5), Pages=(Pages+@PagesAmount) , PagesColorSplit=(PagesColorSplit+@PagesColorSplitAmount)
OUTPUT INSERTED.Currency, INSERTED.Pages, INSERTED.PagesColorSplit into @BALANCE_CHANGE
	WHERE GroupOUID=@GroupOUID AND BalanceID=@BalanceID
			
Select top (1) Currency AS NewBalance,
               Pages AS NewPages, 
               PagesColorSplit AS NewPagesColorSplit
From @BALANCE_CHANGE

";

            using (var connection = GetConnection())
            {
                var result = connection.Query<UpdateBalanceResult>(
                    sql, new
                    {
                        GroupOUID = GroupOUID,
                        BalanceID = BalanceID,
                        CurrencyAmount = CurrencyAmount,
                        PagesAmount = PagesAmount,
                        PagesColorSplitAmount = PagesColorSplitAmount
                    });
                // If no GroupOUBalances row matches, no row is inserted, @BALANCE_CHANGE stays
                // empty and First throws.
                return result.First();
            }
        }

        /// <summary>
        /// Unlike the increment, this overwrites all three columns. Omitted amounts default to 0,
        /// so SetGroupOUBalance(g, b, 5) also resets Pages and PagesColorSplit to 0.
        /// </summary>
        public UpdateBalanceResult SetGroupOUBalance(int GroupOUID, int BalanceID, double CurrencyAmount = 0, int PagesAmount = 0, int PagesColorSplitAmount = 0)
        {
            string sql = @"
DECLARE @BALANCE_CHANGE TABLE
(
  Currency float,
  Pages int,
  PagesColorSplit int
)
		
Update GroupOUBalances Set Currency= Round(@CurrencyAmount,5), Pages=(@PagesAmount), PagesColorSplit=(@PagesColorSplitAmount)
OUTPUT INSERTED.Currency, INSERTED.Pages, INSERTED.PagesColorSplit into @BALANCE_CHANGE
	WHERE GroupOUID=@GroupOUID AND BalanceID=@BalanceID

Select top (1) Currency AS NewBalance,
               Pages AS NewPages, 
               PagesColorSplit AS NewPagesColorSplit
From @BALANCE_CHANGE
";

            using (var connection = GetConnection())
            {
                var result = connection.Query<UpdateBalanceResult>(
                    sql, new
                    {
                        GroupOUID = GroupOUID,
                        BalanceID = BalanceID,
                        CurrencyAmount = CurrencyAmount,
                        PagesAmount = PagesAmount,
                        PagesColorSplitAmount = PagesColorSplitAmount
                    });
                // As with the increment, a missing group row makes First throw instead of creating
                // the balance.
                return result.First();
            }
        }
        #endregion
        #endregion
    }
}
