/*
 * Adds a nullable Language column of up to five characters to UserScheduledReports, so existing
 * rows get null, and Down drops the column.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using FluentMigrator;

	[Migration( 900055L )]
	public class AddLanguageToScheduledReports : Migration
	{
		public override void Down( )
		{
			Delete.Column( "Language" ).FromTable( "UserScheduledReports" );
		}

		public override void Up( )
		{
			Alter.Table( "UserScheduledReports" ).AddColumn( "Language" ).AsString( 5 ).Nullable( );
		}
	}
}
