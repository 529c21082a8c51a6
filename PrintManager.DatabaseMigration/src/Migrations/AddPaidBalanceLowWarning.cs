/*
 * Gives paid balances a low-balance restriction action. Up inserts one RestrictionActions row and
 * links every paid balance without an action to it, and Down unlinks all paid balances and deletes
 * that action. Both steps run raw SQL through Dapper on the migration's connection and
 * transaction.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using System.Data;
	using FluentMigrator;
	using PrintManager.Common;
	using Dapper;

	[Migration(900056)]
	public class AddPaidBalanceLowWarning : Migration
	{
		public override void Down( )
		{
			Execute.WithConnection( RemovePaidBalanceAction );
		}

		public override void Up( )
		{
			Execute.WithConnection( CreatePaidBalanceAction );
		}

		internal void RemovePaidBalanceAction( IDbConnection conn, IDbTransaction tran )
		{
			// The action ID is read from a paid balance before the links are cleared, because
			// after the update it could no longer be found.
			var sql = @"
	declare @QUOTA_LOW_ACTION_ID int set @QUOTA_LOW_ACTION_ID =
		( select top 1 BalanceLowActionID from dbo.Balances where IsPaid = 1 )

	if( @QUOTA_LOW_ACTION_ID is not null ) begin

		update dbo.Balances set BalanceLowActionID = null
        where IsPaid = 1;

		delete from dbo.RestrictionActions
		where RestrictionActionID = @QUOTA_LOW_ACTION_ID;

	end
";
			conn.Execute( sql, null, tran );
		}

		internal void CreatePaidBalanceAction( IDbConnection conn, IDbTransaction tran )
		{
			// Nothing is inserted unless some paid balance lacks an action, and scope_identity()
			// supplies the new row's ID for the update.
			var sql = @"

	declare @PAID_BALANCE_ID int set @PAID_BALANCE_ID = ( select top 1 BalanceID from dbo.Balances where IsPaid = 1 and BalanceLowActionID is null)
	declare @QUOTA_LOW_ACTION_ID int

	if( @PAID_BALANCE_ID is not null ) begin

		insert [dbo].[RestrictionActions] ([Message], [JobAction], [SendClientEmail], [SendClientPopup])
			values ( @LowMessage, @LowAction, @LowSendEmailPopup, @LowSendClientPopup );

		set @QUOTA_LOW_ACTION_ID = scope_identity()

		update dbo.Balances set BalanceLowActionID = @QUOTA_LOW_ACTION_ID where IsPaid=1 and BalanceLowActionID is null

	end
";
			conn.Execute( sql, new 
			{
				LowMessage = "Your Pay for Print balance is low.",
				LowAction = JobState.ChargeQueued,
				LowSendEmailPopup = false,
				LowSendClientPopup = false
			}, tran );
		}
	}

	
}
