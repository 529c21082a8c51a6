/*
 * Adds two flags to MembershipRules: UseLocalWhenDCUnreachable, defaulting to true, and
 * HandleDisabledAccountsAsOrphans, defaulting to false. Up then replaces the user information view
 * with the 900043 script.
 */
using FluentMigrator;

using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900043)]
    public class NewMembershipRules : Migration
    {
        public override void Down()
        {
            Delete.Column("UseLocalWhenDCUnreachable").FromTable("MembershipRules");
            Delete.Column("HandleDisabledAccountsAsOrphans").FromTable("MembershipRules");

            // Down recreates the view from the earlier 900041 script instead of dropping it.
            Execute.EmbeddedScript("900041_UserInformationView_UP.sql");
        }

        public override void Up()
        {
            Alter.Table("MembershipRules").AddColumn("UseLocalWhenDCUnreachable").AsBoolean().NotNullable().WithDefaultValue(true);
            Alter.Table("MembershipRules").AddColumn("HandleDisabledAccountsAsOrphans").AsBoolean().NotNullable().WithDefaultValue(false);

            Execute.EmbeddedScript("900043_UserInformationView_UP.sql");
        }

    }
}
