using System.Linq;
using FluentMigrator;
using PrintManager.DatabaseMigration;

namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// Creates the objects required to ensure user data privacy can be ensured - user data
    /// should be removed from the system when the job is not stored, and optionally
    /// moved to the version table when it is.
    /// </summary>
    [Migration(900078)]
    public class UserPrivacyNoStoreMigration : Migration
    {
        public override void Down()
        {
            // Runs in the reverse order of Up, restoring the retract and commit procedures before
            // ClearUserRecord is dropped.
            Execute.EmbeddedScript("900078_RetractJobProc_DOWN.sql");
            Execute.EmbeddedScript("900078_CommitJobProc_DOWN.sql");
            // The existence check lets Down succeed even when the procedure is missing.
            Execute.Sql(@"
if exists (select * from dbo.sysobjects 
              where id = object_id(N'dbo.ClearUserRecord') and               
              OBJECTPROPERTY(id, N'IsProcedure') = 1)
  exec('drop procedure dbo.ClearUserRecord');
");
            // Uses the same IsLorrobex check as Up, so only installations that got the insert job
            // change are reverted.
            if (this.IsLorrobex())
            {
                Execute.EmbeddedScript("900078_OEM_InsertJob_DOWN.sql");
            }
        }

        public override void Up()
        {
            // ClearUserRecord is created first, ahead of the commit and retract procedure scripts.
            Execute.EmbeddedScript("900078_ClearUserRecord_UP.sql");
            Execute.EmbeddedScript("900078_CommitJobProc_UP.sql");
            Execute.EmbeddedScript("900078_RetractJobProc_UP.sql");
            if (this.IsLorrobex())
            {
                Execute.EmbeddedScript("900078_OEM_InsertJob_UP.sql");
            }
        }
    }
}
