/*
 * Up registers four steps, which run in this order on the migration's connection and transaction.
 * The group step stores the group ID returned by InsertNewGroupOU in BuiltInLocalGroupID, and the
 * membership step reads it from there, so the group step must run before it. All steps use domain
 * ID 1.
 */
using System;
using System.Data;
using System.Linq;
using Dapper;
using FluentMigrator;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration
{
    /**
     * This migration will set up the important common data in the database such as the local domain,
     * the BUILTINADMIN and the local users group, and will put the users of the local domain into
     * that group.
     */
    [Migration(3)]
    public class DirectoryInitialize : ForwardOnlyMigration
    {
        private const int BuiltInDomainID = 1;
        /// <summary>
        /// Stays 0 unless CreateLocalGrouping gets an ID back, and 0 makes
        /// SetLocalUsersToLocalGroup do nothing.
        /// </summary>
        private int BuiltInLocalGroupID = 0;

        public override void Up()
        {
            Execute.WithConnection(CreateLocalDomain);
            Execute.WithConnection(CreateLocalGrouping);
            Execute.WithConnection(CreateMasterUser);
            Execute.WithConnection(SetLocalUsersToLocalGroup);
        }

        private void CreateLocalDomain(IDbConnection conn, IDbTransaction tran)
        {
            // IDENTITY_INSERT lets the row take the explicit ID 1. The insert runs only when no
            // domain of Type 0 exists, so an existing local domain is left unchanged.
            string localDomain = @"
SET IDENTITY_INSERT [dbo].[Domains] ON
if( not exists(select NULL From [dbo].[Domains] where [Type] = 0 )) BEGIN
INSERT [dbo].[Domains] ([DomainID], [Type], [DomainName], [Host], [Port], [UseSSL], [BaseDN], [UserDN], [UserPassword], [Filter], [LDAPVersion], [Active], [Priority]) 
VALUES (@BuiltInDomainID, 0, @DomainName, NULL, 389, 0, NULL, NULL, NULL, NULL, 3, 1, 0)
END
SET IDENTITY_INSERT [dbo].[Domains] OFF
";
            // The name is wrapped in angle brackets, for example "< Print Manager Plus >" when
            // IsLorrobex is false.
            var domainName = $"< {(this.IsLorrobex() ? "Track-GreenSaver" : "Print Manager Plus")} >";

            conn.Execute(localDomain, new {DomainName = domainName, BuiltInDomainID}, tran);
        }
        private void CreateMasterUser(IDbConnection conn, IDbTransaction tran)
        {
            // The procedure's return value is taken as the new user's ID, and that user then gets
            // administrator level and UseCustomPassword = 1.
            string createBuilintAdmin = @"
Declare @BUILTINADMIN int
EXEC @BUILTINADMIN = InsertNewUser @Name,@BuiltInDomainID,NULL
Update Users Set [AdminLevel] = @AdminLevel, [UseCustomPassword] = 1 WHERE UserID=@BUILTINADMIN
";

            conn.Execute(createBuilintAdmin, new {Name = Properties.Resources.DB_RootUser, AdminLevel = AdminLevel.Administrator, BuiltInDomainID }, tran);
        }
        
        private void CreateLocalGrouping(IDbConnection conn, IDbTransaction tran)
        {
            string createBuiltinGroup = @"
Declare @BUILTINGROUP int
Exec @BUILTINGROUP = [InsertNewGroupOU] @GroupName, @BuiltInDomainID, @GroupType 

Select @BUILTINGROUP;

";
            // FirstOrDefault gives 0 when no row comes back.
            BuiltInLocalGroupID = conn.Query<int>(createBuiltinGroup, new { GroupName = Properties.Resources.DB_LocalUsers, BuiltInDomainID, GroupType = GroupType.Local }, tran, true).FirstOrDefault();
        }


        private void SetLocalUsersToLocalGroup(IDbConnection conn, IDbTransaction tran)
        {
            if (BuiltInLocalGroupID != 0)
            {
                // Walks the users of domain 1 one at a time in ascending UserID order. Each user
                // gets a membership row only if one is missing, and always has its primary group
                // set to the local group.
                var conditionUsersByCustomer = @"
    DECLARE @CurrentUserID INT SET @CurrentUserID = 0
	-- Iterate over all users
	WHILE (1 = 1) 
	BEGIN  
	  -- Get next customerId
	  SELECT TOP 1 @CurrentUserID = UserID
	  FROM [Users]
	  WHERE UserID > @CurrentUserID AND DomainID = @BuiltInDomainID
	  ORDER BY UserID
	  -- Exit loop if no more customers
	  IF @@ROWCOUNT = 0 BREAK;
	  
	  
	  if not exists ( Select NULL from [UserGroupMemberships] Where UserID=@CurrentUserID AND GroupOUID=@BuiltInLocalGroupID ) begin

		INSERT INTO [UserGroupMemberships]([UserID],[GroupOUID])
			 VALUES (@CurrentUserID,@BuiltInLocalGroupID)

		end

        Update [Users] Set [PrimaryGroupID] = @BuiltInLocalGroupID WHERE [UserID] = @CurrentUserID

	END

";

                conn.Execute(conditionUsersByCustomer, new { BuiltInDomainID, BuiltInLocalGroupID }, tran);
            }
        }
    }
}
