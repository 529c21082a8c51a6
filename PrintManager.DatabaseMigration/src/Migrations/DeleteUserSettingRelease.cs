/*
 * Deletes every UserReportSettings row whose Report is 'Release' when migration 900069 is applied.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900069)]
    public class DeleteUserSettingRelease : Migration
    {
        public override void Up()
        {
            Execute.Sql(@"DELETE FROM dbo.UserReportSettings WHERE Report = 'Release'");
        }

        public override void Down()
        {
        }
    }
}
