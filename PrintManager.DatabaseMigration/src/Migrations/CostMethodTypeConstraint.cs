/*
 * Backs the CostMethod integer columns of Jobs and Printers with foreign keys to a new
 * CostMethodType lookup table filled from PrinterCostSettings. Up must create and fill the table
 * before the columns are altered, since each key needs its target rows. Down drops both keys
 * before the table they reference.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900037)]
    public class CostMethodTypeConstraint : Migration
    {
        public override void Down()
        {
            Delete.ForeignKey("FK_Jobs_CostMethodType").OnTable("Jobs");
            Delete.ForeignKey("FK_Printers_CostMethodType").OnTable("Printers");
            Delete.Table("CostMethodType");
        }
        public override void Up()
        {
            Create.Table("CostMethodType")
                .WithColumn("CostMethodTypeID")
                    .AsInt32()
                    .PrimaryKey()
                    .Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            // Identity insert lets each row take an explicit ID, so every CostMethodTypeID equals
            // its enum member's integer value.
            foreach (var item in EnumExtensions.GetValues<PrinterCostSettings>())
                Insert.IntoTable("CostMethodType").WithIdentityInsert().Row(new
                {
                    CostMethodTypeID = (int)item,
                    Description = item,
                });


            // Any existing CostMethod value that has no lookup row makes this step fail.
            Alter.Table("Jobs")
                .AlterColumn("CostMethod")
                    .AsInt32()
                    .NotNullable()
                    .WithDefaultValue(0)
                    .ForeignKey("FK_Jobs_CostMethodType", "CostMethodType", "CostMethodTypeID");
            Alter.Table("Printers")
                .AlterColumn("CostMethod")
                    .AsInt32()
                    .NotNullable()
                    .WithDefaultValue(0)
                    .ForeignKey("FK_Printers_CostMethodType", "CostMethodType", "CostMethodTypeID");
        }
    }
}
