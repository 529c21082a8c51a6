/*
 * Seeds the default printer exclusions as version 9, each a name matched by driver, display name
 * or port. CreateDefaultPrinterExclusions passes fourteen entries through AddPrinterExclusion,
 * which is internal static so other migrations can reuse it.
 */
using System.Data;
using Dapper;
using FluentMigrator;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration
{

    [Migration(9)]
    public class PrinterExclusions : ForwardOnlyMigration
    {
        public override void Up()
        {
            Execute.WithConnection(CreateDefaultPrinterExclusions);
        }

        void CreateDefaultPrinterExclusions(IDbConnection conn, IDbTransaction tran)
        {
            // Call order would matter only for repeated names, where the last method written wins,
            // but all fourteen names here are different.
            AddPrinterExclusion(conn, tran, "Web Printer for Print Manager Plus", PrinterExclusionMethod.ExcludeByDriver);
            AddPrinterExclusion(conn, tran, "Microsoft Office", PrinterExclusionMethod.ExcludeByDisplayName);
            AddPrinterExclusion(conn, tran, "Adobe PDF", PrinterExclusionMethod.ExcludeByDriver);
            AddPrinterExclusion(conn, tran, "Amyuni", PrinterExclusionMethod.ExcludeByDisplayName);
            AddPrinterExclusion(conn, tran, "CutePDF", PrinterExclusionMethod.ExcludeByDisplayName);
            AddPrinterExclusion(conn, tran, "Microsoft Fax", PrinterExclusionMethod.ExcludeByDriver);
            AddPrinterExclusion(conn, tran, "Fax", PrinterExclusionMethod.ExcludeByDriver);
            AddPrinterExclusion(conn, tran, "Microsoft Shared Fax Drive", PrinterExclusionMethod.ExcludeByDriver);
            AddPrinterExclusion(conn, tran, "Microsoft XPS Document Writer", PrinterExclusionMethod.ExcludeByDriver);
            AddPrinterExclusion(conn, tran, "PDF995", PrinterExclusionMethod.ExcludeByDriver);
            AddPrinterExclusion(conn, tran, "QuickBooks PDF Converter", PrinterExclusionMethod.ExcludeByDriver);
            AddPrinterExclusion(conn, tran, "Send To OneNote", PrinterExclusionMethod.ExcludeByDisplayName);
            AddPrinterExclusion(conn, tran, "WebEx Document Loader", PrinterExclusionMethod.ExcludeByDriver);
            AddPrinterExclusion(conn, tran, "RingCentral", PrinterExclusionMethod.ExcludeByPort);
        }


        internal static void AddPrinterExclusion(IDbConnection conn, IDbTransaction tran, string Exclusion, PrinterExclusionMethod Method)
        {
            // Works as an upsert keyed on the Exclusion text. A missing name is inserted, while an
            // existing row is kept and only its ExclusionMethod is overwritten. Rerunning
            // therefore resets each seeded name to the method passed here and never creates a
            // second row for the same text.
            const string sqlInsert = @"
if( not exists(select NULL From [PrinterExclusions] where [Exclusion] = @Exclusion )) BEGIN
	INSERT [dbo].[PrinterExclusions] ([Exclusion],[ExclusionMethod]) VALUES (@Exclusion,@Method)
END	
else BEGIN
	update [dbo].[PrinterExclusions] SET [ExclusionMethod] = @Method WHERE [Exclusion] = @Exclusion
END
";
            // Method is sent as the enum's integer value.
            conn.Execute(sqlInsert, new {Exclusion, Method}, tran);
        }
    }
}
