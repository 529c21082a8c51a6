/*
 * Adds separate color page quotas to the balance system. Up adds a flag to Balances and
 * PagesColorSplit columns to the user, group, transaction and update tables, then runs embedded
 * SQL scripts that redefine the balance views and stored procedures. Down removes the columns and
 * runs the matching revert scripts.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using FluentMigrator;
	using PrintManager.Common;

	[Migration(900059)]
	public class PagesSplitQuota : Migration
	{
		public override void Down()
		{
			// Each column removed here is one that Up adds, so Down returns these tables to their
			// earlier shape.
			Delete.Column("UseSeparateColorQuota").FromTable("Balances");
			Delete.Column("PagesColorSplit").FromTable("UserBalances");
			Delete.Column("PagesColorSplit").FromTable("GroupOUBalances");
			Delete.Column("PagesColorSplitAmount").FromTable("BalanceTransactions");
			Delete.Column("PagesColorSplitResult").FromTable("BalanceTransactions");
			Delete.Column("PagesColorSplit").FromTable("BalanceUpdates");


			Execute.EmbeddedScript("900059_CurrentUserBalances_View_Revert.sql");
			Execute.EmbeddedScript("900059_CurrentGroupOUBalances_View_Revert.sql");
			Execute.EmbeddedScript("900059_UserQuotaUpdates_View_Revert.sql");
			Execute.EmbeddedScript("900059_GroupQuotaUpdates_View_Revert.sql");
			Execute.EmbeddedScript("900059_PrinterInfoView_Revert.sql");
			Execute.EmbeddedScript("900059_InsertNewBalance_Proc_Revert.sql");
			Execute.EmbeddedScript("900059_IncrementUserBalance_Proc_Revert.sql");
			Execute.EmbeddedScript("900059_SetUserBalance_Proc_Revert.sql");
			Execute.EmbeddedScript("900059_IncrementUserBalanceByGroupOU_Proc_Revert.sql");
			Execute.EmbeddedScript("900059_InitalizeUserBalanceByGroupOU_Proc_Revert.sql");
			Execute.EmbeddedScript("900059_SetUserBalanceByGroupOU_Proc_Revert.sql");
			Execute.EmbeddedScript("900059_CommitJob_Proc_Revert.sql");
			Execute.EmbeddedScript("900059_RetractJob_Proc_Revert.sql");

		}

		public override void Up()
		{
			// Every new column is not nullable and has a default, so existing rows are filled with
			// false or 0 when the column is added.
			Alter.Table("Balances").AddColumn("UseSeparateColorQuota").AsBoolean().NotNullable().WithDefaultValue(false);
			Alter.Table("UserBalances").AddColumn("PagesColorSplit").AsInt32().NotNullable().WithDefaultValue(0);
			Alter.Table("GroupOUBalances").AddColumn("PagesColorSplit").AsInt32().NotNullable().WithDefaultValue(0);
			// Transaction amount and result use double, while the balance and update counters use
			// Int32.
			Alter.Table("BalanceTransactions").AddColumn("PagesColorSplitAmount").AsDouble().NotNullable().WithDefaultValue(0);
			Alter.Table("BalanceTransactions").AddColumn("PagesColorSplitResult").AsDouble().NotNullable().WithDefaultValue(0);
			Alter.Table("BalanceUpdates").AddColumn("PagesColorSplit").AsInt32().NotNullable().WithDefaultValue(0);

			// The scripts run after the columns exist, so the redefined views and procedures can
			// refer to them; their order matches the revert list in Down.
			Execute.EmbeddedScript("900059_CurrentUserBalances_View.sql");
			Execute.EmbeddedScript("900059_CurrentGroupOUBalances_View.sql");
			Execute.EmbeddedScript("900059_UserQuotaUpdates_View.sql");
			Execute.EmbeddedScript("900059_GroupQuotaUpdates_View.sql");
			Execute.EmbeddedScript("900059_PrinterInfoView.sql");
			Execute.EmbeddedScript("900059_InsertNewBalance_Proc.sql");
			Execute.EmbeddedScript("900059_IncrementUserBalance_Proc.sql");
			Execute.EmbeddedScript("900059_SetUserBalance_Proc.sql");
			Execute.EmbeddedScript("900059_IncrementUserBalanceByGroupOU_Proc.sql");
			Execute.EmbeddedScript("900059_InitalizeUserBalanceByGroupOU_Proc.sql");
			Execute.EmbeddedScript("900059_SetUserBalanceByGroupOU_Proc.sql");
			Execute.EmbeddedScript("900059_CommitJob_Proc.sql");
			Execute.EmbeddedScript("900059_RetractJob_Proc.sql");
		}
	}
}
