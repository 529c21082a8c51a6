/*
 * An empty migration whose version, 900000, is the baseline that Program will not downgrade below.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration
{

    [Migration(900000)]
    public class InitialDatabase : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
        }
    }
}
