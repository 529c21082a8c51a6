/*
 * When the PreviousVersion profile runs, reads LastVersion from the top row of _DB_STATS into the
 * runner's context. The nullable query gives null when no row exists. Nothing is stored unless
 * ApplicationContext is a PMMigrationContext.
 */
using System.Data;
using System.Linq;
using Dapper;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.InitialMigration
{

    [Profile("PreviousVersion")]
    public class PreviousVersion : ForwardOnlyMigration
    {
        public override void Up()
        {
            Execute.WithConnection(SetPreviousVersion);
        }

        void SetPreviousVersion(IDbConnection conn, IDbTransaction tran)
        {
            if (PMMigrationRunner.ApplicationContext is PMMigrationRunner.PMMigrationContext)
            {
                (PMMigrationRunner.ApplicationContext as PMMigrationRunner.PMMigrationContext).PreviousVersion = conn.Query<int?>(
                        "Select Top 1 [LastVersion] FROM _DB_STATS ", null, tran)
                    .FirstOrDefault();
            }
        }
    }
}
