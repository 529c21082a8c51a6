/*
 * Registers the Microsoft Print to PDF printer as excluded, matched by display name, through the
 * shared PrinterExclusions helper; Down does not remove the exclusion.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using FluentMigrator;
	using System.Data;
	using Common;

	[Migration(900054L)]
	public class ExcludeMicrosoftPDF : Migration
	{
		public override void Down()
		{
		}

		public override void Up()
		{
			Execute.WithConnection( CreateMSPDFPrinterExclusion );
		}

		void CreateMSPDFPrinterExclusion( IDbConnection conn, IDbTransaction tran )
		{
			PrinterExclusions.AddPrinterExclusion( conn, tran, "Microsoft Print to PDF", PrinterExclusionMethod.ExcludeByDisplayName);
		}
	}
}
