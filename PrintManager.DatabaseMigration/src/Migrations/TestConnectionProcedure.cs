/*
 * Drops any existing dbo.TestConnection procedure and recreates it so that it selects a single
 * NULL from _DB_STATS.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900021)]
    public class TestConnectionProcedure : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            // The GO separators split the script into batches, because SQL Server requires CREATE
            // PROC to be the first statement in its batch.
            Execute.Sql(@"
IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[TestConnection]') AND type in (N'P', N'PC'))
DROP PROCEDURE [dbo].[TestConnection]
GO

CREATE PROC [dbo].[TestConnection]
AS Select Top 1 NULL FROM _DB_STATS;
GO


");
        }
    }
}
