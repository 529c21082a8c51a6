/*
 * Makes PrinterWebOptions.ExpirationSeconds a required integer that defaults to 86400 seconds,
 * which is one day.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;
using FluentMigrator.Builders.Execute;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900010)]
    public class ExpiredJobTimer : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            // Zero is handled the same as null here. A row with 0 gets 86400 seconds, so every row
            // has a usable value before NOT NULL is applied.
            Execute.Sql("Update PrinterWebOptions Set ExpirationSeconds = (60*60*24) WHERE ExpirationSeconds is null OR ExpirationSeconds = 0");
            Alter.Column("ExpirationSeconds").OnTable("PrinterWebOptions").AsInt32().NotNullable().WithDefaultValue(60 * 60 * 24);
        }
    }
}
