/*
 * Adds a ServiceType lookup table from the ServiceType enum and points both Services.Type and
 * Services.OverrideType at it with foreign keys. Up fills the table before any column is altered,
 * and clears NULLs from each column before its key is added. Down drops both keys before the
 * shared table.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900035)]
    public class ServiceTypeEnumConstraint : Migration
    {
        public override void Down()
        {
            Delete.ForeignKey("FK_Services_ServiceType").OnTable("Services");
            // Both keys reference ServiceType, so each must be removed before the table is
            // dropped.
            Delete.ForeignKey("FK_Services_ServiceType_OverrideType").OnTable("Services");
            Delete.Table("ServiceType");
        }
        public override void Up()
        {
            Create.Table("ServiceType")
                .WithColumn("ServiceTypeID")
                    .AsInt32()
                    .PrimaryKey()
                    .Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            // Identity insert keeps every ServiceTypeID equal to its member's integer value.
            foreach (var item in EnumExtensions.GetValues<ServiceType>())
                Insert.IntoTable("ServiceType").WithIdentityInsert().Row(new
                {
                    ServiceTypeID = (int)item,
                    Description = item,
                });


            // Rows with no Type are set to 0, so after this they reference ServiceType 0
            // instead of being NULL.
            Update.Table("Services").Set(new { Type = 0 }).Where(new { Type = (int?)null });

            // Type becomes non-nullable; a value with no matching enum member will make this step
            // fail.
            Alter.Table("Services")
                .AlterColumn("Type")
                    .AsInt32()
                    .NotNullable()
                    .WithDefaultValue(0)
                    .ForeignKey("FK_Services_ServiceType", "ServiceType", "ServiceTypeID");

            // OverrideType NULLs are likewise set to 0 and so reference ServiceType 0. The column
            // stays nullable afterwards, so new NULLs are still accepted.
            Update.Table("Services").Set(new { OverrideType = 0 }).Where(new { OverrideType = (int?)null });

            Alter.Table("Services")
                .AlterColumn("OverrideType")
                    .AsInt32()
                    .Nullable()
                    .ForeignKey("FK_Services_ServiceType_OverrideType", "ServiceType", "ServiceTypeID");
        }
    }
}
