/*
 * Adds a BalanceTransactionType lookup table seeded from the BalanceTransactionType enum and binds
 * BalanceTransactions.Type to it with a non-null foreign key; Down drops the key, then the table.
 */
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// BalanceTransactionType Table Constraint
    /// </summary>
    [Migration(900028)]
    public class BalanceTransactionTypeConstraint : Migration
    {
        public override void Up()
        {
            Create.Table("BalanceTransactionType")
                .WithColumn("BalanceTransactionTypeID").AsInt32().PrimaryKey().Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            // IDs are written explicitly under identity insert, so each row's key equals the
            // enum's integer value already stored in Type.
            foreach (BalanceTransactionType btt in EnumExtensions.GetValues<BalanceTransactionType>())
            {
                Insert.IntoTable("BalanceTransactionType")
                    .WithIdentityInsert()
                    .Row(new
                    {
                        BalanceTransactionTypeID = (int)btt,
                        Description = btt
                    });
            }

            // No null cleanup runs before this alter, so it succeeds only if every existing Type
            // value is non-null and has a matching lookup row.
            Alter.Table("BalanceTransactions")
               .AlterColumn("Type").AsInt32().NotNullable().ForeignKey("FK_BalanceTransactions_BalanceTransactionType", "BalanceTransactionType", "BalanceTransactionTypeID");
        }

        public override void Down()
        {
            Delete.ForeignKey("FK_BalanceTransactions_BalanceTransactionType").OnTable("BalanceTransactions");
            Delete.Table("BalanceTransactionType");
        }
    }
}
