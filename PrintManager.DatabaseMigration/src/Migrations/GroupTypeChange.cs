/*
 * Replaces the integer Type column of GroupOUs with an IsOU flag, and Down reverses it; both then
 * rerun embedded scripts for the views and InsertNewGroupOU. Each direction adds the new column,
 * fills it from the old one in the migration's transaction, and drops the old column last.
 */
using System.Data;
using Dapper;
using FluentMigrator;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900040)]
    public class GroupTypeChange : Migration
    {
        public override void Down()
        {
            //Add the OU Type
            Alter.Table("GroupOUs").AddColumn("Type").AsInt32().NotNullable().WithDefaultValue((int)GroupType.ADGroup);

            //Update the Group Type to the correct type.
            Execute.WithConnection((IDbConnection conn, IDbTransaction tran) =>
            {
                // Statements run in order, so a later match wins: an OU in a BuiltIn domain first
                // gets ADOU, then Local. Rows matching none keep the ADGroup default.
                string sql = @"
Update GroupOUs SET [Type] = @ADOU WHERE IsOU=1
Update GroupOUs SET GroupOUs.[Type] = @Local FROM GroupOUs INNER JOIN Domains ON GroupOUs.DomainID = Domains.DomainID WHERE Domains.[Type]=@BuiltIn
Update GroupOUs SET GroupOUs.[Type] = @ADGroup FROM GroupOUs INNER JOIN Domains ON GroupOUs.DomainID = Domains.DomainID WHERE Domains.[Type] in (@ActiveDirectory, @LDAP) AND IsOU=0
";
                conn.Execute(sql, new
                {
                    ADOU = (int)GroupType.ADOU,
                    Local = (int)GroupType.Local,
                    ADGroup = (int)GroupType.ADGroup,
                    BuiltIn = (int)Domain.Types.BuiltIn,
                    ActiveDirectory = (int)Domain.Types.ActiveDirectory,
                    LDAP = (int)Domain.Types.LDAP,
                }, tran);
            
            });



            // Removed only after the update above, which reads IsOU to rebuild Type.
            Delete.Column("IsOU").FromTable("GroupOUs");


            Execute.EmbeddedScript("900040_InsertNewGroupOU_DOWN.sql");
            Execute.EmbeddedScript("900040_GroupOUView_DOWN.sql");
            Execute.EmbeddedScript("900040_UserInformationView_DOWN.sql");
        }

        public override void Up()
        {
            //Add the IsOU bool
            Alter.Table("GroupOUs").AddColumn("IsOU").AsBoolean().WithDefaultValue(false).NotNullable();

            //Update the IsOU flag to the correct state.
            Execute.WithConnection((IDbConnection conn, IDbTransaction tran) =>
            {

                // Every existing Type maps to a flag; only ADOU rows become OUs, all others are
                // cleared.
                string sql = @"
Update GroupOUs Set IsOU=1 WHERE Type = @ADOU
Update GroupOUs Set IsOU=0 WHERE Type <> @ADOU
";

                conn.Execute(sql, new
                {
                    ADOU = GroupType.ADOU,
                }, tran);
            });

            // Type is lost here, so Down can only rebuild it from IsOU and the domain types.
            Delete.Column("Type").FromTable("GroupOUs");

            Execute.EmbeddedScript("900040_GroupOUView.sql");
            Execute.EmbeddedScript("900040_UserInformationView.sql");
            Execute.EmbeddedScript("900040_InsertNewGroupOU_UP.sql");

        }


    }
}
