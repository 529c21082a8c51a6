/*
 * Fills null BudgetUsed values in GroupOUs with 0.0, then makes the column a non-null double that
 * defaults to 0.0.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900015)]
    public class BudgetDeductionFix : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.Sql("Update GroupOUs SET [BudgetUsed]=0.0 WHERE [BudgetUsed] is null");
            // This only works after the update above, because any remaining null would stop the
            // NOT NULL change.
            Alter.Column("BudgetUsed").OnTable("GroupOUs").AsDouble().NotNullable().WithDefaultValue(0.0);
        }
    }
}
