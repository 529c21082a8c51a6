/*
 * Migration 900085 widens EmailSettings.Password to VARCHAR(1024) and inserts one fixed Payments
 * row for vendor 1 and status 0. It relies on migration 900084 having already created Payments.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;
using PrintManager.Repositories;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900085)]
    public class PaymentFeeReportingMigration : Migration
    {
        #region run

        public override void Down()
        {
           
        }

        public override void Up()
        {
            Execute.Sql("ALTER TABLE EmailSettings ALTER COLUMN Password VARCHAR (1024)");

            // The row takes the first UserId that dbo.Users returns. With no users, @anyUserId is
            // NULL and the insert fails on the non-nullable UserID column.
            Execute.Sql(@"
declare @anyUserId int set @anyUserId = (select top 1 UserId from dbo.Users)

insert into
	dbo.Payments
(
   PaymentVendorId,
   PaymentStatusId,
   UserId,
   Error,
   PaymentTimeUTC,
   Subtotal,
   FeeTaxTotal,
   Total


)
values
(
	1,	--PayPal
	0,  --Status
	@anyUserId,	--MasterId (Probably)
	'Because twelve is the oddest even number',
	'1983-07-25 21:20:00.00',
	11,
	12,
	23
)
");
        }

        #endregion
    }
}
