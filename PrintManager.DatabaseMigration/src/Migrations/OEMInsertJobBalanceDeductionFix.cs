using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// The job-insert procedure is changed only where IsLorrobex holds. Up and Down use the same
    /// check, so only databases that received the change get it reverted.
    /// </summary>
    [Migration(900071)]
    public class OEMInsertJobBalanceDeductionFix : Migration
    {
        public override void Up()
        {
            if (this.IsLorrobex())
            {
                Execute.EmbeddedScript("900071_OEM_InsertJob_UP.sql");
            }
        }

        public override void Down()
        {
            if (this.IsLorrobex())
            {
                Execute.EmbeddedScript("900071_OEM_InsertJob_DOWN.sql");
            }
        }
    }
}
