/*
 * Migration 900064 gives Users, Printers, GroupOUs, Services and Billings running mono and colour
 * page totals. Up adds two non-null integer columns to each table and seeds them from the Jobs
 * history. It then runs embedded scripts named for three views and the commit and retract job
 * procedures. Down drops the ten columns and runs the matching DOWN scripts.
 */
using FluentMigrator;
using System.Linq;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900064)]
    public class PageCounters : Migration
    {
        public override void Down()
        {
            Delete.Column("MonoPageCount").FromTable("Users");
            Delete.Column("ColorPageCount").FromTable("Users");

            Delete.Column("MonoPageCount").FromTable("Printers");
            Delete.Column("ColorPageCount").FromTable("Printers");

            Delete.Column("MonoPageCount").FromTable("GroupOUs");
            Delete.Column("ColorPageCount").FromTable("GroupOUs");

            Delete.Column("MonoPageCount").FromTable("Services");
            Delete.Column("ColorPageCount").FromTable("Services");

            Delete.Column("MonoPageCount").FromTable("Billings");
            Delete.Column("ColorPageCount").FromTable("Billings");

            // The five DOWN scripts run in the same order as their UP counterparts, after all ten
            // columns are gone.
            Execute.EmbeddedScript("900064_GroupOUView_DOWN.sql");
            Execute.EmbeddedScript("900064_PrinterView_DOWN.sql");
            Execute.EmbeddedScript("900064_UserInformationView_DOWN.sql");
            Execute.EmbeddedScript("900064_CommitJobProc_DOWN.sql");
            Execute.EmbeddedScript("900064_RetractJobProc_DOWN.sql");
        }

        public override void Up()
        {
            // WithDefaultValue(0) together with NotNullable fills every existing row with 0. Rows
            // that no backfill below reaches, such as users with no counted jobs, keep a total of
            // zero.
            Alter.Table("Users")
                .AddColumn("MonoPageCount").AsInt32().WithDefaultValue(0).NotNullable();
            Alter.Table("Users")
                .AddColumn("ColorPageCount").AsInt32().WithDefaultValue(0).NotNullable();

            Alter.Table("Printers")
                .AddColumn("MonoPageCount").AsInt32().WithDefaultValue(0).NotNullable();
            Alter.Table("Printers")
                .AddColumn("ColorPageCount").AsInt32().WithDefaultValue(0).NotNullable();

            Alter.Table("GroupOUs")
                .AddColumn("MonoPageCount").AsInt32().WithDefaultValue(0).NotNullable();
            Alter.Table("GroupOUs")
                .AddColumn("ColorPageCount").AsInt32().WithDefaultValue(0).NotNullable();

            Alter.Table("Services")
                .AddColumn("MonoPageCount").AsInt32().WithDefaultValue(0).NotNullable();
            Alter.Table("Services")
                .AddColumn("ColorPageCount").AsInt32().WithDefaultValue(0).NotNullable();

            Alter.Table("Billings")
                .AddColumn("MonoPageCount").AsInt32().WithDefaultValue(0).NotNullable();
            Alter.Table("Billings")
                .AddColumn("ColorPageCount").AsInt32().WithDefaultValue(0).NotNullable();


            // Each backfill sums pages times copies over jobs whose State is 1 or 8 and that are
            // not retracted, with null counted as 0. For example, one job of 3 mono pages × 2
            // copies and another of 4 mono pages with null Copies give MonoPageCount 6 + 0 = 6.
            Execute.Sql(@"
update Users set 
	Users.MonoPageCount = j.MonoPageCount,
	Users.ColorPageCount = j.ColorPageCount
From 
( 
	select
		UserID,
		sum(isnull(MonoPages,0) * isnull(Copies,0)) as MonoPageCount, 
		sum(isnull(ColorPages,0) * isnull(Copies,0)) AS ColorPageCount
	from Jobs j
		where ([State] = 1 or [State] = 8) and [Retracted] = 0
		group by UserID
) j
where j.UserID=Users.UserID
");

            // GroupOUs is filled twice; this first pass groups jobs by PrimaryGroupID and matches
            // that to GroupOUID.
            Execute.Sql(@"
update GroupOUs set 
	GroupOUs.MonoPageCount = j.MonoPageCount,
	GroupOUs.ColorPageCount = j.ColorPageCount
From 
( 
	select
		PrimaryGroupID,
		sum(isnull(MonoPages,0) * isnull(Copies,0)) as MonoPageCount, 
		sum(isnull(ColorPages,0) * isnull(Copies,0)) AS ColorPageCount
	from Jobs j
		where ([State] = 1 or [State] = 8) and [Retracted] = 0
		group by PrimaryGroupID
) j
where j.PrimaryGroupID=GroupOUs.GroupOUID
");

            // This second pass matches OrganizationalUnitID to GroupOUID and overwrites both
            // columns for any GroupOU row it reaches, so a row matched by both passes ends with
            // the organizational-unit sums.
            Execute.Sql(@"
update GroupOUs set 
	GroupOUs.MonoPageCount = j.MonoPageCount,
	GroupOUs.ColorPageCount = j.ColorPageCount
From 
( 
	select
		OrganizationalUnitID,
		sum(isnull(MonoPages,0) * isnull(Copies,0)) as MonoPageCount, 
		sum(isnull(ColorPages,0) * isnull(Copies,0)) AS ColorPageCount
	from Jobs j
		where ([State] = 1 or [State] = 8) and [Retracted] = 0
		group by OrganizationalUnitID
) j
where j.OrganizationalUnitID=GroupOUs.GroupOUID
");

            Execute.Sql(@"
update Printers set 
	Printers.MonoPageCount = j.MonoPageCount,
	Printers.ColorPageCount = j.ColorPageCount
From 
( 
	select
		PrinterID,
		sum(isnull(MonoPages,0) * isnull(Copies,0)) as MonoPageCount, 
		sum(isnull(ColorPages,0) * isnull(Copies,0)) AS ColorPageCount
	from Jobs j
		where ([State] = 1 or [State] = 8) and [Retracted] = 0
		group by PrinterID
) j
where j.PrinterID=Printers.PrinterID
");

            // Services have no job column here. Each job is inner-joined to its printer and
            // counted under the joined printer's ServiceID, so jobs whose PrinterID matches no
            // printer are left out.
            Execute.Sql(@"
update [Services] set 
	[Services].MonoPageCount = j.MonoPageCount,
	[Services].ColorPageCount = j.ColorPageCount
From 
( 
	select
		ServiceID,
		sum(isnull(MonoPages,0) * isnull(Copies,0)) as MonoPageCount, 
		sum(isnull(ColorPages,0) * isnull(Copies,0)) AS ColorPageCount
	from Jobs j
	join Printers p on p.PrinterID=j.PrinterID
		where ([State] = 1 or [State] = 8) and [Retracted] = 0
		group by ServiceID
) j
where j.ServiceID=[Services].ServiceID
");

            Execute.Sql(@"
update Billings set 
	Billings.MonoPageCount = j.MonoPageCount,
	Billings.ColorPageCount = j.ColorPageCount
From 
( 
	select
		BillingID,
		sum(isnull(MonoPages,0) * isnull(Copies,0)) as MonoPageCount, 
		sum(isnull(ColorPages,0) * isnull(Copies,0)) AS ColorPageCount
	from Jobs j
		where ([State] = 1 or [State] = 8) and [Retracted] = 0
		group by BillingID
) j
where j.BillingID=Billings.BillingID
");

            // The embedded scripts run only after the columns exist and hold their backfilled
            // values.
            Execute.EmbeddedScript("900064_GroupOUView_UP.sql");
            Execute.EmbeddedScript("900064_PrinterView_UP.sql");
            Execute.EmbeddedScript("900064_UserInformationView_UP.sql");
            Execute.EmbeddedScript("900064_CommitJobProc_UP.sql");
            Execute.EmbeddedScript("900064_RetractJobProc_UP.sql");
        }
    }
}
