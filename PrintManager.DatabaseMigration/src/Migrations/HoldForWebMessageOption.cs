/*
 * Adds a nullable HoldJobMessage column of up to 1024 characters to PrinterWebOptions. It fills
 * the column for existing rows and then runs an embedded script. Down drops only the column.
 */
using System;
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900016)]
    public class HoldForWebMessageOption : Migration
    {
        public override void Down()
        {
            Delete.Column("HoldJobMessage").FromTable("PrinterWebOptions");
        }

        public override void Up()
        {
            // The column is nullable, so it can be added to a table that already has rows before
            // the update below fills them.
            Create.Column("HoldJobMessage").OnTable("PrinterWebOptions").AsString(1024).Nullable();
            // Every existing row gets the formatted default message; the product name passed in
            // depends on IsLorrobex.
            Update.Table("PrinterWebOptions").Set(new { HoldJobMessage = string.Format(Properties.Resources.DB_DefaultHoldForReleaseMessage_Format, (this.IsLorrobex()? "Track-GreenSaver": "Print Manager Plus"))}).AllRows();
            Execute.EmbeddedScript("900016_HoldForWebMessageOption.sql");
        }
    }
}
