/*
 * Adds the Excluded state to the ActiveType lookup table when no row with its ID exists yet, and
 * Down leaves that row in place.
 */
namespace PrintManager.DatabaseMigration.Migrations
{
	using System.Data;
	using FluentMigrator;
	using PrintManager.Common;
	using Dapper;

	[Migration(900051)]
	public class ActiveTypeFix : Migration
	{
		public override void Down( )
		{
		}

		public override void Up( )
		{
			Execute.WithConnection( AddExcludedActiveType );
		}

		void AddExcludedActiveType( IDbConnection conn, IDbTransaction tran )
		{
			// IDENTITY_INSERT lets the row take the enum's integer value as its key instead of a
			// generated one.
			var sql = @"
if not exists(select NULL from ActiveType Where ActiveTypeID = @Excluded) begin
SET IDENTITY_INSERT ActiveType ON;
insert into ActiveType (ActiveTypeID,Description)
values(@Excluded,@Description)
SET IDENTITY_INSERT ActiveType OFF;
end
";
			conn.Execute( sql, new 
			{
				Excluded = (int)ActiveState.Excluded,
				Description = ActiveState.Excluded.ToString()
			}, tran );
		}
	}
}
