using System;
using System.Linq;
using FluentMigrator;
using PrintManager.DatabaseMigration;

namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// migration to store legacy md5 based checksums
    /// </summary>
    [Migration(900077)]
    public class MD5_LegacyHashStore : Migration
    {
        /// <summary>
        /// Removes the column holding the legacy hashes
        /// </summary>
        public override void Down()
        {
            // Dropping the column discards any stored legacy hashes, and Up cannot restore them.
            Delete.Column("SignatureHash").FromTable("_DB_STATS");
        }

        /// <summary>
        /// Adds a column to store the FBCache and initial Database query hash from legacy
        /// 50MC installations
        /// </summary>
        public override void Up()
        {
            // Fixed length of 8 characters, nullable because existing rows have no stored hash.
            Alter.Table("_DB_STATS").AddColumn("SignatureHash").AsFixedLengthString(8).Nullable();           
        }
    }
}
