/*
 * Adds a nullable integer LastKnownLicenseLevel column to the _DB_STATS table; Down drops it along
 * with any stored value.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using FluentMigrator;

	[Migration(900058)]
	public class LastKnownLicenseLevel : Migration
	{
		public override void Down( )
		{
			Delete.Column( "LastKnownLicenseLevel" ).FromTable( "_DB_STATS" );
		}

		public override void Up( )
		{
			Alter.Table( "_DB_STATS" ).AddColumn( "LastKnownLicenseLevel" ).AsInt32( ).Nullable();
		}
	}
}
