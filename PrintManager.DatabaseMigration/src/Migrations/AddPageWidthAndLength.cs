/*
 * Migration 900063 runs one embedded SQL script when upgrading and its paired revert script when
 * downgrading.
 */
namespace PrintManager.DatabaseMigration.Migrations;

using FluentMigrator;

[Migration(900063)]
public class AddPageWidthAndLength : Migration
{
    public override void Down()
    {
        Execute.EmbeddedScript("900063_AddPageWidthAndLengthToView_Revert.sql");
    }

    public override void Up()
    {
        Execute.EmbeddedScript("900063_AddPageWidthAndLengthToView.sql");
    }
}
