/*
 * Creates three lookup tables, seeds them from the GroupMembershipPriorityOption, BalanceSource
 * and MembershipChangeOption enums, and adds a MembershipRules table whose option columns point at
 * them. Up then copies the existing configuration settings into a single MembershipRules row.
 * Execute.WithConnection queues MigrateGroupData after the schema expressions, so the row is
 * inserted once the tables and their seeded values exist, using the migration's own connection and
 * transaction. Down drops MembershipRules before the lookup tables, because its foreign keys refer
 * to them.
 */
using System.Data;
using System.Linq;

using Dapper;

using FluentMigrator;
using FluentMigrator.Expressions;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Extensions;

using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900042)]
    public class MembershipRulesTable : Migration
    {
        public override void Down()
        {
            Delete.Table("MembershipRules");
            Delete.Table("MembershipPrimaryGroupType");
            Delete.Table("MembershipBalanceSourceType");
            Delete.Table("MembershipChangeOptionType");
        }

        public override void Up()
        {
            Create.Table("MembershipPrimaryGroupType")
                .WithColumn("MembershipPrimaryGroupTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();
            // Each enum member becomes a row whose ID is the member's integer value, so the
            // foreign keys store the same numbers the code uses. WithIdentityInsert is needed to
            // write explicit values into an identity column. The next two tables are seeded the
            // same way.
            foreach (GroupMembershipPriorityOption priorityOption in EnumExtensions.GetValues<GroupMembershipPriorityOption>())
            {
                Insert.IntoTable("MembershipPrimaryGroupType").WithIdentityInsert()
                    .Row(new
                    {
                        MembershipPrimaryGroupTypeID = (int)priorityOption,
                        Description = priorityOption,
                    });
            }
            Create.Table("MembershipBalanceSourceType")
                .WithColumn("MembershipBalanceSourceTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();
            foreach (BalanceSource balanceSource in EnumExtensions.GetValues<BalanceSource>())
            {
                Insert.IntoTable("MembershipBalanceSourceType").WithIdentityInsert()
                    .Row(new
                    {
                        MembershipBalanceSourceTypeID = (int)balanceSource,
                        Description = balanceSource,
                    });
            }
            Create.Table("MembershipChangeOptionType")
                .WithColumn("MembershipChangeOptionTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();
            foreach (MembershipChangeOption changeOption in EnumExtensions.GetValues<MembershipChangeOption>())
            {
                Insert.IntoTable("MembershipChangeOptionType").WithIdentityInsert()
                    .Row(new
                    {
                        MembershipChangeOptionTypeID = (int)changeOption,
                        Description = changeOption,
                    });
            }

            // DomainID is nullable and unique, so there is at most one rule per domain. The row
            // inserted by MigrateGroupData leaves DomainID unset.
            Create.Table("MembershipRules")
                .WithColumn("MembershipRuleID").AsInt32().PrimaryKey().Identity()
                .WithColumn("DomainID").AsInt32().Nullable().ForeignKey("FK_MembershipRules_Domains", "Domains", "DomainID").Unique()
                .WithColumn("RefreshEnabled").AsBoolean().NotNullable().WithDefaultValue(true)
                .WithColumn("UseLocalServerAsPrimaryDomain").AsBoolean().NotNullable().WithDefaultValue(true)
                .WithColumn("PrimaryGroupOption").AsInt32().NotNullable().WithDefaultValue(3).ForeignKey("FK_MembershipRules_MembershipPrimaryGroupType", "MembershipPrimaryGroupType", "MembershipPrimaryGroupTypeID")
                .WithColumn("BalanceSourceOption").AsInt32().NotNullable().WithDefaultValue(1).ForeignKey("FK_MembershipRules_MembershipBalanceSourceType", "MembershipBalanceSourceType", "MembershipBalanceSourceTypeID")
                .WithColumn("MembershipChangeOption").AsInt32().NotNullable().WithDefaultValue(0).ForeignKey("FK_MembershipRules_MembershipChangeOptionType", "MembershipChangeOptionType", "MembershipChangeOptionTypeID")
                .WithColumn("ExcludeUnlimited").AsBoolean().NotNullable().WithDefaultValue(true)
                .WithColumn("PrimaryGroupResolutionBalanceID").AsInt32().Nullable().ForeignKey("FK_Balances_MembershipRules","Balances","BalanceID");

            // The delegate runs when the runner reaches this expression, after the tables above
            // have been created and seeded.
            Execute.WithConnection(MigrateGroupData);
        }

        /// <summary>
        /// Reads the old settings through the migration's connection and transaction, and writes
        /// them as one MembershipRules row.
        /// </summary>
        private void MigrateGroupData(IDbConnection conn, IDbTransaction tran)
        {

            // The default-balance query is an argument, so it always runs, even when
            // GROUP_QUOTA_RESOLUTIONID is set. If no balance has IsDefault=1, FirstOrDefault
            // yields 0.
            int groupResolutionBalanceID = this.GetConfigurationAsInt(conn, tran, "GROUP_QUOTA_RESOLUTIONID", conn.Query<int>("Select BalanceID From Balances WHERE IsDefault=1", null, tran).FirstOrDefault());


            string sql = @"
INSERT INTO [dbo].[MembershipRules]
           ([RefreshEnabled],[UseLocalServerAsPrimaryDomain],[PrimaryGroupOption],[BalanceSourceOption],[MembershipChangeOption],[ExcludeUnlimited],[PrimaryGroupResolutionBalanceID])
     VALUES (@RefreshEnabled,@UseLocalServerAsPrimaryDomain,@PrimaryGroupOption,@BalanceSourceOption,@MembershipChangeOption,@ExcludeUnlimited,@PrimaryGroupResolutionBalanceID)
";

            // Each fallback value equals the matching column default. So when every setting is
            // missing, the row looks just like one built from the table defaults: true, true, 3,
            // 1, 0, true.
            conn.Execute(sql, new
            {
                RefreshEnabled = this.GetConfigurationAsBool(conn, tran, "USER_REFRESH_ENABLED", true),
                UseLocalServerAsPrimaryDomain = this.GetConfigurationAsBool(conn, tran, "USE_SERVER_AS_PRIMARY", true),
                PrimaryGroupOption = this.GetConfigurationAsInt(conn, tran, "GROUP_PRIORITY_OPTION", 3),
                BalanceSourceOption = this.GetConfigurationAsInt(conn, tran, "STARTING_BALANCE_SOURCE", 1),
                MembershipChangeOption = this.GetConfigurationAsInt(conn, tran, "GROUP_CHANGE_OPTION", 0),
                ExcludeUnlimited = this.GetConfigurationAsBool(conn, tran, "GROUP_EXCLUDE_UNLIMITED", true),
                PrimaryGroupResolutionBalanceID = groupResolutionBalanceID != 0 ? groupResolutionBalanceID : (int?)null,
            }, tran);
        }
    }
}
