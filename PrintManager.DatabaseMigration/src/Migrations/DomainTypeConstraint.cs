/*
 * Creates a DomainType lookup table seeded from the Domain.Types enum, with IDs equal to the
 * members' integer values. It turns Domains.Type into a non-null int with default 0 and a foreign
 * key onto that table. Down drops the key, then the table.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
    using FluentMigrator;
    using FluentMigrator.Runner.Extensions;
    using PrintManager.Common;

    [Migration(900026)]
    public class DomainTypeConstraint : Migration
    {
        private const string FK_Domain_DomainType = "FK_Domains_DomainType";

        private const string TableName = "DomainType";

        public override void Up()
        {
            Create.Table(TableName)
                .WithColumn("DomainTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            foreach (var value in EnumExtensions.GetValues<Domain.Types>())
            {
                Insert.IntoTable(TableName).WithIdentityInsert().Row(new { DomainTypeID = (int)value, Description = value });
            }

            // Inserts that omit Type get 0, and the key accepts 0 only if it is one of the seeded
            // Domain.Types values.
            Alter.Table("Domains")
                .AlterColumn("Type").AsInt32().NotNullable().WithDefaultValue(0)
                .ForeignKey(FK_Domain_DomainType, TableName, "DomainTypeID");
        }

        public override void Down()
        {
            // The key must go before the table it references; the column keeps its int type and
            // default.
            Delete.ForeignKey(FK_Domain_DomainType).OnTable("Domains");
            Delete.Table(TableName);
        }
    }
}
