/*
 * Creates a JobStateActionType lookup table with one row per JobState enum value and makes six
 * integer columns reference it: Jobs.State, the NoClientAction and TimeoutAction columns of
 * PrinterBillingOptions and PrinterConfirmationOptions, and RestrictionActions.JobAction. For each
 * column, an update first replaces nulls with a fallback value. Only then is the column altered to
 * non-null with a foreign key, because the alter would fail on rows still holding null. The
 * fallback is 1 for NoClientAction, 2 for TimeoutAction and 0 elsewhere, and it equals the column
 * default wherever a default is set. Down drops all six keys before the table.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// JobStateActionType Table Constraint
    /// </summary>
    [Migration(900027)]
    public class JobStateActionTypeConstraint : Migration
    {
        public override void Up()
        {
            // Table

            Create.Table("JobStateActionType")
                .WithColumn("JobStateActionTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            // Entries

            foreach (JobState jst in EnumExtensions.GetValues<JobState>())
            {
                // Identity insert lets each row's ID equal the JobState integer value, so the
                // integers already stored in the six columns resolve to lookup rows.
                Insert.IntoTable("JobStateActionType")
                    .WithIdentityInsert()
                    .Row(new
                    {
                        JobStateActionTypeID = (int)jst,
                        Description = jst
                    });
            }

            // Jobs.State gets no default, so its nulls become 0. The foreign key added next
            // succeeds only if 0 and every other stored state have a row in JobStateActionType.
            Update.Table("Jobs")
                .Set(new
                {
                    State = 0
                })
                .Where(new
                {
                    State = (int?)null
                });

            // Add Foreign Keys

            Alter.Table("Jobs")
                .AlterColumn("State").AsInt32().NotNullable()
                .ForeignKey("FK_Jobs_JobStateActionType", "JobStateActionType", "JobStateActionTypeID");

            // Null NoClientAction settings become 1, the same value the column default supplies
            // for new rows after the alter.
            Update.Table("PrinterBillingOptions")
                .Set(new
                {
                    NoClientAction = 1
                })
                .Where(new
                {
                    NoClientAction = (int?)null
                });

            Alter.Table("PrinterBillingOptions")
                .AlterColumn("NoClientAction").AsInt32().NotNullable().WithDefaultValue(1).NotNullable()
                .ForeignKey("FK_PrinterBillingOptions_JobStateActionType_NoClientAction", "JobStateActionType", "JobStateActionTypeID");

            // This runs after the NoClientAction alter but touches only TimeoutAction. Its nulls
            // become 2 to match that column's default of 2.
            Update.Table("PrinterBillingOptions")
                .Set(new
                {
                    TimeoutAction = 2
                })
                .Where(new
                {
                    TimeoutAction = (int?)null
                });

            Alter.Table("PrinterBillingOptions")
                .AlterColumn("TimeoutAction").AsInt32().NotNullable().WithDefaultValue(2).NotNullable()
                .ForeignKey("FK_PrinterBillingOptions_JobStateActionType_TimeoutAction", "JobStateActionType", "JobStateActionTypeID");

            // This is the same null-to-1 step as for PrinterBillingOptions, repeated for the
            // confirmation options table.
            Update.Table("PrinterConfirmationOptions")
                .Set(new
                {
                    NoClientAction = 1
                })
                .Where(new
                {
                    NoClientAction = (int?)null
                });

            Alter.Table("PrinterConfirmationOptions")
                .AlterColumn("NoClientAction").AsInt32().NotNullable().WithDefaultValue(1).NotNullable()
                .ForeignKey("FK_PrinterConfirmationOptions_JobStateActionType_NoClientAction", "JobStateActionType", "JobStateActionTypeID");

            Update.Table("PrinterConfirmationOptions")
                .Set(new
                {
                    TimeoutAction = 2
                })
                .Where(new
                {
                    TimeoutAction = (int?)null
                });

            Alter.Table("PrinterConfirmationOptions")
                .AlterColumn("TimeoutAction").AsInt32().NotNullable().WithDefaultValue(2).NotNullable()
                .ForeignKey("FK_PrinterConfirmationOptions_JobStateActionType_TimeoutAction", "JobStateActionType", "JobStateActionTypeID");

            // Nulls get 0 here, matching the default set on the column below.
            Update.Table("RestrictionActions")
                .Set(new
                {
                    JobAction = 0
                })
                .Where(new
                {
                    JobAction = (int?)null
                });

            Alter.Table("RestrictionActions")
                .AlterColumn("JobAction").AsInt32().NotNullable().WithDefaultValue(0).NotNullable()
                .ForeignKey("FK_RestrictionActions_JobStateActionType", "JobStateActionType", "JobStateActionTypeID");

        }

        public override void Down()
        {

            // All six keys must be removed first, because JobStateActionType cannot be dropped
            // while any column still references it.
            Delete.ForeignKey("FK_Jobs_JobStateActionType").OnTable("Jobs");
            Delete.ForeignKey("FK_PrinterBillingOptions_JobStateActionType_NoClientAction").OnTable("PrinterBillingOptions");
            Delete.ForeignKey("FK_PrinterBillingOptions_JobStateActionType_TimeoutAction").OnTable("PrinterBillingOptions");
            Delete.ForeignKey("FK_PrinterConfirmationOptions_JobStateActionType_NoClientAction").OnTable("PrinterConfirmationOptions");
            Delete.ForeignKey("FK_PrinterConfirmationOptions_JobStateActionType_TimeoutAction").OnTable("PrinterConfirmationOptions");
            Delete.ForeignKey("FK_RestrictionActions_JobStateActionType").OnTable("RestrictionActions");

            // Only Jobs.State is made nullable again here; once its key is gone, the lookup table
            // can be dropped.
            Alter.Table("Jobs").AlterColumn("State").AsInt32().Nullable();

            Delete.Table("JobStateActionType");
        }
    }
}
