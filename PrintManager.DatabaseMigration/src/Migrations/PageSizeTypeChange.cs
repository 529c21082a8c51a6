/*
 * Converts PageSizes.Type to a boolean IsDefault column and back, copying the values with SQL.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900033)]
    public class PageSizeTypeChange : Migration
    {
        public override void Up()
        {
            Alter.Table("PageSizes").AddColumn("IsDefault").AsBoolean().WithDefaultValue(false).NotNullable();

            // Type 0 maps to true and Type 1 to false. Any other Type keeps the default false.
            Execute.Sql(@"
Update PageSizes Set IsDefault=1 WHERE Type=0
Update PageSizes Set IsDefault=0 WHERE Type=1
");

            Delete.Column("Type").FromTable("PageSizes");

        }
        public override void Down()
        {
            Alter.Table("PageSizes").AddColumn("Type").AsInt32().WithDefaultValue(1).Nullable();

            // Example: a row with Type 2 leaves Up as IsDefault 0 and comes back here as Type 1.
            Execute.Sql($@"
Update PageSizes Set Type=1 WHERE IsDefault=0
Update PageSizes Set Type=0 WHERE IsDefault=1
");

            Delete.Column("IsDefault").FromTable("PageSizes");
        }
    }
}
