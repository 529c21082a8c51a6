/*
 * Gives web sessions a type: a WebSessionType lookup is seeded from WebSessionTokenType, and
 * WebSessions gets a Type column tied to it by foreign key.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using FluentMigrator;
	using PrintManager.Common;

	[Migration( 900050 )]
	public class WebSessionExpansion : Migration
	{
		public override void Down( )
		{
			Delete.ForeignKey( "FK_WebSessions_WebSessionType" ).OnTable( "WebSessions" );
			Delete.Column( "Type" ).FromTable( "WebSessions" );
			Delete.Table( "WebSessionType" );
		}

		public override void Up( )
		{
			Create.Table( "WebSessionType" )
				.WithColumn( "WebSessionTypeID" ).AsInt32( ).PrimaryKey( ).Identity( )
				.WithColumn( "Description" ).AsString( 50 ).NotNullable( );

			foreach( var type in EnumExtensions.GetValues<WebSessionTokenType>( ) )
			{
				Insert.IntoTable( "WebSessionType" )
							.WithIdentityInsert( )
							.Row( new { WebSessionTypeID = (int)type, Description=type } );
			}

			// The column starts nullable so it can be added to a filled table. Rows get 1 when
			// SessionType is PMPAdminSession and 0 otherwise, before the column becomes not null
			// with the foreign key.
			Create.Column( "Type" ).OnTable( "WebSessions" ).AsInt32( ).Nullable( );

			Update.Table( "WebSessions" ).Set( new { Type = 1 }  ).Where( new { SessionType = "PMPAdminSession" } );
			Update.Table( "WebSessions" ).Set( new { Type = 0 }  ).Where( new { Type = (int?)null  });

			Alter.Table( "WebSessions" ).AlterColumn( "Type" ).AsInt32( ).NotNullable( ).ForeignKey( "FK_WebSessions_WebSessionType", "WebSessionType", "WebSessionTypeID" );
		}
	}
}
