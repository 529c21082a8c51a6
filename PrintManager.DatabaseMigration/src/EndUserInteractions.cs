/*
 * Seeds the global confirmation, billing and web-print option rows as version 8, each recognised
 * by a NULL printer key. Up runs the three inserts in order on the migration's connection and
 * transaction. Each insert is skipped when a global row already exists, so a rerun creates no
 * duplicates.
 */
using System.Data;
using Dapper;
using FluentMigrator;
using PrintManager.Common;
using PrintManager.DatabaseMigration.Properties;

namespace PrintManager.DatabaseMigration
{
    [Migration(8)]
    public class EndUserInteractions : ForwardOnlyMigration
    {
        public override void Up()
        {
            Execute.WithConnection(CreateDefaultConfirmationOption);
            Execute.WithConnection(CreateDefaultBillingOption);
            Execute.WithConnection(CreateDefaultWebOption);
        }

        private void CreateDefaultConfirmationOption(IDbConnection conn, IDbTransaction tran)
        {
            // The global confirmation row has level 0, no post-confirmation and a timer of 900. A
            // timeout rejects the job, and the no-client action is stored as NotApplicable.
            const string sqlInsert = @"
if( not exists(select NULL From [dbo].[PrinterConfirmationOptions] where [PrinterID] is NULL )) BEGIN

INSERT INTO [PrinterConfirmationOptions]
           ([Level],[PostConfirmation],[Timer],[Message],[TimeoutAction],[NoClientAction],[PrinterID])
     VALUES (0,0,900,@Message,@TimeoutAction,@NoClientAction,NULL)
END ";


            conn.Execute(sqlInsert, 
                        new{  Message =  Resources.DB_DefaultConfirmationMessage, 
                              TimeoutAction = JobState.Rejected,
                              NoClientAction = JobState.NotApplicable},
                        tran);
        }
        private void CreateDefaultBillingOption(IDbConnection conn, IDbTransaction tran)
        {
            // Follows the same pattern as the confirmation default but omits post-confirmation and
            // sets AllowComments to 1.
            const string sqlInsert = @"
if( not exists(select NULL From [dbo].[PrinterBillingOptions] where [PrinterID] is NULL )) BEGIN

INSERT INTO [PrinterBillingOptions]
           ([Level],[Timer],[Message],[TimeoutAction],[NoClientAction],[AllowComments],[PrinterID])
     VALUES (0,900,@Message,@TimeoutAction,@NoClientAction,1,NULL)

END ";


            conn.Execute(sqlInsert,
                new
                {
                    Message = Resources.DB_DefaultBillingMessage,
                    TimeoutAction = JobState.Rejected,
                    NoClientAction = JobState.NotApplicable
                },
                tran);
        }
        
        private void CreateDefaultWebOption(IDbConnection conn, IDbTransaction tran)
        {
            // For web options the global row is the one whose PrinterOverrideID is NULL, and every
            // switch starts off.
            const string sqlInsert = @"
if( not exists(select NULL From [dbo].[PrinterWebOptions] where [PrinterOverrideID] is NULL ) ) BEGIN

INSERT INTO [dbo].[PrinterWebOptions]
           ([AllowWebPrint],[EnforceWindowsSecurity],[HoldAllJobs],[AllowEndUserRelease],[ExpirationSeconds],[PrinterOverrideID])
     VALUES (0,0,0,0,@ExpirationSeconds,NULL)
END ";

            // 24*60*60 = 86400 seconds, one day.
            conn.Execute(sqlInsert, new {ExpirationSeconds = 24*60*60},tran);
        }
    }
}
