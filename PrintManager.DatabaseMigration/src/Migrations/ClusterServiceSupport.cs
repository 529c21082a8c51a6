/*
 * Adds cluster details to Services: a required IsCluster flag that defaults to false, and an
 * optional PhysicalNode name of up to 100 characters. Down removes both columns.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900047)]
    public class ClusterServiceSupport : Migration
    {
        public override void Down()
        {
            Delete.Column("IsCluster").FromTable("Services");
            Delete.Column("PhysicalNode").FromTable("Services");
        }

        public override void Up()
        {
            Create.Column("IsCluster").OnTable("Services").AsBoolean().WithDefaultValue(0).NotNullable();
            Create.Column("PhysicalNode").OnTable("Services").AsString(100).Nullable();
        }
    }
}
