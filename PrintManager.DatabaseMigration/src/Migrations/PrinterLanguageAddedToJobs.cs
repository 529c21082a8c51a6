/*
 * Records the printer language of each job. Up creates a JobLanguageType lookup seeded with
 * PrinterLanguageTypes values and descriptions, adds a Jobs.JobLanguage foreign key column and
 * updates the history report view; Down reverses each step.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using FluentMigrator;
	using PrintManager.Common;

	[Migration( 900053 )]
	public class PrinterLanguageAddedToJobs : Migration
	{
		public override void Down( )
		{
			Delete.ForeignKey( "FK_Jobs_JobLanguageType" ).OnTable( "Jobs" );
			Delete.Column( "JobLanguage" ).FromTable( "Jobs" );
			Delete.Table( "JobLanguageType" );

			Execute.EmbeddedScript( "900053_PrinterLanguageAddedToJobs_HistoryReportView_DOWN.sql" );
		}

		public override void Up( )
		{
			Create.Table( "JobLanguageType" )
				.WithColumn( "JobLanguageTypeID" ).AsInt32( ).PrimaryKey( ).Identity( )
				.WithColumn( "Description" ).AsString( 50 ).NotNullable( );

			foreach( var type in EnumExtensions.GetValues<PrinterLanguageTypes>( ) )
			{
				Insert.IntoTable( "JobLanguageType" )
							.WithIdentityInsert( )
							.Row( new { JobLanguageTypeID = (int)type, Description = type.GetDescription() } );
			}

			// Existing jobs are filled with 45, which must be a seeded PrinterLanguageTypes value
			// for the foreign key to accept it; the next line then changes the default to 0 for
			// rows inserted later.
			Alter.Table( "Jobs" ).AddColumn( "JobLanguage" ).AsInt32( ).NotNullable( ).WithDefaultValue( 45 ).ForeignKey( "FK_Jobs_JobLanguageType", "JobLanguageType", "JobLanguageTypeID" );
			Alter.Column( "JobLanguage" ).OnTable( "Jobs" ).AsInt32( ).NotNullable( ).WithDefaultValue( 0 );
			Execute.EmbeddedScript( "900053_PrinterLanguageAddedToJobs_HistoryReportView_UP.sql" );
		}
	}
}
