using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900017)]
    public class NewAdminNotificationOptions : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            // Each new email and admin setting takes the current value of its older setting, so
            // behaviour is unchanged after upgrade.
            this.CopyConfiguration("PRINTER_NOTIFY_ENABLED", "PRINTER_NOTIFY_EMAIL", false);
            this.CopyConfiguration("PRINTER_NOTIFY_ENABLED", "PRINTER_NOTIFY_ADMIN", false);

            // The third argument is false in every call here, so each older setting is kept
            // next to its copy.
            this.CopyConfiguration("SERVER_NO_JOB", "SERVER_NO_JOB_NOTIFY_EMAIL", false);
            this.CopyConfiguration("SERVER_NO_JOB", "SERVER_NO_JOB_NOTIFY_ADMIN", false);

            this.CopyConfiguration("SERVER_ERROR_CONDITION", "SERVER_ERROR_NOTIFY_EMAIL", false);
            this.CopyConfiguration("SERVER_ERROR_CONDITION", "SERVER_ERROR_NOTIFY_ADMIN", false);
        }
    }
}
