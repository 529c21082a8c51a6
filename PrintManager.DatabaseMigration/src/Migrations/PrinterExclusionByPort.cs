/*
 * Version 900007 adds a nullable integer Type column to PrinterExclusions with a default of 0 and
 * seeds two exclusions with ExclusionMethod 1. Down removes both.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{

    [Migration(900007)]
    public class PrinterExclusionByPort : Migration
    {
        public override void Down()
        {
            // Rows are matched on ExclusionMethod alone, so every row with method 1 is deleted,
            // not only the two seeded here.
            Delete.FromTable("PrinterExclusions").Row(new{ ExclusionMethod = 1});

            Delete.Column("Type").FromTable("PrinterExclusions");
        }

        public override void Up()
        {
            Create.Column("Type").OnTable("PrinterExclusions").AsInt32().WithDefaultValue(0).Nullable().SetExistingRowsTo(0);

            Insert.IntoTable("PrinterExclusions").Row(new {Exclusion= "TPVM:", Type = 0, ExclusionMethod = 1});
            Insert.IntoTable("PrinterExclusions").Row(new { Exclusion = "NVV7:", Type = 0, ExclusionMethod = 1 });

        }
    }
}
