/*
 * Migration 900065 adds a non-null UseGroupOURestrictions flag to Users, true for existing and new
 * rows, then runs a user-information view script. Down drops the column, then runs the matching
 * DOWN script.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900065)]
    public class UserMembershipRestrictionOverride : Migration
    {
        public override void Down()
        {
            Delete.Column("UseGroupOURestrictions").FromTable("Users");
            Execute.EmbeddedScript("900065_UserInformationView_DOWN.sql");
        }

        public override void Up()
        {
            Alter.Table("Users")
                .AddColumn("UseGroupOURestrictions").AsBoolean().WithDefaultValue(true).NotNullable();

            Execute.EmbeddedScript("900065_UserInformationView_UP.sql");
        }
    }
}
