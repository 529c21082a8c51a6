/*
 * Creates three built-in balances as version 6: a default primary balance, a paid balance and a
 * page-counting balance. AddBuiltInQuota inserts the optional out and low actions and the balance
 * in one batch. It then uses the returned BalanceID to update the default and active flags, all
 * within the migration's transaction.
 */
using System;
using System.Data;
using System.Linq;
using Dapper;
using FluentMigrator;
using PrintManager.Common;
using PrintManager.DatabaseMigration.Properties;

namespace PrintManager.DatabaseMigration
{

    [Migration(6)]
    public class QuotaCreation : ForwardOnlyMigration
    {
        public override void Up()
        {
            Execute.WithConnection(CreateBuiltInQuotas);
        }

        void CreateBuiltInQuotas(IDbConnection conn, IDbTransaction tran)
        {
            // The primary balance is active, unpaid, counts money and becomes the default. The
            // paid balance passes null messages, which are never used because paid balances get no
            // actions. The pages balance is created inactive.
            AddBuiltInQuota(conn, tran, Resources.DB_PrimaryBalance, true, false, false, true, 
                Resources.DB_QuotaOutMessage, Resources.DB_QuotaLowMessage, JobState.Rejected, false, true, false, false);
            
            AddBuiltInQuota(conn, tran, Resources.DB_PaidBalance, true, true, false, false, 
                null, null, JobState.Rejected, false, true, false, false);
            
            AddBuiltInQuota(conn, tran, Resources.DB_PagesBalance, false, false, true, false,
                Resources.DB_QuotaOutMessage, Resources.DB_QuotaLowMessage, JobState.Rejected, false, true, false, false);
        }

        internal void AddBuiltInQuota(IDbConnection conn, IDbTransaction tran, String BalanceName, bool Active, bool IsPaid, bool UsePages, bool IsDefault,
            string OutMessage, string LowMessage, JobState OutAction = JobState.Rejected, bool OutSendEmailPopup = false, bool OutSendClientPopup = true,
            bool LowSendEmailPopup = false, bool LowSendClientPopup = false)
        {
            // For unpaid balances, two RestrictionActions rows are inserted and SCOPE_IDENTITY
            // captures each new key: the out action uses the caller's settings, and the low action
            // always uses Rejected. For paid balances both keys stay NULL. The value returned by
            // InsertNewBalance is selected back as the BalanceID.
            const string sqlInsert = @"
    DECLARE @QUOTA_OUT_ACTION_ID int SET @QUOTA_OUT_ACTION_ID = NULL
    DECLARE @QUOTA_LOW_ACTION_ID int SET @QUOTA_LOW_ACTION_ID = NULL

	DECLARE @BALANCE_ID int 

    if(@IsPaid = 0) BEGIN
	
	INSERT [dbo].[RestrictionActions] ([Message], [JobAction], [SendClientEmail], [SendClientPopup]) VALUES ( @OutMessage, @OutAction, @OutSendEmailPopup, @OutSendClientPopup);
	SET @QUOTA_OUT_ACTION_ID = SCOPE_IDENTITY()

	INSERT [dbo].[RestrictionActions] ([Message], [JobAction], [SendClientEmail], [SendClientPopup]) VALUES ( @LowMessage, @LowAction, @LowSendEmailPopup, @LowSendClientPopup);
	SET @QUOTA_LOW_ACTION_ID = SCOPE_IDENTITY()

    END

	EXECUTE @BALANCE_ID = [InsertNewBalance] @BalanceName,@UsePages,@IsPaid,@QUOTA_OUT_ACTION_ID,@QUOTA_LOW_ACTION_ID
    Select @BALANCE_ID;
";
            var BalanceId = conn.Query<int>(sqlInsert,
                new
                {
                    BalanceName, IsPaid, UsePages,
                    OutMessage, LowMessage, OutAction,
                    LowAction = JobState.Rejected,
                    OutSendClientPopup,
                    OutSendEmailPopup,
                    LowSendEmailPopup,
                    LowSendClientPopup
                }, tran).FirstOrDefault();

            // An empty result gives a BalanceId of 0, which skips both updates. Marking one
            // balance default clears the flag on every other balance, so the last default created
            // wins.
            if(IsDefault && BalanceId != 0)
            {
            const string sqlSetDefaultQuota = @"
                Update [Balances] SET [IsDefault] = 1 WHERE [BalanceID] = @BalanceID
	            Update [Balances] SET [IsDefault] = 0 WHERE [BalanceID] <> @BalanceID
";
                conn.Execute(sqlSetDefaultQuota, new {BalanceID = BalanceId}, tran);
            }

            // The pages balance, passed Active false, is switched off here after it is created.
            if(!Active && BalanceId != 0)
            {
                const string sqlSetActiveFalse = @"
                Update [Balances] SET [Active] = 0 WHERE [BalanceID] = @BalanceID
";
                conn.Execute(sqlSetActiveFalse, new { BalanceID = BalanceId }, tran);
            }
        }
    }
}
