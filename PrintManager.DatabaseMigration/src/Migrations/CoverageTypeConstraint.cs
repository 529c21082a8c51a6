/*
 * Turns Jobs.Coverage into a foreign key to a new CoverageType lookup table seeded from the
 * Coverage enum; Down drops the key, then the table.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900039)]
    public class CoverageTypeConstraint : Migration
    {
        public override void Down()
        {
            // Dropped first, as CoverageType cannot be deleted while Jobs still references it.
            Delete.ForeignKey("FK_Jobs_CoverageType").OnTable("Jobs");
            Delete.Table("CoverageType");
        }

        public override void Up()
        {
            Create.Table("CoverageType")
                .WithColumn("CoverageTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Value").AsString(50).NotNullable()
                .WithColumn("Description").AsString(50).Nullable();

            foreach (Coverage value in EnumExtensions.GetValues<Coverage>())
            {
                // Identity insert keeps each key equal to the enum integer, e.g. value 2 becomes
                // CoverageTypeID 2, matching stored Coverage numbers.
                Insert.IntoTable("CoverageType").WithIdentityInsert().Row(new
                {
                    CoverageTypeID = (int)value,
                    Value = value,
                    Description = value.GetDescription()
                });
            }
            Alter.Table("Jobs").AlterColumn("Coverage").AsInt32().Nullable().ForeignKey("FK_Jobs_CoverageType", "CoverageType", "CoverageTypeID");

        }
    }
}
