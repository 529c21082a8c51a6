/*
 * Creates default printer profiles as version 7. A cost profile is always added, and a pull-print
 * profile is added only when IsLorrobex() returns true. Both profiles use the balance flagged
 * IsDefault, which the version 6 migration sets, and both pass through the same guarded insert.
 */
using System.Data;
using System.Linq;
using Dapper;
using FluentMigrator;
using PrintManager.Common;
using PrintManager.DatabaseMigration.Properties;

namespace PrintManager.DatabaseMigration
{ 

    [Migration(7)]
    public class DefaultPrinterProfiles : ForwardOnlyMigration
    {
        public override void Up()
        {
            Execute.WithConnection(CreateBuiltPrinterObjects);
        }

        void CreateBuiltPrinterObjects(IDbConnection conn, IDbTransaction tran)
        {
            // FirstOrDefault yields 0 when no balance is marked default, and that 0 is then
            // written as the printer's BalanceID.
            var BalanceID = conn.Query<int>("Select BalanceID From Balances WHERE IsDefault=1",null, tran).FirstOrDefault();

            // The guard matches on Type with IsDefault=1, so a rerun adds nothing once a default
            // printer of that type exists. Active is written as 2, ColorCapable and CostModel as
            // 1, and costs as 0.05 mono and 0.10 colour per page.
            const string sqlInsert = @"
if( not exists(select NULL From [dbo].[Printers] where [Type] = @PrinterType AND IsDefault=1 )) BEGIN
INSERT [dbo].[Printers] 

([ServiceID], [Type], [IsDefault],[Active],
 [Condition], [AddedOn], [PrinterName], [ShareName], [IsShared],
 [MonoCostPerUnit], [ColorCostPerUnit], [BalanceID], [ColorCapable], 
 [CostModel], [CostMethod]) 


VALUES (NULL, @PrinterType, 1,2,
	    0, NULL, @Name, NULL, NULL,
	    @DefaultMonoCostPerPage,@DefaultColorCostPerPage, @DefaultBalanceID, 1, 1, @CostMethod)
END
";
            conn.Execute(sqlInsert, new
            {
                Name = Resources.DB_DefaultCostProfile,
                DefaultMonoCostPerPage = 0.05,
                DefaultColorCostPerPage = 0.10,
                DefaultBalanceID = BalanceID,
                PrinterType = PrinterType.CostProfile,
                CostMethod = PrinterCostSettings.PerPage
            }, tran);

            // create a global default pull printer profile in case one is configured
            if (this.IsLorrobex())
            {
                conn.Execute(sqlInsert, new
                {
                    Name = Resources.DB_DefaultPullPrinter,
                    DefaultMonoCostPerPage = 0.05,
                    DefaultColorCostPerPage = 0.10,
                    DefaultBalanceID = BalanceID,
                    PrinterType = PrinterType.PullPrint,
                    CostMethod = PrinterCostSettings.PerPage
                }, tran);
            }
        }
    }
}
