/*
 * Turns Users.AdminLevel into a checked reference. A new AdminLevelType lookup table is filled
 * with one row per AdminLevel enum value. Null levels on existing users are reset to 0, and the
 * column is then made non-null with default 0 and tied to the lookup by a foreign key. Down
 * removes only the key and the table.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// AdminLevelType Table Constraint
    /// </summary>
    [Migration(900030)]
    public class AdminLevelConstraint : Migration
    {
        public override void Up()
        {
            Create.Table("AdminLevelType")
                .WithColumn("AdminLevelTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            // Each row's ID is forced to the enum's integer value with identity insert on, so a
            // stored level such as 3 matches lookup row 3.
            foreach (AdminLevel adt in EnumExtensions.GetValues<AdminLevel>())
            {
                Insert.IntoTable("AdminLevelType")
                    .WithIdentityInsert()
                    .Row(new
                    {
                        AdminLevelTypeID = (int)adt,
                        Description = adt
                    });

            }

            // Clean up existing bad data

            Update.Table("Users")
                .Set(new
                {
                    AdminLevel = 0
                })
                .Where(new
                {
                    AdminLevel = (int?)null
                });

            Alter.Table("Users")
                .AlterColumn("AdminLevel").AsInt32().NotNullable().WithDefaultValue(0)
                .ForeignKey("FK_Users_AdminLevelType", "AdminLevelType", "AdminLevelTypeID");
        }

        public override void Down()
        {
            // The key must be removed before the table, because a table cannot be dropped while a
            // key still references it.
            Delete.ForeignKey("FK_Users_AdminLevelType").OnTable("Users");
            Delete.Table("AdminLevelType");
        }
    }
}
