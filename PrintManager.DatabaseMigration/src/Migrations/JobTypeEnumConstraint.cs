/*
 * Adds a JobType lookup table seeded from the JobType enum and resets null Jobs.JobType values to
 * 0. It then makes that column non-null with default 0 and a foreign key to the lookup; Down drops
 * the key and then the table.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// JobType Table Constraint
    /// </summary>
    [Migration(900031)]
    public class JobTypeEnumConstraint : Migration
    {
        public override void Up()
        {
            Create.Table("JobType")
                .WithColumn("JobTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            foreach (JobType jt in EnumExtensions.GetValues<JobType>())
            {
                // IDs are set explicitly under identity insert, so they equal the enum integers
                // held in Jobs.JobType.
                Insert.IntoTable("JobType")
                    .WithIdentityInsert()
                    .Row(new
                    {
                        JobTypeID = (int)jt,
                        Description = jt
                    });
            }

            // Nulls must be cleared before the non-null alter, and 0 also has to exist in the
            // lookup table for the key to be created.
            Update.Table("Jobs")
                .Set(new
                {
                    JobType = 0
                })
                .Where(new
                {
                    JobType = (int?)null
                });

            Alter.Table("Jobs")
                .AlterColumn("JobType").AsInt32().NotNullable().WithDefaultValue(0)
                .ForeignKey("FK_Jobs_JobType", "JobType", "JobTypeID");
        }

        public override void Down()
        {
            Delete.ForeignKey("FK_Jobs_JobType").OnTable("Jobs");
            Delete.Table("JobType");
        }
    }
}
