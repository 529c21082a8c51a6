using System.Linq;
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;


namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// Adds TLS settings to the email configuration options via the table EmailSettings and email setting types
    /// Adds TLS 1.0, and TLS 1.1 as options
    /// can also downgrade to remove the column
    /// </summary>
    [Migration(900079)]
    public class TLSSupportMigration : Migration
    {
        public override void Down()
        {

            // The inserted EmailAuthenticationType rows are not removed by Down.
            Delete.Column("TLS").FromTable("EmailSettings");           
        }

        public override void Up()
        {
            // Only the TLS 1.0 and 1.1 values are inserted here; other enum values are left to
            // other migrations.
            foreach (EmailAuthentication email in Common.EnumExtensions.GetValues<EmailAuthentication>().Where(t => t == EmailAuthentication.TLSSSL10 || t == EmailAuthentication.TLSSSL11))
            {
                // Identity insert keeps each type's id equal to its enum value; rows 900032 already
                // inserted are skipped.
                Execute.WithConnection((conn, tran) => Dapper.SqlMapper.Execute(conn, @"
if not exists(select NULL from EmailAuthenticationType where EmailAuthenticationTypeID = @Id) begin
SET IDENTITY_INSERT EmailAuthenticationType ON;
insert into EmailAuthenticationType (EmailAuthenticationTypeID, Description) values (@Id, @Description)
SET IDENTITY_INSERT EmailAuthenticationType OFF;
end", new { Id = (int)email, Description = email.ToString() }, tran));
            }
      

            // Existing rows get Anonymous, while rows inserted later default to PlainText.
            Alter.Table("EmailSettings").AddColumn("TLS").AsInt32().WithDefaultValue( (int)EmailAuthentication.PlainText).SetExistingRowsTo( (int)EmailAuthentication.Anonymous); 
        }

    }
}
