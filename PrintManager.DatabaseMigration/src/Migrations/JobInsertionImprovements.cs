/*
 * Migration 900061 adds indexes through embedded scripts; when IsLorrobex holds, it also reloads
 * OEM_InsertJob and adds a Printers index, and Down drops only that Printers index.
 */
namespace PrintManager.DatabaseMigration.Migrations;

using FluentMigrator;

[Migration(900061)]
public class JobInsertionImprovements : Migration
{
    public override void Down()
    {
        // The sys.indexes check lets Down succeed when Up skipped the IsLorrobex branch and never
        // created the index.
        Execute.Sql(@"
if  exists ( select * from sys.indexes 
			 where object_id = OBJECT_ID(N'[dbo].[Printers]') 
			 and name = N'IX_Printers_Serial_OEM')
	drop index IX_Printers_Serial_OEM on dbo.Printers;
go
");
    }

    public override void Up()
    {
        if (this.IsLorrobex())
        {
            Execute.EmbeddedScript("OEM_InsertJob.sql");
            Execute.EmbeddedScript("900061_IX_Printers_Serial_OEM.sql");
        }

        Execute.EmbeddedScript("900061_IX_Domains_DomainName.sql");
        Execute.EmbeddedScript("900061_IX_PageSizes_Dimensions.sql");
        Execute.EmbeddedScript("900061_IX_Users_GUID.sql");
        Execute.EmbeddedScript("900061_IX_Users_UserName.sql");
    }
}
