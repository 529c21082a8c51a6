/*
 * Creates the Updates table and makes Services.ConditionBits a non-null integer that defaults to
 * 0. Down drops only the Updates table and leaves ConditionBits as it is.
 */
using System;
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900012)]
    public class PushUpdatesTable : Migration
    {
        public override void Down()
        {
            Delete.Table("Updates");
        }

        public override void Up()
        {
            Create.Table("Updates")
                .WithColumn("UpdateID").AsInt32().Identity().PrimaryKey().NotNullable()
                .WithColumn("VersionString").AsString(50).NotNullable().Unique()
                .WithColumn("DatabaseVersion").AsInt32().NotNullable()
                .WithColumn("UpdateURL").AsString(1024).NotNullable()
                .WithColumn("UpdateUNC").AsString(1024).NotNullable()
                .WithColumn("Media").AsBinary(int.MaxValue).Nullable();

            // Nulls are cleared first so that the NOT NULL change below can succeed.
            Execute.Sql("Update Services Set ConditionBits = 0 WHERE ConditionBits is NULL");
            Alter.Table("Services").AlterColumn("ConditionBits").AsInt32().NotNullable().WithDefaultValue(0);
        }
    }
}
