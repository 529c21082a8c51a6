using FluentMigrator;


namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// Ensure there is adequate space for the OAuth key, correction for existing customers.
    /// No down method as per most ALTER statements.
    /// </summary>
    [Migration(900083)]
    public class EmailSettingLengthFixMigration : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            // Rows that already hold a password keep their value. Down is empty, so the new length
            // stays after a rollback.
            this.Execute.Sql("ALTER TABLE EmailSettings ALTER COLUMN Password VARCHAR (1024)");
        }
    }
}
