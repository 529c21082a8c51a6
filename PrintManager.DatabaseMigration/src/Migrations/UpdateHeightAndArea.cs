/*
 * Up and Down each run one embedded SQL script for migration 900068, named as the view update and
 * its revert.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900068)]
    public class UpdateHeightAndArea : Migration
    {
        public override void Down()
        {
            Execute.EmbeddedScript("900068_UpdateHeightAndAreaInView_Revert.sql");
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900068_UpdateHeightAndAreaInView.sql");
        }
    }
}
