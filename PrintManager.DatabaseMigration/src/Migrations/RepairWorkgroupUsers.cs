/*
 * Uses Dapper inside FluentMigrator's connection to give each built-in-domain user who has no
 * QuotaSourceID their PrimaryGroupID as quota source.
 */
using System;
using System.Data;
using Dapper;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900009)]
    public class RepairWorkgroupUsers : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.WithConnection(FixWorkgroupUsers);
        }
        internal void FixWorkgroupUsers(IDbConnection conn, IDbTransaction tran)
        {
            var cmd = @"
Update Users Set QuotaSourceID=PrimaryGroupID FROM Users
INNER JOIN Domains ON Domains.DomainID=Users.DomainID AND Domains.[Type] = @BuiltIn
WHERE QuotaSourceID is NULL
    ";

            // Passing tran keeps the update inside the migration's transaction. The domain type is
            // bound as @BuiltIn, and users who already have a QuotaSourceID are not touched.
            conn.Execute(cmd, param: new { BuiltIn = PrintManager.Common.Domain.Types.BuiltIn},tran);
        }
    }
}
