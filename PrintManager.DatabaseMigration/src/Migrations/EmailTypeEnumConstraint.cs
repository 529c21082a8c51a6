/*
 * Replaces the free integer in EmailSettings.Authentication with a foreign key to a new
 * EmailAuthenticationType table built from the EmailAuthentication enum, and removes the
 * ServerType column. Down drops the key and the table, then adds ServerType back as a nullable
 * integer without its former values.
 */
using System.Linq;
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900032)]
    public class EmailTypeEnumConstraint : Migration
    {
        public override void Down()
        {
            // The key has to go before the table it points at.
            Delete.ForeignKey("FK_EmailSettings_EmailAuthenticationType").OnTable("EmailSettings");
            Delete.Table("EmailAuthenticationType");

            Alter.Table("EmailSettings").AddColumn("ServerType").AsInt32().Nullable().WithDefaultValue(0);
        }
        public override void Up()
        {
            Delete.Column("ServerType").FromTable("EmailSettings");

            Create.Table("EmailAuthenticationType")
                .WithColumn("EmailAuthenticationTypeID")
                    .AsInt32()
                    .PrimaryKey()
                    .Identity()
                .WithColumn("Description").AsString(50).NotNullable();

            // None and Mapi get no lookup row, so an Authentication value equal to either one
            // cannot satisfy the key added below. The other members keep IDs equal to their
            // integer values.
            foreach (var item in EnumExtensions.GetValues<EmailAuthentication>().Where(t => t != EmailAuthentication.None && t != EmailAuthentication.Mapi))
                Insert.IntoTable("EmailAuthenticationType").WithIdentityInsert().Row(new
                {
                    EmailAuthenticationTypeID = (int)item,
                    Description = item,
                });

            Alter.Table("EmailSettings")
                .AlterColumn("Authentication")
                    .AsInt32()
                    .NotNullable()
                    .WithDefaultValue(0)
                    .ForeignKey("FK_EmailSettings_EmailAuthenticationType", "EmailAuthenticationType", "EmailAuthenticationTypeID");
        }
    }
}
