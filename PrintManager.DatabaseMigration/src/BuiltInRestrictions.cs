/*
 * Seeds the built-in restriction types, each with a default action, as version 5. Up turns on
 * explicit identity inserts for RestrictionActions, runs CreateBuiltInRestrictions on the
 * migration's connection and transaction, and then turns them off again. Each type's numeric value
 * serves as the action's key and also as the Restrictions row's key and default action, so the two
 * rows are paired by the same number. The insert and removal helpers are internal static, so other
 * migrations can add or remove a single built-in restriction the same way.
 */
using System;
using System.Data;
using Dapper;
using FluentMigrator;
using PrintManager.Common;
using PrintManager.DatabaseMigration.Properties;

namespace PrintManager.DatabaseMigration
{

    [Migration(5)]
    public class BuiltInRestrictions : ForwardOnlyMigration
    {
        public override void Up()
        {
            // The insert below supplies RestrictionActionID itself, and the identity column
            // accepts an explicit value only while this is on.
            Execute.Sql("SET IDENTITY_INSERT [dbo].[RestrictionActions] ON");
            Execute.WithConnection(CreateBuiltInRestrictions);
            Execute.Sql("SET IDENTITY_INSERT [dbo].[RestrictionActions] OFF");
        }

        /// <summary>
        /// All eleven types keep the helper's defaults: client popup on, email off and the Rejected
        /// job state.
        /// </summary>
        void CreateBuiltInRestrictions(IDbConnection conn, IDbTransaction tran)
        {
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.JobSize, Resources.DB_JobSizeMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.Title, Resources.DB_TitleMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.PageSize, Resources.DB_PageSizeMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.PageCount, Resources.DB_PageCountMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.JobCost, Resources.DB_JobCostMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.Duplicate, Resources.DB_DuplicateMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.Duplex, Resources.DB_DuplexMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.DayTimes, Resources.DB_DayTimeMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.Copies, Resources.DB_CopiesMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.Color, Resources.DB_ColorMessage);
            AddBuiltInRestrictionAndDefaultMessage(conn, tran, RestrictionType.BlackAndWhite, Resources.DB_BlackAndWhiteMessage);
        }

        internal static void AddBuiltInRestrictionAndDefaultMessage(IDbConnection conn, IDbTransaction tran, RestrictionType Res, string Message, bool SendClientPopup = true, bool SendClientEmail = false,JobState State = JobState.Rejected)
        {
            // Both inserts are guarded by not-exists checks, so a rerun adds nothing for a type
            // already present and leaves its stored message as it is. Dapper sends the enums as
            // integers, so a type with value 3 creates RestrictionActionID 3 and Restrictions row
            // 3 with DefaultActionID 3.
            const string sqlInsert = @"
if( not exists(select NULL From [dbo].[RestrictionActions] where [RestrictionActionID] = @Res )) BEGIN
INSERT [dbo].[RestrictionActions] ([RestrictionActionID], [Message], [JobAction], [SendClientEmail], [SendClientPopup]) VALUES (@Res,@Message, @Action, @SendClientEmail, @SendClientPopup)
END

if( not exists(select NULL From [dbo].[Restrictions] where [RestrictionTypeID] = @Res )) BEGIN
INSERT [dbo].[Restrictions] ([RestrictionTypeID], [RestrictionTypeDescription], [DefaultActionID]) 
VALUES (@Res, @ResDescription, @Res)
END

";
            
            conn.Execute(sqlInsert,
                new { Res, Message,
                    ResDescription = new Described<RestrictionType>(Res).ToString(),
                    Action = State,
                    SendClientEmail,
                    SendClientPopup
                },
                tran);
        }

        /// <summary>
        /// Queues deletes on the given migration and removes the Restrictions row before the action
        /// row it names as its default.
        /// </summary>
        internal static void RemoveBuiltInRestriction(Migration mig, RestrictionType Res)
        {
            mig.Delete.FromTable(@"Restrictions").Row(new { RestrictionTypeID = (int) Res });
            mig.Delete.FromTable(@"RestrictionActions").Row(new { RestrictionActionID = (int) Res });
        }

    }
}
