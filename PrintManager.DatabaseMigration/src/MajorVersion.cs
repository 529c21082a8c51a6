/*
 * Under the MajorVersion profile, copies the current Version in _DB_STATS into LastVersion. It
 * then sets Version to the highest migration number in VersionInfo and SchemaLastUpdated to the
 * latest apply time.
 */
using System;
using System.Data;
using Dapper;
using FluentMigrator;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration
{
    [Profile("MajorVersion")]
    public class MajorVersion : ForwardOnlyMigration
    {
        public override void Up()
        {
            Execute.WithConnection(SetMajorVersion);
        }

        private void SetMajorVersion(IDbConnection conn, IDbTransaction tran)
        {
            string setMajorVersion = @"
Update [_DB_STATS] Set [LastVersion] = [Version];

Update [_DB_STATS] Set 
[Version] = (Select Top 1 [Version] FROM VersionInfo Order BY [Version] DESC), 
[SchemaLastUpdated] = (Select Top 1 [AppliedOn] FROM VersionInfo Order BY [AppliedOn] DESC)
";

            conn.Execute(setMajorVersion, null, tran);
        }
    }
}
