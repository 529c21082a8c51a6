/*
 * Adds a RuleLogicType lookup table seeded from the RuleLogic enum and makes Rules.AppliedLogic a
 * non-null foreign key into it; Down drops the key before the table it references.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// RuleLogicType Table Constraint
    /// </summary>
    [Migration(900029)]
    public class RuleLogicConstraint : Migration
    {
        public override void Up()
        {
            Create.Table("RuleLogicType")
                .WithColumn("RuleLogicTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            foreach (RuleLogic rlt in EnumExtensions.GetValues<RuleLogic>())
            {
                // Identity insert lets each row's ID be the enum's integer value, matching what
                // AppliedLogic already stores.
                Insert.IntoTable("RuleLogicType")
                    .WithIdentityInsert()
                    .Row(new
                    {
                        RuleLogicTypeID = (int)rlt,
                        Description = rlt
                    });
            }

            // No null cleanup comes before this, so it requires every AppliedLogic value to be
            // non-null and present in RuleLogicType.
            Alter.Table("Rules")
               .AlterColumn("AppliedLogic").AsInt32().NotNullable().ForeignKey("FK_Rules_RuleLogicType", "RuleLogicType", "RuleLogicTypeID");
        }

        public override void Down()
        {
            Delete.ForeignKey("FK_Rules_RuleLogicType").OnTable("Rules");
            Delete.Table("RuleLogicType");
        }
    }
}
