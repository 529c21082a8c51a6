/*
 * Creates a PrinterType lookup table from the PrinterType enum and makes Printers.Type a
 * non-nullable foreign key into it, defaulting to 1. Down drops the key before the table it
 * references.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900034)]
    public class PrinterTypeEnumConstraint : Migration
    {
        public override void Down()
        {
            Delete.ForeignKey("FK_Printers_PrinterType").OnTable("Printers");
            Delete.Table("PrinterType");
        }
        public override void Up()
        {
            Create.Table("PrinterType")
                .WithColumn("PrinterTypeID")
                    .AsInt32()
                    .PrimaryKey()
                    .Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            // Identity insert makes each PrinterTypeID equal its member's integer value, so a
            // stored Type of 1 refers to the member whose value is 1.
            foreach (var item in EnumExtensions.GetValues<PrinterType>())
                Insert.IntoTable("PrinterType").WithIdentityInsert().Row(new
                {
                    PrinterTypeID = (int)item,
                    Description = item,
                });

            Alter.Table("Printers")
                .AlterColumn("Type")
                    .AsInt32()
                    .NotNullable()
                    .WithDefaultValue(1)
                    .ForeignKey("FK_Printers_PrinterType", "PrinterType", "PrinterTypeID");
        }
    }
}
