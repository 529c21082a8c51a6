/*
 * Adds an EconomodeType lookup table filled from the Economode enum and ties Jobs.Economode to it
 * with a foreign key. Down drops the key first, because the table cannot be dropped while Jobs
 * still references it.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900038)]
    public class EconomodeTypeConstraint : Migration
    {
        public override void Down()
        {
            Delete.ForeignKey("FK_Jobs_EconomodeType").OnTable("Jobs");
            Delete.Table("EconomodeType");
        }
        public override void Up()
        {
            Create.Table("EconomodeType")
                .WithColumn("EconomodeTypeID")
                    .AsInt32()
                    .PrimaryKey()
                    .Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            // Identity insert keeps each EconomodeTypeID equal to its member's integer value.
            foreach (var item in EnumExtensions.GetValues<Economode>())
                Insert.IntoTable("EconomodeType").WithIdentityInsert().Row(new
                {
                    EconomodeTypeID = (int)item,
                    Description = item,
                });


            // NULLs become 0 first, so the column can then be made non-nullable.
            Update.Table("Jobs").Set(new { Economode = 0 }).Where(new { Economode = (int?)null });


            Alter.Table("Jobs")
                .AlterColumn("Economode")
                    .AsInt32()
                    .NotNullable()
                    .WithDefaultValue(0)
                    .ForeignKey("FK_Jobs_EconomodeType", "EconomodeType", "EconomodeTypeID");
        }
    }
}
