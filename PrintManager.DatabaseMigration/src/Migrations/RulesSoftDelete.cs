/*
 * Adds an integer Active column to Rules. It defaults to 1 for both existing and new rows, and
 * then an embedded script runs. Down drops the column.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900020)]
    public class RulesSoftDelete : Migration
    {
        public override void Down()
        {
            Delete.Column("Active").FromTable("Rules");
        }

        public override void Up()
        {
            Alter.Table("Rules").AddColumn("Active").AsInt32().NotNullable().WithDefaultValue(1);
            Execute.EmbeddedScript("900020_RulesSoftDelete.sql");
        }
    }
}
