/*
 * Builds a RestrictionSourceType lookup table from the RestrictionSource enum and links
 * Jobs.RestrictionSource to it by a foreign key. Down removes the key, then the table.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900036)]
    public class RestrictionSourceTypeConstraint : Migration
    {
        public override void Down()
        {
            Delete.ForeignKey("FK_Jobs_RestrictionSourceType").OnTable("Jobs");
            Delete.Table("RestrictionSourceType");
        }
        public override void Up()
        {
            Create.Table("RestrictionSourceType")
                .WithColumn("RestrictionSourceTypeID")
                    .AsInt32()
                    .PrimaryKey()
                    .Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            foreach (var item in EnumExtensions.GetValues<RestrictionSource>())
            {
                // None and Mapi get no lookup row, so existing jobs holding either value would
                // block the key added below.
                if (item.In(RestrictionSource.None, RestrictionSource.Mapi))
                    continue;

                Insert.IntoTable("RestrictionSourceType").WithIdentityInsert().Row(new
                {
                    RestrictionSourceTypeID = (int)item,
                    Description = item,
                });
            }

            // The column stays nullable, and a foreign key accepts NULL, so jobs without a
            // restriction source remain valid.
            Alter.Table("Jobs")
                .AlterColumn("RestrictionSource")
                    .AsInt32()
                    .Nullable()
                    .ForeignKey("FK_Jobs_RestrictionSourceType", "RestrictionSourceType", "RestrictionSourceTypeID");
        }
    }
}
