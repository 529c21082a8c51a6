/*
 * Migration 900086 runs the embedded script 900086_RetractJobProc_UP.sql on Up and its _DOWN
 * counterpart on Down. Rolling back therefore relies on the DOWN script undoing the UP one.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900086)]
    public class RetractJobFix2 : Migration
    {
        #region run

        public override void Down()
        {
            Execute.EmbeddedScript("900086_RetractJobProc_DOWN.sql");
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900086_RetractJobProc_UP.sql");           
        }

        #endregion
    }
}
