/*
 * Sets TotalCost to 0 for jobs with a negative cost, or with all page counts zero and a cost above
 * 1000000. Down cannot restore the old costs.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900045)]
    public class RepairBadCosts : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.Sql(@"
Update Jobs Set TotalCost=0.0 WHERE
 (ColorPages = 0 AND MonoPages = 0 AND Pages = 0 AND TotalPages = 0 AND TotalCost > 1000000) OR TotalCost < 0
");
        }
    }
}
