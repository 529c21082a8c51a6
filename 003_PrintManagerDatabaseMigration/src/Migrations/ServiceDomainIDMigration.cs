using System;
using FluentMigrator;


namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900088)]
    public class ServiceDomainIDMigration : Migration
    {
        public override void Down()
        {
            Delete.Column("DomainID").Column("FQName").FromTable("Services");
        }

        public override void Up()
        {
            // Both columns are nullable so existing service rows need no value; DomainID must
            // match a Domains row when set.
            Alter.Table("Services").AddColumn("DomainID").AsInt32().ForeignKey("Domains", "DomainID").Nullable()
                    .AddColumn("FQName").AsString(20).Nullable();
        }
    }
}
