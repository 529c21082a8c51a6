/*
 * At version 900088, adds a nullable integer DomainID, referencing Domains.DomainID, and a
 * 20-character FQName to Services.
 */
using System;
using FluentMigrator;


namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900088)]
    public class ServiceDomainIDMigration : Migration
    {
        public override void Down()
        {
            // The foreign key is dropped first, because the DomainID column cannot be removed
            // while the constraint still references it.
            Delete.ForeignKey("FK_Services_DomainID_Domains_DomainID").OnTable("Services");
            Delete.Column("DomainID").Column("FQName").FromTable("Services");
        }

        public override void Up()
        {
            // Both columns are nullable, so existing Services rows stay valid without values.
            Alter.Table("Services").AddColumn("DomainID").AsInt32().ForeignKey("FK_Services_DomainID_Domains_DomainID", "Domains", "DomainID").Nullable()
                    .AddColumn("FQName").AsString(20).Nullable();
        }
    }
}
