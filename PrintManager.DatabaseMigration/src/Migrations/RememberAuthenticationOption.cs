/*
 * Adds a required integer AllowRememberPassword column to PrinterConfirmationOptions, with default
 * 0 so existing rows are filled; Down drops it.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using FluentMigrator;

	[Migration(900057)]
	public class RememberAuthenticationOption : Migration
	{
		public override void Down( )
		{
			Delete.Column( "AllowRememberPassword" ).FromTable( "PrinterConfirmationOptions" );
		}

		public override void Up( )
		{
			Alter.Table( "PrinterConfirmationOptions" ).AddColumn( "AllowRememberPassword" ).AsInt32( ).WithDefaultValue( 0 ).NotNullable();
		}
	}
}
