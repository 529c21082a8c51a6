/*
 * Migration 900067 adds to Domains a nullable AliasID that references DomainID in the same table,
 * so a row may point at another domain or at none. Down removes the foreign key before the column
 * it constrains.
 */
using FluentMigrator;
using System;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900067)]
    public class DomainAlias : Migration
    {
        public override void Down()
        {
            Delete.ForeignKey("FK_Domains_AliasID_DomainID").OnTable("Domains");
            Delete.Column("AliasID").FromTable("Domains");

        }

        public override void Up()
        {
            Alter.Table("Domains")
                .AddColumn("AliasID")
                .AsInt32()
                .Nullable()
                .ForeignKey("FK_Domains_AliasID_DomainID","Domains", "DomainID");
            
        }
    }
}
