/*
 * Adds three nullable columns to Jobs for collated output, estimated print time and printer error
 * state, then registers a built-in restriction with a default message for each matching
 * RestrictionType through BuiltInRestrictions. The inserts run in Execute.WithConnection on the
 * migration's connection and transaction, bracketed by identity insert on RestrictionActions. Down
 * drops the columns and removes the same three restrictions.
 */
using System;
using System.Data;
using FluentMigrator;
using PrintManager.Common;


namespace PrintManager.DatabaseMigration.Migrations
{
    /// <summary>
    /// Adds the job columns and built in restrictions for collated pages, estimated print time
    /// and printer error state.
    /// </summary>
    [Migration(900080)]
    public class NewRestrictionsMigration : Migration
    {
        public override void Down()
        {
            this.Delete.Column("Collated").FromTable("Jobs");
            this.Delete.Column("EstimatedTimeToPrint").FromTable("Jobs");
            this.Delete.Column("PrinterInError").FromTable("Jobs");
            BuiltInRestrictions.RemoveBuiltInRestriction(this, RestrictionType.Collate);
            BuiltInRestrictions.RemoveBuiltInRestriction(this, RestrictionType.EstimatedTimeToPrint);
            BuiltInRestrictions.RemoveBuiltInRestriction(this, RestrictionType.PrinterError);
    
        }

        public override void Up()
        {

            // These columns are nullable with no default, so every existing job row holds NULL in
            // all three.
            Alter.Table("Jobs").AddColumn("Collated").AsBoolean().Nullable();
            Alter.Table("Jobs").AddColumn("EstimatedTimeToPrint").AsInt32().Nullable();
            Alter.Table("Jobs").AddColumn("PrinterInError").AsBoolean().Nullable();
            
            // Set the identity insert ON so that we can assign the built in restrictions
            this.Execute.Sql("SET IDENTITY_INSERT [dbo].[RestrictionActions] ON");
            // FluentMigrator runs its queued steps in order, so this callback falls between the ON
            // and OFF statements.
            Execute.WithConnection((IDbConnection conn, IDbTransaction tran) =>
            {

                BuiltInRestrictions.AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.Collate, PrintManager.DatabaseMigration.Properties.Resources.DB_CollateMessage, true, false, JobState.Pending);
                BuiltInRestrictions.AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.EstimatedTimeToPrint, PrintManager.DatabaseMigration.Properties.Resources.DB_ETPMessage, true, false, JobState.Pending);
                BuiltInRestrictions.AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.PrinterError, PrintManager.DatabaseMigration.Properties.Resources.DB_PrinterErrorMessage, true, false, JobState.Pending);

            });
            // SQL Server allows IDENTITY_INSERT on for only one table per session, so it is
            // switched off once the three rows are added.
            this.Execute.Sql("SET IDENTITY_INSERT [dbo].[RestrictionActions] OFF");
            
            
      
        }
    }
}
