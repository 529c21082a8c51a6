/*
 * Up gives Users and Jobs a non-nullable InitializationRequired column defaulting to false,
 * installs five OEM procedures under IsLorrobex, then runs the 900060 view and trigger scripts.
 * Down drops those procedures and both columns, then reloads the view from its 900058 script.
 */
namespace PrintManager.DatabaseMigration.Migrations;

using FluentMigrator;

/// <summary>
/// Adds InitializationRequired to Users and Jobs; edition-specific procedures are installed only
/// when IsLorrobex holds.
/// </summary>
[Migration(900060)]
public class UserInitialization : Migration
{
    public override void Down()
    {
        // Down calls RemoveProcedure for all five names whatever IsLorrobex returns, so it does
        // not check which branch Up took.
        this.RemoveProcedure("OEM_GetUser");
        this.RemoveProcedure("OEM_GetDomain");
        this.RemoveProcedure("OEM_GetDevice");
        this.RemoveProcedure("OEM_GetPageSizeByDimensions");
        this.RemoveProcedure("OEM_InsertJob");

        Delete.Column("InitializationRequired")
            .FromTable("Users");

        Delete.Column("InitializationRequired")
            .FromTable("Jobs");

        Execute.EmbeddedScript("UserInformationView_900058.sql");
    }

    public override void Up()
    {
        // The false default fills rows that already exist, which adding a NotNullable column to a
        // populated table requires.
        Alter.Table("Users")
            .AddColumn("InitializationRequired")
            .AsBoolean()
            .NotNullable()
            .WithDefaultValue(false);

        Alter.Table("Jobs")
            .AddColumn("InitializationRequired")
            .AsBoolean()
            .NotNullable()
            .WithDefaultValue(false);

        if (this.IsLorrobex())
        {
            Execute.EmbeddedScript("OEM_GetDomainProc.sql");
            Execute.EmbeddedScript("OEM_GetUser.sql");
            Execute.EmbeddedScript("OEM_GetDeviceProc.sql");
            Execute.EmbeddedScript("OEM_GetPageSizeByDimensions.sql");
            Execute.EmbeddedScript("OEM_InsertJob.sql");
        }

        Execute.EmbeddedScript("UserInformationView_900060.sql");

        Execute.EmbeddedScript("JobUpdate_Trigger_900060.sql");
    }
}
