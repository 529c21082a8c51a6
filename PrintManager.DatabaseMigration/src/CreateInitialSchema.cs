/*
 * Migration 1 creates the initial database schema by running one embedded SQL script, with no down
 * step.
 */
using Dapper;
using FluentMigrator;

namespace PrintManager.DatabaseMigration
{
    [Migration(1)]
    public class CreateInitialSchema : ForwardOnlyMigration
    {

        public override void Up()
        {
            Execute.EmbeddedScript("0001_DatabaseCreate.sql");
           
        }

    }
}
