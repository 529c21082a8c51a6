/*
 * Migration 900084 builds the payment schema. It creates lookup tables seeded from enums, a fee
 * table seeded from configuration, the Payments table and three junction tables that link payments
 * to fees, jobs and balance transactions. It also runs embedded scripts, including one that
 * creates the DynanicPaymentReportView procedure. FluentMigrator runs the expressions in Up in the
 * order they are declared, so each foreign key target is created before the table that references
 * it. Down drops the tables in reverse dependency order and reverts the scripts.
 */
using System;
using Dapper;
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;
using PrintManager.Repositories;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900084)]
    public class PaymentFeeScheduleMigration : Migration
    {
        #region run

        /// <summary>
        /// The junction tables go first because they hold foreign keys into Payments, PaymentFees
        /// and others. Payments goes before the lookup tables it references. Reordering these drops
        /// would break on foreign key constraints.
        /// </summary>
        public override void Down()
        {
            Delete.Table("Payments_PaymentFees");
            Delete.Table("Payments_BalanceTransactions");
            Delete.Table("Payments_Jobs");
            Delete.Table("Payments");
            Delete.Table("PaymentFees");
            Delete.Table("PaymentVendors");
            Delete.Table("PaymentFeeTypes");
            Delete.Table("PaymentStatus");

            Execute.EmbeddedScript("900085_IncrementUserBalance_Revert.sql");
            Execute.Sql("DROP Procedure [dbo].[DynanicPaymentReportView]");
        }

        public override void Up()
        {
            // Description is limited to 20 characters, so every PaymentFeeTypes enum description
            // must fit.
            Create.Table("PaymentFeeTypes")
                .WithColumn("PaymentFeeTypeId").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(20).NotNullable();

            // Identity insert writes each enum's integer value as the key. Row ids then match the
            // enum values the code casts to, instead of taking identity-generated numbers.
            foreach (PaymentFeeTypes type in EnumExtensions.GetValues<PaymentFeeTypes>())
            {
                Insert.IntoTable("PaymentFeeTypes")
                    .WithIdentityInsert()
                    .Row(new { PaymentFeeTypeId = (int)type, Description = type.GetDescription() })
                    ;
            }

            Create.Table("PaymentFees")
                .WithColumn("PaymentFeeId").AsInt32().PrimaryKey().Identity()
                .WithColumn("PaymentFeeTypeId").AsInt32().NotNullable().ForeignKey("FK_PaymentFees_PaymentFeeTypeId", "PaymentFeeTypes", "PaymentFeeTypeId")
                .WithColumn("Name").AsString(50).NotNullable()
                .WithColumn("Abbreviation").AsString(5).Nullable()
                .WithColumn("Rate").AsDouble().NotNullable()
                .WithColumn("IsDeleted").AsBoolean().NotNullable().WithDefaultValue(false);

            // Only a positive configured fee gets a row; with none configured, PaymentFees starts
            // empty. The setting is read on the migration's own connection when it runs.
            Execute.WithConnection((conn, tran) =>
            {
                // This falls back to 0.0 when the TransactionFee setting is absent, so no row is
                // inserted. For example, a setting of 0.03 yields one row with Rate 0.03.
                var feeValue = this.GetConfigurationAsDouble(conn, tran, "TransactionFee", 0.0);
                if (feeValue > 0)
                {
                    // PaymentFeeTypeId 1 must be one of the enum values seeded above, or the
                    // foreign key rejects this row.
                    conn.Execute("INSERT INTO [PaymentFees] ([PaymentFeeTypeId],[Name],[Abbreviation],[Rate]) VALUES (1, @Name, @Abbreviation, @Rate)",
                        new { Name = "Transaction Fee", Abbreviation = "TF", Rate = feeValue }, tran);
                }
            });

            // The PaymentVendors and PaymentStatus tables are seeded the same way, with identity
            // insert keyed by the enum values. Payments rows can then use those integers directly
            // as foreign keys.
            Create.Table("PaymentVendors")
                .WithColumn("PaymentVendorId").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            foreach (PaymentVendors vendor in EnumExtensions.GetValues<PaymentVendors>())
            {
                Insert.IntoTable("PaymentVendors")
                    .WithIdentityInsert()
                    .Row(new
                    {
                        PaymentVendorId = (int)vendor,
                        Description = vendor.GetDescription()
                    });
            }

            Create.Table("PaymentStatus")
                .WithColumn("PaymentStatusId").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            foreach (PaymentStatuses status in EnumExtensions.GetValues<PaymentStatuses>())
            {
                Insert.IntoTable("PaymentStatus")
                    .WithIdentityInsert()
                    .Row(new
                    {
                        PaymentStatusId = (int)status,
                        Description = status.GetDescription()
                    });
            }

            // Payments references Users, so the Users table must already exist when this migration
            // runs. Subtotal, FeeTaxTotal and Total are stored as doubles, not as a fixed-point
            // decimal type.
            Create.Table("Payments")
                .WithColumn("PaymentId").AsInt32().PrimaryKey().Identity()
                .WithColumn("PaymentVendorId").AsInt32().NotNullable().ForeignKey("FK_Payments_PaymentVendorId", "PaymentVendors", "PaymentVendorId")
                .WithColumn("TransactionId").AsString(50).Nullable()
                .WithColumn("PaymentStatusId").AsInt32().NotNullable().ForeignKey("FK_Payments_PaymentStatusId", "PaymentStatus", "PaymentStatusId")
                .WithColumn("UserID").AsInt32().NotNullable().ForeignKey("FK_Payments_UserId", "Users", "UserID")
                .WithColumn("Error").AsString(1024).Nullable()
                .WithColumn("PurchaseName").AsString(100).Nullable()
                .WithColumn("PurchaseAccount").AsString(100).Nullable()
                .WithColumn("PaymentTimeUTC").AsDateTime().NotNullable()
                .WithColumn("Subtotal").AsDouble().NotNullable()
                .WithColumn("FeeTaxTotal").AsDouble().NotNullable()
                .WithColumn("Total").AsDouble().NotNullable();

            // Each row records the amount of one fee charged on one payment.
            Create.Table("Payments_PaymentFees")
                .WithColumn("PaymentId").AsInt32().NotNullable().ForeignKey("FK_Payments_PaymentFees_PaymentId", "Payments", "PaymentId")
                .WithColumn("PaymentFeeId").AsInt32().NotNullable().ForeignKey("FK_Payments_PaymentFees_PaymentFeeId", "PaymentFees", "PaymentFeeId")
                .WithColumn("Amount").AsDouble().NotNullable();

            // With the composite key, a payment can carry each fee at most once; a second row for
            // the same pair is rejected.
            Create.PrimaryKey("PK_Payments_PaymentFees")
                .OnTable("Payments_PaymentFees")
                .Columns("PaymentId", "PaymentFeeId")
                .Clustered();

            // This runs at this point in the sequence, after Payments and its fee link table
            // exist. Down reverts it with the matching _Revert script.
            Execute.EmbeddedScript("900085_IncrementUserBalance.sql");

            // This needs an existing Jobs table with a JobID column. The composite key below
            // allows a payment to cover many jobs, but no duplicate payment–job pair.
            Create.Table("Payments_Jobs")
                .WithColumn("PaymentId").AsInt32().NotNullable().ForeignKey("FK_Payments_PaymentsJobs_PaymentId", "Payments", "PaymentId")
                .WithColumn("JobId").AsInt32().NotNullable().ForeignKey("FK_Payments_Jobs_JobsId", "Jobs", "JobID");


            Create.PrimaryKey("PK_Payments_Jobs")
                .OnTable("Payments_Jobs")
                .Columns("PaymentId", "JobId")
                .Clustered();

            // This needs an existing BalanceTransactions table. The composite key allows each
            // payment–transaction pair only once.
            Create.Table("Payments_BalanceTransactions")
                .WithColumn("PaymentId").AsInt32().NotNullable().ForeignKey("FK_Payments_BalanceTransactions_PaymentId", "Payments", "PaymentId")
                .WithColumn("BalanceTransactionID").AsInt32().NotNullable().ForeignKey("FK_Payments_BalanceTransactions_BalanceTransactionID", "BalanceTransactions", "BalanceTransactionID");

            Create.PrimaryKey("PK_Payments_BalanceTransactions")
                .OnTable("Payments_BalanceTransactions")
                .Columns("PaymentId", "BalanceTransactionID")
                .Clustered();

            // This runs last, so the procedure is created after every payment table is in place.
            // Down drops it by name.
            Execute.EmbeddedScript("900085_DynanicPaymentReportView_CREATE.sql");
        }

        #endregion
    }
}
