/*
 * Migration 900014 has an empty Up and an empty Down, so applying it changes nothing in the
 * schema.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900014)]
    public class MockUpgrade : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
        }
    }
}
