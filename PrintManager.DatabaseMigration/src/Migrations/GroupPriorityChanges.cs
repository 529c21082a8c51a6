using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900041)]
    public class GroupPriorityChanges : Migration
    {
        public override void Down()
        {
            //Add the priority group back to the Users table.
            Alter.Table("Users").AddColumn("PrimaryGroupID").AsInt32()
                      .Nullable().ForeignKey("FK_Users_GroupOUs_PrimaryGroupID", "GroupOUs", "GroupOUID");

            //Update the list of users to have the primary group set from the membership table.
            Execute.Sql("Update Users Set PrimaryGroupID =\r\n( select top 1 GroupOUID FROM UserGroupMemberships WHERE UserGroupMemberships.UserID=Users.UserID AND UserGroupMemberships.IsPrimary=1 )");

            //Delete the columns from the UserGroupMemberships
            Delete.Column("IsPrimary").FromTable("UserGroupMemberships");
            // Only IsPrimary carries back into Users. ADPrimary values are lost on rollback.
            Delete.Column("ADPrimary").FromTable("UserGroupMemberships");

            Execute.EmbeddedScript("900041_UserInformationView_DOWN.sql");

            Execute.EmbeddedScript("900041_GroupMembership_PrimaryOnly_DOWN.sql");
        }

        public override void Up()
        {
            //Create the IsPrimary and ADPrimary column in the UserGroupMembership table.
            Alter.Table("UserGroupMemberships").AddColumn("ADPrimary").AsBoolean().WithDefaultValue(false).NotNullable();
            Alter.Table("UserGroupMemberships").AddColumn("IsPrimary").AsBoolean().WithDefaultValue(false).NotNullable();

            //Update the new IsPrimary field.
            Execute.Sql(@"Update UserGroupMemberships SET IsPrimary=1 FROM UserGroupMemberships
INNER JOIN Users ON Users.UserID = UserGroupMemberships.UserID AND Users.PrimaryGroupID = UserGroupMemberships.GroupOUID");

            //Delete the priority group from the Users table.
            Delete.ForeignKey("FK_Users_GroupOUs_PrimaryGroupID").OnTable("Users");
            // The foreign key must be deleted before its column can be dropped.
            Delete.Column("PrimaryGroupID").FromTable("Users");

            Execute.EmbeddedScript("900041_UserInformationView_UP.sql");

            Execute.EmbeddedScript("900041_GroupMembership_PrimaryOnly_UP.sql");
            
        }
    }
}
