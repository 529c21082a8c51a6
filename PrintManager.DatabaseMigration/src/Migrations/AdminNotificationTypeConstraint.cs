/*
 * Adds an AdminNotificationType lookup table seeded from the AdminNotificationType enum and makes
 * AdminNotifications.Type a non-null int foreign key onto it. Down removes the key and then the
 * table.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
    using FluentMigrator;
    using FluentMigrator.Runner.Extensions;
    using PrintManager.Common;

    /// <summary>
    /// Runs after 900024 and before 900026's domain step, going by migration number.
    /// </summary>
    [Migration(900025)]
    public class AdminNotificationTypeConstraint : Migration
    {
        private const string FK_AdminNotification_AdminNotificationType = "FK_AdminNotifications_AdminNotificationType";

        private const string TableName = "AdminNotificationType";

        public override void Up()
        {
            Create.Table(TableName)
                .WithColumn("AdminNotificationTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            foreach (var value in EnumExtensions.GetValues<AdminNotificationType>())
            {
                // Identity insert keeps each ID equal to the enum member's integer value, so the
                // key added below accepts exactly those Type values.
                Insert.IntoTable(TableName).WithIdentityInsert().Row(new { AdminNotificationTypeID = (int)value, Description = value });
            }

            // No default is set here, unlike the Active columns, so every insert into
            // AdminNotifications must supply Type.
            Alter.Table("AdminNotifications").AlterColumn("Type").AsInt32().NotNullable()
                .ForeignKey(FK_AdminNotification_AdminNotificationType, TableName, "AdminNotificationTypeID");
        }

        public override void Down()
        {
            // Type stays a non-null int after Down; only the key and the lookup table are removed.
            Delete.ForeignKey(FK_AdminNotification_AdminNotificationType).OnTable("AdminNotifications");

            Delete.Table(TableName);
        }
    }
}
