/*
 * Adds a required ShownInAdmin flag to AdminNotifications. New rows default to false, while rows
 * that already exist are set to true. Down drops the column.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900008)]
    public class NotificationsInConsole : Migration
    {
        public override void Down()
        {
            Delete.Column("ShownInAdmin").FromTable("AdminNotifications");
        }

        public override void Up()
        {
            Create.Column("ShownInAdmin").OnTable("AdminNotifications").AsBoolean().WithDefaultValue(false).NotNullable()
                .SetExistingRowsTo(true);
        }
    }
}
