using FluentMigrator;
using PrintManager.DatabaseMigration;

namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// Adds a new option to direct how to resolve a nested group
    /// </summary>
    [Migration(900073)]
    public class AddNestedGroupOption : Migration
    {
        public override void Down()
        {
            
            // Dropping the column loses every per-rule setting; running Up again resets all rules
            // to 1.
            Delete.Column("TraverseNestedGroupLevel").FromTable("MembershipRules");
        }

        public override void Up()
        {
            // Existing rules get 1 through the default, so NotNullable can be applied to rows
            // already in the table.
            Alter.Table("MembershipRules").AddColumn("TraverseNestedGroupLevel").AsInt32().NotNullable().WithDefaultValue(1);
            
        }
    }
}
