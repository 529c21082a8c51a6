/*
 * Turns the Active column of nine tables into a foreign key onto a new ActiveType lookup table
 * whose rows mirror the ActiveState enum. Up creates and seeds that table first, then alters each
 * column to a non-null int with default 1 and attaches the key. FluentMigrator runs the
 * expressions in the order they are declared, so the seeded IDs exist before any key is checked
 * against existing rows. Down drops the nine keys before the table they point at, and restores a
 * boolean type only on Balances.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using Dapper;
    using FluentMigrator;
    using FluentMigrator.Runner.Extensions;
    using PrintManager.Common;

    [Migration(900024)]
    public class ActiveTypeEnumConstraint : Migration
    {
        private const string FK_Balance_ActiveType = "FK_Balances_ActiveType";

        private const string FK_Billing_ActiveType = "FK_Billings_ActiveType";

        private const string FK_Domain_ActiveType = "FK_Domains_ActiveType";

        private const string FK_GroupOu_ActiveType = "FK_GroupOUs_ActiveType";

        private const string FK_PageSize_ActiveType = "FK_PageSizes_ActiveType";

        private const string FK_Printer_ActiveType = "FK_Printers_ActiveType";

        private const string FK_Rule_ActiveType = "FK_Rules_ActiveType";

        private const string FK_Service_ActiveType = "FK_Services_ActiveType";

        private const string FK_User_ActiveType = "FK_Users_ActiveType";

        private const string TableName = "ActiveType";

        public override void Up()
        {
            Create.Table(TableName)
                .WithColumn("ActiveTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            foreach (var value in EnumExtensions.GetValues<ActiveState>())
            {
                // Identity insert makes each row's ID equal the enum member's integer value. For
                // example, a member that casts to 1 gets ActiveTypeID 1, which is also the default
                // every Active column receives below.
                Insert.IntoTable(TableName).WithIdentityInsert().Row(new
                {
                    ActiveTypeID = (int)value,
                    Description = value
                });
            }

            // SQL Server refuses to change a column's type while a default constraint depends on
            // it, so the existing Balances default is removed before the new one is added.
            Delete.DefaultConstraint().OnTable("Balances").OnColumn("Active");
            Alter.Table("Balances").AlterColumn("Active").AsInt32().NotNullable()
                .WithDefaultValue(1).ForeignKey(FK_Balance_ActiveType, TableName, "ActiveTypeID");

            Alter.Table("Billings").AlterColumn("Active").AsInt32().NotNullable()
                .WithDefaultValue(1).ForeignKey(FK_Billing_ActiveType, TableName, "ActiveTypeID");

            Alter.Table("Domains").AlterColumn("Active").AsInt32().NotNullable()
                .WithDefaultValue(1).ForeignKey(FK_Domain_ActiveType, TableName, "ActiveTypeID");

            // Existing nulls are set to 0 before the column becomes non-null, because otherwise
            // the alter fails on those rows. The foreign key then needs 0 to be among the seeded
            // ActiveTypeID values.
            Update.Table("GroupOUs").Set(new { Active = 0 }).Where(new { Active = (int?)null });
            Alter.Table("GroupOUs").AlterColumn("Active").AsInt32().NotNullable()
                .WithDefaultValue(1).ForeignKey(FK_GroupOu_ActiveType, TableName, "ActiveTypeID");

            Alter.Table("PageSizes").AlterColumn("Active").AsInt32().NotNullable()
                .WithDefaultValue(1).ForeignKey(FK_PageSize_ActiveType, TableName, "ActiveTypeID");

            // Printers, like GroupOUs and Users, gets the null-to-0 backfill. The other six tables
            // are altered without one, so a null Active in any of them makes the non-null alter
            // fail.
            Update.Table("Printers").Set(new { Active = 0 }).Where(new { Active = (int?)null });
            Alter.Table("Printers").AlterColumn("Active").AsInt32().NotNullable()
                .WithDefaultValue(1).ForeignKey(FK_Printer_ActiveType, TableName, "ActiveTypeID");

            Alter.Table("Rules").AlterColumn("Active").AsInt32().NotNullable()
                .WithDefaultValue(1).ForeignKey(FK_Rule_ActiveType, TableName, "ActiveTypeID");

            Alter.Table("Services").AlterColumn("Active").AsInt32().NotNullable()
                .WithDefaultValue(1).ForeignKey(FK_Service_ActiveType, TableName, "ActiveTypeID");

            Update.Table("Users").Set(new { Active = 0 }).Where(new { Active = (int?)null });
            Alter.Table("Users").AlterColumn("Active").AsInt32().NotNullable()
                .WithDefaultValue(1).ForeignKey(FK_User_ActiveType, TableName, "ActiveTypeID");
        }

        public override void Down()
        {
            // The keys go first because the ActiveType table cannot be dropped while foreign keys
            // still reference it.
            Delete.ForeignKey(FK_Balance_ActiveType).OnTable("Balances");
            Delete.ForeignKey(FK_Billing_ActiveType).OnTable("Billings");
            Delete.ForeignKey(FK_Domain_ActiveType).OnTable("Domains");
            Delete.ForeignKey(FK_GroupOu_ActiveType).OnTable("GroupOUs");
            Delete.ForeignKey(FK_PageSize_ActiveType).OnTable("PageSizes");
            Delete.ForeignKey(FK_Printer_ActiveType).OnTable("Printers");
            Delete.ForeignKey(FK_Rule_ActiveType).OnTable("Rules");
            Delete.ForeignKey(FK_Service_ActiveType).OnTable("Services");
            Delete.ForeignKey(FK_User_ActiveType).OnTable("Users");

            Delete.Table(TableName);

            // Only Balances goes back to boolean, again after dropping its default so the type
            // change is allowed. The other eight Active columns keep their int type and default.
            Delete.DefaultConstraint().OnTable("Balances").OnColumn("Active");
            Alter.Table("Balances").AlterColumn("Active").AsBoolean().NotNullable();
        }
    }
}
