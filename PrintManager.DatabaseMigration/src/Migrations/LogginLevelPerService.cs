/*
 * Adds a per-service log level: a LogLevelType lookup table seeded from the LogLevel enum, and a
 * Services.LogLevel column with a foreign key to it.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using FluentMigrator;
	using PrintManager.Common;

	[Migration( 900052 )]
	public class LogginLevelPerService : Migration
	{
		public override void Down( )
		{
			Delete.ForeignKey( "FK_Services_LogLevelType" ).OnTable( "Services" );
			Delete.Column( "LogLevel" ).FromTable( "Services" );
			Delete.Table( "LogLevelType" );
		}

		public override void Up( )
		{
			Create.Table( "LogLevelType" )
				.WithColumn( "LogLevelTypeID" ).AsInt32( ).PrimaryKey( ).Identity( )
				.WithColumn( "Description" ).AsString( 50 ).NotNullable( );

			foreach( var type in EnumExtensions.GetValues<LogLevel>( ) )
			{
				Insert.IntoTable( "LogLevelType" )
							.WithIdentityInsert( )
							.Row( new { LogLevelTypeID = (int)type, Description=type } );
			}

			// Existing services get the default 2, which must be one of the seeded LogLevel values
			// for the foreign key to accept it.
			Alter.Table( "Services" ).AddColumn( "LogLevel" ).AsInt32( ).NotNullable( ).WithDefaultValue( 2 ).ForeignKey( "FK_Services_LogLevelType", "LogLevelType", "LogLevelTypeID" );
		}
	}
}
