/*
 * Writes imported print-management data into the database with Dapper. Each method opens its own
 * connection from the base class, runs parameterised SQL or a stored procedure, and passes the
 * transaction given at construction. Most Get*ID methods look up a row and insert it when missing,
 * returning its identity, or 0 when nothing comes back. The Update*Settings methods run their own
 * UPDATE first. They then call shared helpers on the same connection; the helpers delete a
 * record's existing restriction, page-cost, group and option rows and insert fresh ones from the
 * imported object. Admin-right and page-cost imports resolve foreign keys through the helper
 * collections the constructor builds with this repository.
 */
using Dapper;
using NLog;
using PrintManager.Common;
using PrintManager.Net35.PMP8Import;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrintManager.Repositories
{
    /// <summary>
    /// Holds the optional transaction and a set of helper collections built around this instance.
    /// Every query in the class goes through GetConnection and CurrentTransaction, so one
    /// repository built with a transaction keeps all of its writes under it.
    /// </summary>
    public class ImportRepository : PMPBaseRepository
    {
        /// <summary>
        /// Used only by InsertJob, to record a job whose insert threw before the failure is turned
        /// into a return value of 0.
        /// </summary>
        private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// These helper collections are assigned once in the constructor and are readonly. Domains,
        /// GroupOUs, PrintServers, PrinterGroups and PageSizes are called from this class to turn
        /// names into database IDs while admin rights, printer groups and page costs are written.
        /// </summary>
        public readonly ImportDomains Domains;
        public readonly ImportGroupOUs GroupOUs;
        public readonly ImportUsers Users;
        public readonly ImportServers PrintServers;
        public readonly ImportPrintQueues PrintQueues;
        public readonly ImportPrinterGroups PrinterGroups;
        public readonly ImportPageSizes PageSizes;
        public readonly ImportProjects Billings;

        /// <summary>
        /// Passed as the transaction argument to every Dapper call in this class; when it is null,
        /// each statement runs without an explicit transaction.
        /// </summary>
        private IDbTransaction CurrentTransaction;

        /// <summary>
        /// The transaction defaults to null. The transaction is stored before the helpers are
        /// built, and each helper receives a reference back to this repository, so helper and
        /// repository share the same instance for its whole life.
        /// </summary>
        public ImportRepository(IDbTransaction tran = null)
        {
            CurrentTransaction = tran;
            Domains = new ImportDomains(this);
            GroupOUs = new ImportGroupOUs(this);
            Users = new ImportUsers(this);
            PrintServers = new ImportServers(this);
            PrintQueues = new ImportPrintQueues(this);
            PrinterGroups = new ImportPrinterGroups(this);
            PageSizes = new ImportPageSizes(this);
            Billings = new ImportProjects(this);
        }

        /// <summary>
        /// Look-up-or-insert for an Active Directory domain matched by name and type. isnull turns
        /// a missing row into 0, and 0 is the signal to insert, so a real DomainID of 0 could never
        /// be found. A new domain gets the highest existing Priority plus one: with a top priority
        /// of 4 it gets 5, and on an empty table isnull gives 0 + 1 = 1. SCOPE_IDENTITY returns the
        /// new row's ID, and FirstOrDefault yields 0 if the batch returns no row.
        /// </summary>
        internal int GetADDomainID(string dom)
        {
            using (var conn = GetConnection())
            {
                return conn.Query<int>(@"
                  Declare @DOMAINID int  SET @DOMAINID=isnull((Select DomainID From Domains Where [DomainName] = @dom AND [Type] = @ActiveDirectory ),0) 
				  Declare @TopPriority int 

			       if (@DOMAINID = 0) BEGIN 

				   Select @TopPriority = (isnull((select MAX([Priority]) From Domains),0) + 1) 
				   INSERT INTO [Domains] ([Type],[DomainName],[Active],[Priority]) 

					VALUES 
						   (@ActiveDirectory,@dom,@Active, @TopPriority ) 
						   SET @DOMAINID = SCOPE_IDENTITY() END 
       
					 Select @DOMAINID; 
",new { dom = dom, ActiveDirectory = Domain.Types.ActiveDirectory, Active = ActiveState.Active }, CurrentTransaction)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns the first domain of the built-in type, or 0 when there is none; unlike
        /// GetADDomainID it never inserts.
        /// </summary>
        internal int GetLocalWorkgroupDomainID()
        {
            using (var conn = GetConnection())
            {
                return conn.Query<int>("Select Top 1 DomainID From Domains WHERE [Type] = @BuiltIn", new { BuiltIn = Domain.Types.BuiltIn }, CurrentTransaction)
                    .FirstOrDefault();
            }
        }

        internal int GetServerID(string ServerName, ActiveState StateIfNew)
        {
            string query = @"
Declare @ServiceID int Set @ServiceID = 0
Select Top 1 @ServiceID = ServiceID FROM [Services] Where NetBIOSName = @ServerName

if(@ServiceID = 0) BEGIN
INSERT INTO [Services] ([NetBIOSName],[Active]) VALUES (@ServerName, @StateIfNew)  
SET @ServiceID = SCOPE_IDENTITY()
END

Select @ServiceID As ServiceID;
";
            using (var conn = GetConnection())
            {
                // The name is upper-cased before it is used in both the lookup and the insert, so
                // "printsrv01" and "PRINTSRV01" resolve to the same stored name. A null ServerName
                // throws here, before any SQL runs, and the enum is cast to int for the Active
                // column.
                return conn.Query<int>(query, new { ServerName = ServerName.ToUpper(), StateIfNew = (int)StateIfNew }, CurrentTransaction).FirstOrDefault();
            }
        }

        /// <summary>
        /// Forces the service row to the Active state whatever its current value; an unknown
        /// ServiceID updates nothing and raises no error.
        /// </summary>
        internal void SetServiceAsActive(int ServiceID)
        {
            using (var conn = GetConnection())
            {
                conn.Execute("Update Services Set Active=@Active WHERE ServiceID=@ServiceID", new { ServiceID = ServiceID, Active = ActiveState.Active }, CurrentTransaction);
            }
        }

        /// <summary>
        /// Returns 0 before touching the database when either dimension is zero, so callers get 0
        /// for a degenerate size rather than a new row.
        /// </summary>
        internal int GetPageSizeID(string Name, double Width, double Height)
        {
            if (Width == 0 || Height == 0)
            {
                return 0; //an empty size name like NONAME causes issues
            }

            // Matches on width rounded to two decimals, exact height, active and non-default rows
            // only; the name is not part of the match. A width of 8.504 is stored and compared as
            // 8.50, while the height is compared and stored as given. Two sizes with different
            // names but equal dimensions therefore share one row, and the first name inserted is
            // the one kept.
            string query = @"
                Declare @ID int  SET @ID=isnull((Select Top 1 PageSizeID From PageSizes Where Width = Round(@Width,2) AND Height = @Height AND Active=@Active AND IsDefault=0),0) 

			    if (@ID = 0) BEGIN 

			        INSERT INTO [PageSizes] ([Name],[Width],[Height],[Active]) 
			        VALUES (@Name,Round(@Width,2),@Height,@Active) 
           
                SET @ID = SCOPE_IDENTITY() 
            END 
            Select @ID; ";

            using (var conn = GetConnection())
            {
                return conn.Query<int>(query, new { Name = Name, Width = Width, Height = Height, Active = ActiveState.Active }, CurrentTransaction).FirstOrDefault();
            }
        }

        /// <summary>
        /// Update only: copies GreyscaleCost to MonoCostPerPage and ColorCost to ColorCostPerPage
        /// for the row with the page size's existing PageSizeID, and never inserts.
        /// </summary>
        internal int UpdatePageSize(PM80PageSize pageSize)
        {
            string query = @"
UPDATE PageSizes SET [MonoCostPerPage] = @MonoCostPerPage,[ColorCostPerPage] = @ColorCostPerPage
 WHERE PageSizeID = @PageSizeID
";
            using (var conn = GetConnection())
            {
                return conn.Query<int>(query, new { PageSizeID = pageSize.PageSizeID, MonoCostPerPage = pageSize.GreyscaleCost, ColorCostPerPage = pageSize.ColorCost }, CurrentTransaction).FirstOrDefault();
            }
        }

        internal int GetPrintQueueID(PM80PrintQueue printer)
        {
            // The state filter applies only when @InPrintersTab is true. When it is false,
            // (@InPrintersTab=0) is already true, so a row in any state, disabled included, is
            // reused. When it is true, only rows whose Active is above the Disabled value match.
            // Service, name and type must all match, so the same name under another service or
            // type gets a separate row.
            string query = @"
Declare @PRINTERID int SET @PRINTERID=isnull((Select Top 1 [PrinterID] From Printers Where ServiceID = @ServiceID AND PrinterName = @PrinterName AND (@InPrintersTab=0 OR Active > @Removed) AND [Type]=@Type),0)


	if (@PRINTERID = 0) BEGIN
	
          INSERT INTO [Printers]
           ([PrinterName],[ShareName],[ServiceID],[Active],[Type],[DriverType],[Serial])
				 VALUES
			(@PrinterName,@ShareName,@ServiceID,@Active,@Type,@DriverType,@Serial)
           
           SET @PRINTERID = SCOPE_IDENTITY()
           
       END

       
       Select @PRINTERID;
";
            using (var conn = GetConnection())
            {
                // Tracked MFPs are stored as Device, everything else as WindowsQueue. A new row is
                // Active when the queue is in the printers tab or is a tracked MFP, and Disabled
                // otherwise. For example, a queue that is not in the tab and is not an MFP matches
                // any existing row regardless of state, and when none exists it is inserted
                // disabled. printer.Service is dereferenced, so it must not be null.
                return conn.Query<int>(query,
                    new
                    {
                        InPrintersTab = printer.InPrintersTab,
                        Removed = ActiveState.Disabled,
                        Type = printer.IsJetmobileTrackedMFP ? (int)PrinterType.Device : (int)PrinterType.WindowsQueue, //for now, these are all tracked as these are jetmobile mfps being imported from a legacy site
                        PrinterName = printer.PrinterName,
                        ShareName = printer.ShareName,
                        ServiceID = printer.Service.ServiceID,
                        Active = printer.InPrintersTab || printer.IsJetmobileTrackedMFP ? ActiveState.Active : ActiveState.Disabled,
                        DriverType = printer.DriverType,
                        Serial = printer.Serial
                    }, CurrentTransaction).FirstOrDefault();
            }
        }

        /// <summary>
        /// Hands the lookup or insert to the InsertNewPrinter procedure. A ServiceID of 0 is sent
        /// as NULL, so 0 means "no service" rather than a real ID, and the procedure's first
        /// returned value, or 0, is the result.
        /// </summary>
        internal int GetInstalledPrinterID(int ServiceID, string Name, PrinterType Type)
        {
            using (var conn = GetConnection())
            {
                return conn.Query<int>(
                        "Exec [InsertNewPrinter] @ServiceID,@Type,@Name,@Active ",
                     new
                     {
                         ServiceID = ServiceID != 0 ? (int?)ServiceID : null,
                         Type = Type,
                         Name = Name,
                         Active = ActiveState.Active
                     }, CurrentTransaction).FirstOrDefault();
            }
        }

        /// <summary>
        /// Read-only: returns the first printer of the given type flagged IsDefault, or 0 when none
        /// exists.
        /// </summary>
        internal int GetDefaultForPrinterType(PrinterType Type)
        {
            using (var conn = GetConnection())
            {
                return conn.Query<int>(@"Select Top 1 [PrinterID] FROM [Printers] WHERE [Type] = @Type AND IsDefault=1", new
                {
                    Type = Type
                }, CurrentTransaction).FirstOrDefault();
            }
        }

        internal int GetPrinterGroupID(string GroupName)
        {
            // Same look-up-or-insert pattern as GetServerID, keyed on group name alone. A new
            // group row carries only its name, and the existing or new PrinterGroupID is selected
            // back.
            string query = @"
Declare @PrinterGroupID int Set @PrinterGroupID = 0
Select Top 1 @PrinterGroupID = PrinterGroupID FROM [PrinterGroups] Where GroupName = @GroupName

if(@PrinterGroupID = 0) BEGIN
INSERT INTO [PrinterGroups] ([GroupName]) VALUES (@GroupName)  
SET @PrinterGroupID = SCOPE_IDENTITY()
END

Select @PrinterGroupID As PrinterGroupID;
";

            using (var conn = GetConnection())
            {
                return conn.Query<int>(query, new
                {
                    GroupName = GroupName
                }, CurrentTransaction).FirstOrDefault();
            }
        }

        /// <summary>
        /// Delegates to the InsertNewGroupOU procedure. The EXEC passes its values by position, so
        /// the order in the SQL string, not in the anonymous object, decides which procedure
        /// parameter each value fills. An orphaned group or OU is sent with the Removed state,
        /// anything else with Active.
        /// </summary>
        internal int GetGroupOUID(int DomainID, string GroupName, bool IsOU, bool IsOrphaned)
        {
            using (var conn = GetConnection())
            {
                return conn.Query<int>(
                        "Exec [InsertNewGroupOU] @GroupName,@DomainID,@IsOU,@Active ",
                     new
                     {
                         DomainID = DomainID,
                         GroupName = GroupName,
                         IsOU = IsOU,
                         Active = IsOrphaned ? ActiveState.Removed : ActiveState.Active
                     }, CurrentTransaction).FirstOrDefault();
            }
        }

        /// <summary>
        /// Runs InsertNewUser with a null GUID and takes its first returned value as the UserID.
        /// The follow-up update below uses that ID on the same connection and transaction.
        /// </summary>
        internal int GetUserID(int DomainID, string UserName, bool existsInUserQuotas)
        {
            using (var conn = GetConnection())
            {
                //insert into users
                int UserID = conn.Query<int>(@"EXEC[InsertNewUser] @UserName,@DomainID,@GUID ", new { UserName = UserName, DomainID = DomainID, GUID = (string)null }, CurrentTransaction).FirstOrDefault();

                // A user missing from the quota data is set to the Disabled state right after
                // being resolved. The return value is the same ID either way, so callers cannot
                // tell from it whether the user was disabled.
                if (!existsInUserQuotas)
                {
                    //deactivate the unit and enable the user query to recalcualte group balances
                    conn.Execute("Update Users Set Active=@Removed WHERE UserID=@UserID", new { UserID = UserID, Removed = ActiveState.Disabled }, CurrentTransaction);
                }

                return UserID;
            }
        }

        internal void SetUserAdminRights(int UserID, PM80AdminRight AR)
        {
            // Dapper fills these parameters from AR's properties by name. The WHERE clause lets an
            // import raise or keep a user's AdminLevel but never lower it: with a stored level of
            // 3 and an imported level of 2, no column in this statement changes.
            string BaseUpdate = @"
Update Users Set AdminLevel = @AdminLevel,
AdminRightsFlags=@AdminRightsFlags, 
DomainRestrictionEnabled=@DomainRestrictionEnabled,
OURestrictionEnabled = @OURestrictionEnabled,
GroupRestrictionEnabled=@GroupRestrictionEnabled, 
ServerRestrictionEnabled=@ServerRestrictionEnabled
WHERE AdminLevel <= @AdminLevel AND UserID = @UserID
";
            using (var conn = GetConnection())
            {
                // DynamicParameters built from AR exposes AR's public properties as parameters,
                // and UserID is added because AR does not carry it.
                var parameters = new DynamicParameters(AR);
                parameters.Add("UserID", UserID);
                conn.Execute(BaseUpdate, parameters, CurrentTransaction);

                // The restriction lists below run whether or not the base update changed a row.
                // Each list replaces its previous rows: the user's existing rows are deleted
                // first, then one row per entry is inserted.
                if (AR.DomainRestrictionEnabled)
                {
                    conn.Execute(@"Delete from UserRightsByDomain where UserID = @UserID", new { UserID = UserID }, CurrentTransaction);

                    //add the allowed domains
                    foreach (var domain in AR.RestrictedDomains)
                    {
                        // The helper resolves, or creates, the domain from its name, and only the
                        // DomainID of the returned item is used.
                        var doID = Domains.InsertGetItem(new PM80Domain(domain)).DomainID;

                        conn.Execute("INSERT INTO [UserRightsByDomain]([UserID],[DomainID]) VALUES(@UserID,@DomainID)", new { UserID = UserID, DomainID = doID }, CurrentTransaction);
                    }
                }

                // OU and group restrictions share the UserRightsByGroupOU table, so the delete
                // runs once, before either list is written. Deleting inside each block would let
                // the group block erase the rows the OU block had just inserted.
                if (AR.OURestrictionEnabled || AR.GroupRestrictionEnabled)
                {
                    conn.Execute(@"Delete from UserRightsByGroupOU where UserID = @UserID", new { UserID = UserID }, CurrentTransaction);
                }

                if (AR.OURestrictionEnabled)
                {
                    //add the allowed ous
                    foreach (var ou in AR.RestrictedOUs)
                    {
                        // Only entries of the form "PREFIX\NAME" are used. Empty pieces are
                        // dropped, so "\\CORP\Sales" still gives two parts, while "Sales" (one
                        // part) and "A\B\C" (three parts) are skipped without any error.
                        string[] parts = ou.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2)
                        {
                            // The first part and the second part are handed to PM80GroupOU.Create
                            // as an organizational unit, and the GroupOUID of the item the helper
                            // returns is linked to the user.
                            var goID = GroupOUs.InsertGetItem(
                                PM80GroupOU.Create(parts[0], parts[1], true, PM80GroupOU.LegacyGroupType.OrganizationalUnit)
                                ).GroupOUID;

                            conn.Execute("INSERT INTO [UserRightsByGroupOU] ([UserID],[GroupOUID]) VALUES(@UserID,@GroupOUID)",
                                new { UserID = UserID, GroupOUID = goID },
                                CurrentTransaction);
                        }
                    }
                }

                if (AR.GroupRestrictionEnabled)
                {
                    //add the allowed groups
                    foreach (var group in AR.RestrictedGroups)
                    {
                        // Same splitting rule as the OU list: only two-part entries are used, and
                        // the others are skipped.
                        string[] parts = group.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2)
                        {
                            // These entries are created with the Group type, but they end up in
                            // the same link table as the OUs.
                            var goID = GroupOUs.InsertGetItem(
                                PM80GroupOU.Create(parts[0], parts[1], true, PM80GroupOU.LegacyGroupType.Group)
                                ).GroupOUID;

                            conn.Execute("INSERT INTO [UserRightsByGroupOU] ([UserID],[GroupOUID]) VALUES(@UserID,@GroupOUID)",
                                new { UserID = UserID, GroupOUID = goID },
                                CurrentTransaction);
                        }
                    }
                }

                //technically clients only
                if (AR.ServerRestrictionEnabled)
                {
                    // Existing service links are deleted, then each listed server name is resolved
                    // through the PrintServers helper and linked to the user.
                    conn.Execute(@"Delete from UserRightsByService where UserID = @UserID", new { UserID = UserID }, CurrentTransaction);

                    foreach (var server in AR.RestrictedServers)
                    {
                        // A fresh PM80Server carrying only ServerName is passed; the ServiceID of
                        // the returned item becomes the foreign key.
                        var seID = PrintServers.InsertGetItem(new PM80Server() { ServerName = server }).ServiceID;
                        conn.Execute("INSERT INTO [UserRightsByService]([UserID],[ServiceID]) VALUES(@UserID,@ServiceID)", new { UserID = UserID, ServiceID = seID }, CurrentTransaction);
                    }
                }
            }
        }

        internal int GetBillingID(string ProjectName, bool Active)
        {
            // Matches only a top-level project (ParentID NULL) with the same name and an Active
            // value above Disabled. A disabled project is never matched, so the import inserts a
            // new row beside it. A project inserted here with Active false is stored as Disabled
            // and is not found by later calls either, so each such call inserts another row.
            string query = @"
Declare @BillingID int SET @BillingID = isnull((SELECT Top 1 BillingID FROM Billings WHERE Active > @Removed AND Name=@ProjectName AND [ParentID] is NULL), 0)

IF (@BillingID = 0) BEGIN 
INSERT INTO [Billings] ([Name],[Active]) 
VALUES (@ProjectName,@ActiveState)
SET @BillingID = SCOPE_IDENTITY() END

Select @BillingID
";

            using (var conn = GetConnection())
            {
                return conn.Query<int>(query, new { Removed = ActiveState.Disabled, ProjectName = ProjectName, ActiveState = Active ? ActiveState.Active : ActiveState.Disabled }, CurrentTransaction).FirstOrDefault();
            }
        }

        internal int GetSubBillingID(string SubProjectName, int ParentID, bool Active)
        {
            // Same pattern as GetBillingID, scoped to one parent: the same sub-project name under
            // two different parents gives two separate rows, and a new row records its ParentID.
            string query = @"
Declare @BillingID int SET @BillingID = isnull((SELECT Top 1 BillingID FROM Billings WHERE Active > @Removed AND [ParentID] = @ParentID  AND Name=@SubProjectName), 0)

IF (@BillingID = 0) BEGIN 
INSERT INTO [Billings] ([Name],[Active],[ParentID]) 
VALUES (@SubProjectName,@ActiveState,@ParentID)
SET @BillingID = SCOPE_IDENTITY() END

Select @BillingID
";

            using (var conn = GetConnection())
            {
                return conn.Query<int>(query, new { Removed = ActiveState.Disabled, SubProjectName = SubProjectName, ActiveState = Active ? ActiveState.Active : ActiveState.Disabled, ParentID = ParentID }, CurrentTransaction).FirstOrDefault();
            }
        }

        /// <summary>
        /// Forwards to the SetConfiguration procedure. Attribute, Category and Data are passed by
        /// position in that order, and Data is sent as whatever type the caller supplies.
        /// </summary>
        public void SetConfiguration(ConfigCategories Category, string Attribute, object Data)
        {
            using (var conn = GetConnection())
            {
                conn.Execute("EXECUTE [SetConfiguration] @Attribute,@Category,@Data",
                    new
                    {
                        Category = Category,
                        Attribute = Attribute,
                        Data = Data
                    }, CurrentTransaction);
            }
        }

        /// <summary>
        /// sets the membership rules for the PMP80 structure
        /// the Membership table really doesn't exist in thise version
        /// </summary>
        public void SetMembershipRulesAsLegacy()
        {
            // The UPDATE has no WHERE clause, so every MembershipRules row receives these values.
            // The resolution balance is the first balance flagged both default and unpaid, and it
            // becomes NULL when no such balance exists.
            string query = @"
UPDATE [MembershipRules]
   SET [PrimaryGroupOption] = @PrimaryGroupOption
      ,[BalanceSourceOption] = @BalanceSourceOption
      ,[MembershipChangeOption] = @MembershipChangeOption
      ,[ExcludeUnlimited] = @ExcludeUnlimited
      ,[PrimaryGroupResolutionBalanceID] = (Select Top 1 BalanceID From Balances WHERE IsDefault=1 AND IsPaid=0)
";
            using (var conn = GetConnection())
            {
                conn.Execute(query, new
                {
                    PrimaryGroupOption = 1,//balance
                    BalanceSourceOption = 3,//highest
                    MembershipChangeOption = 1, //preserve currency
                    ExcludeUnlimited = false
                }, CurrentTransaction);
            }
        }

        /// <summary>
        /// adds the settings for an exclusion list - currently uses containment tests
        /// </summary>
        /// <param name="exclusions"></param>
        public void SetPrinterExclusions(string[] exclusions)
        {
            // Upsert keyed on the exclusion text with Type 0: an existing entry has its method
            // switched to Contains, and a missing one is inserted. Running the same list twice
            // therefore leaves one row per entry.
            string AddExclusionQuery = @"
if exists (Select NULL From PrinterExclusions WHERE Exclusion = @Exclusion and [Type]=0) BEGIN

	UPDATE [PrinterExclusions] SET [ExclusionMethod] = @Contains
	WHERE [Exclusion] = @Exclusion AND Type=0

END else BEGIN

	INSERT INTO [dbo].[PrinterExclusions]([Exclusion],[ExclusionMethod],[Type])
     VALUES (@Exclusion,@Contains,0)

END
";
            using (var conn = GetConnection())
            {
                // All entries use one connection, and each is written as it is reached. An empty
                // array writes nothing, and a null array throws when the loop starts.
                foreach (var exclusion in exclusions)
                {
                    conn.Execute(AddExclusionQuery, new
                    {
                        Exclusion = exclusion,
                        Contains = PrintManager.Common.PrinterExclusionMethod.Contains
                    }, CurrentTransaction);
                }
            }
        }

        /// <summary>
        /// Applies the flag to every unpaid balance (IsPaid=0); paid balances keep their current
        /// setting.
        /// </summary>
        public void EnableNegativeBalance(bool AllowNegative)
        {
            using (var conn = GetConnection())
            {
                conn.Execute("Update Balances Set AllowNegative=@AllowNegative WHERE IsPaid=0", new
                {
                    AllowNegative = AllowNegative
                }, CurrentTransaction);
            }
        }

        /// <summary>
        /// enables xml import and sets the time range
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void EnableXMLImport(DateTime start, DateTime end)
        {
            // The anytime flag is switched off first, so import runs only inside the stored
            // window. Start and end are stored as text in year-month-day, 24-hour time with
            // seconds. Each SetConfiguration call opens its own connection but shares
            // CurrentTransaction.
            this.SetConfiguration(ConfigCategories.Service, "XML_IMPORT_ANYTIME", BoolEnum.False);
            this.SetConfiguration(ConfigCategories.Service, "XML_IMPORT_START", start.ToString("yyyy-MM-dd HH:mm:ss"));
            this.SetConfiguration(ConfigCategories.Service, "XML_IMPORT_END", end.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        public void SetNoClientState(JobState State, int Timer)
        {
            // Only per-printer rows (PrinterID not null) in both option tables are changed; any
            // row without a PrinterID keeps its values. The state is cast to int before it is
            // sent.
            string SetNoClientState = @"
Update PrinterConfirmationOptions SET NoClientAction=@State, Timer=@Timer Where PrinterID is not null
Update PrinterBillingOptions SET NoClientAction=@State, Timer=@Timer Where PrinterID is not null
";
            using (var conn = GetConnection())
            {
                conn.Execute(SetNoClientState, new
                {
                    State = (int)State,
                    Timer = Timer
                }, CurrentTransaction);
            }
        }

        public void SetDefaultRestrictionAction(RestrictionType res, JobState action, string message)
        {
            // Reaches the action through the join: every restriction of type res points at a
            // default action, and that action row gets the new message and job action.
            string query = @"
Update RestrictionActions Set Message=@message, JobAction=@action FROM RestrictionActions
Inner Join Restrictions ON RestrictionActions.RestrictionActionID=Restrictions.DefaultActionID
WHERE Restrictions.RestrictionTypeID=@res
";
            using (var conn = GetConnection())
            {
                conn.Execute(query, new
                {
                    message = message,
                    res = (int)res,
                    action = (int)action
                }, CurrentTransaction);
            }
        }

        public void SetBalanceActions(JobState OutAction, string OutMessage, bool LowBalanceOption, double Threshold, string LowMessage)
        {
            // Changes the out-of-balance action linked to the balance that is both default and
            // unpaid; no other balance's action is touched.
            string query = @"
Update RestrictionActions SET Message=@OutMessage, JobAction=@OutAction From RestrictionActions
INNER JOIN Balances ON Balances.IsDefault=1 AND Balances.IsPaid=0 AND Balances.BalanceOutActionID=RestrictionActions.RestrictionActionID
";
            using (var conn = GetConnection())
            {
                conn.Execute(query, new
                {
                    OutAction=OutAction,
                    OutMessage=OutMessage
                }, CurrentTransaction);

                // When LowBalanceOption is false, the low-balance threshold, option and action are
                // left exactly as stored. When it is true, the threshold is set and the
                // low-balance action is made to print the job, with the popup flag following the
                // option.
                if (LowBalanceOption)
                {
                    query = @"
Update Balances Set LowBalanceThreshold=@Threshold, LowBalanceOption=@LowBalanceOption WHERE Balances.IsDefault=1 AND Balances.IsPaid=0

Update RestrictionActions SET Message=@LowMessage, JobAction=@Printed,SendClientPopup=@LowBalanceOption  From RestrictionActions
INNER JOIN Balances ON Balances.IsDefault=1 AND Balances.IsPaid=0 AND Balances.BalanceLowActionID=RestrictionActions.RestrictionActionID
";
                    conn.Execute(query, new
                    {
                        LowBalanceOption = LowBalanceOption,
                        Threshold=Threshold,
                        LowMessage=LowMessage,
                        Printed=JobState.Printed
                    }, CurrentTransaction);
                }
            }
        }

        /// <summary>
        /// inserts a job into the jobs table and assigns a database jobid.  can return 0 if inserting fails such as a duplicate GUID
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        internal int InsertJob(PM90Job job)
        {
            using (var conn = GetConnection())
            {
                try
                {
                   // The job object supplies both the SQL (InsertQuery) and its parameters. The
                   // returned ID is stored on the job and then returned; a query that yields no
                   // row sets JobID to 0.
                   return job.JobID = conn.Query<int>(job.InsertQuery, job, CurrentTransaction).FirstOrDefault();
                }
                catch(Exception ex)
                {
                    // When the query throws, the assignment above never runs, so the job's JobID
                    // keeps its previous value. Only the GUID and the message are logged, and the
                    // caller sees 0.
                    logger.Error("Failed to log job with uuid: {0} with error: {1}", job.JobGUID, ex.Message);
                    return 0;
                }
            }
        }

        /// <summary>
        /// updates a billings policy and billable options
        /// </summary>
        /// <param name="project"></param>
        internal void UpdateProjectSettings(PM80Project project)
        {
            // The project object supplies every parameter by property name, BillingID included.
            // This only updates: an unknown BillingID changes nothing.
            string UpdateProjectSettings = @"
UPDATE [Billings]
   SET [Active] = @Active,[Billable] = @Billable,[Markup] = @Markup,
   [PasswordOption] = @PasswordOption,[Password] = @Password
 WHERE BillingID = @BillingID
";
            using (var conn = GetConnection())
            {
                conn.Execute(UpdateProjectSettings, project, CurrentTransaction);
            }
        }

        /// <summary>
        /// update a group ou balance
        /// </summary>
        /// <param name="groupou"></param>
        internal void UpdateGroupOUSettings(PM80GroupOU groupou)
        {
            // Only the group's row tied to a default balance is changed: Unlimited and Currency
            // come from the object, and Pages is reset to 0.
            string UpdateGroupOUSettings = @"
Update GroupOUBalances Set Unlimited = @Unlimited, Currency = @Balance, Pages = 0 From GroupOUBalances
inner join Balances on GroupOUBalances.BalanceID=Balances.BalanceID
WHERE GroupOUID = @GroupOUID AND Balances.IsDefault=1
";
            using (var conn = GetConnection())
            {
                //set balance
                conn.Execute(UpdateGroupOUSettings, groupou, CurrentTransaction);

                // Restrictions are replaced on the same connection after the balance update, using
                // the group's own table and key names.
                ImportRestrictions(conn, groupou);
            }
        }

        /// <summary>
        /// update a users balance
        /// </summary>
        /// <param name="user"></param>
        internal void UpdateUserSettings(PM80User user)
        {
            // Three statements in one batch. The default balance gets Balance, the paid balance
            // gets PaidBalance, and both get the same Unlimited flag with Pages reset to 0. A
            // balance flagged both default and paid is written twice and ends with PaidBalance,
            // because that statement runs second.
            string UpdateUserySettings = @"
Update UserBalances Set Unlimited = @Unlimited, Currency = @Balance, Pages = 0 From UserBalances
inner join Balances on UserBalances.BalanceID=Balances.BalanceID
WHERE UserID = @UserID AND Balances.IsDefault=1

Update UserBalances Set Unlimited = @Unlimited, Currency = @PaidBalance, Pages = 0 From UserBalances
inner join Balances on UserBalances.BalanceID=Balances.BalanceID
WHERE UserID = @UserID AND Balances.IsPaid=1

Update Users Set [ADUserField01] = @ADUserField01, [UseCustomPassword]=@UseCustomPassword, [Password]=@Password WHERE UserID=@UserID
";
            using (var conn = GetConnection())
            {
                //set balance
                conn.Execute(UpdateUserySettings, new
                {
                    UserID = user.UserID,
                    Unlimited=user.Unlimited,
                    Balance=user.Balance,
                    PaidBalance = user.PaidBalance,
                    ADUserField01=user.ADUserField01,
                    UseCustomPassword=user.UseCustomPassword,
                    Password = user.GetEncryptedPassword(Settings.SignatureHash)
                }, CurrentTransaction);

                //insert restrictions and rules
                ImportRestrictions(conn, user);
            }
        }

        /// <summary>
        /// update a printer queue with settings
        /// </summary>
        /// <param name="printer"></param>
        internal void UpdatePrinterSettings(PM80PrintQueue printer)
        {
            // For cost-profile printers, the coverage columns are appended to the SET list. The
            // leading comma joins them onto "Active=@Active", and the \r\n pieces are only line
            // breaks in the SQL text. For other printers the string is empty and the coverage
            // columns keep their stored values.
            string flags = printer.IsJetmobileCostProfile ?
                ",[CoverageEmpty] = @CoverageEmpty,[CoverageA] = @CoverageA\r\n,[CoverageB] = @CoverageB,[CoverageC] = @CoverageC\r\n,[CoverageD] = @CoverageD,[CoverageE] = @CoverageE":
                "";

            // Only {flags} is interpolated; every value still travels as a Dapper parameter read
            // from the printer's properties.
            string UpdatePrinterSettings = $@"
Update Printers Set IsPlotter=@IsPlotter,

MonoCostPerUnit = @MonoCostPerUnit, ColorCostPerUnit = @ColorCostPerUnit, CostMethod = @CostMethod, 
CostProfileID = @CostProfileID, CostModel = @CostModel, DuplexDiscount = @DuplexDiscount,
TrackingMode = @TrackingMode, Active=@Active

{flags}


WHERE PrinterID=@PrinterID
";
            // All steps share one connection and key on printer.PrinterID, so that ID must already
            // be set. Order: base settings, page-size cost overrides, restrictions, primary group,
            // then web, confirmation and billing options.
            using (var conn = GetConnection())
            {
                //set printer settings
                conn.Execute(UpdatePrinterSettings, printer, CurrentTransaction);

                //insert page overrides
                SetPageCostOverrides(conn, printer.PageCostOverrides, printer.PrinterID);

                //insert restrictions and rules
                ImportRestrictions(conn, printer);

                //set group
                SetPrimaryPrinterGroup(conn, printer);

                //set web, billing, verification
                SetVerification_Billing_Web(conn, printer);
            }
        }

        /// <summary>
        /// escapes set printer group if null and looks up existing groups if stated
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="printer"></param>
        internal void SetPrimaryPrinterGroup(System.Data.SqlClient.SqlConnection conn, PM80PrintQueue printer)
        {
            // printer.PrimaryPrinterGroup is dereferenced here, so it must not be null. An invalid
            // group changes nothing, and the printer's existing memberships stay as they are.
            if (printer.PrimaryPrinterGroup.IsValid)
            {
                // The printer's group is replaced with the item the helper returns, so the
                // PrinterGroupID used below is the database one.
                printer.PrimaryPrinterGroup = PrinterGroups.InsertGetItem(printer.PrimaryPrinterGroup);

                // All of the printer's memberships are removed, and only the primary group is
                // re-added with priority 1, so any other memberships are dropped.
                string SetPrimaryPrinterGroup = @"

DELETE FROM [PrinterGroupMemberships] WHERE PrinterID=@PrinterID

INSERT INTO [PrinterGroupMemberships] ([PrinterID],[PrinterGroupID],[Priority])
     VALUES (@PrinterID,@PrinterGroupID,1)
";
                conn.Execute(SetPrimaryPrinterGroup, new
                {
                    PrinterID = printer.PrinterID,
                    PrinterGroupID = printer.PrimaryPrinterGroup.PrinterGroupID

                }, CurrentTransaction);
            }
        }

        /// <summary>
        /// set the billing, verification, and web policy if the options are set to true and delete the settings if the options are false
        /// if the level is 0 (disabled) then clear the contents of the settings table as well
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="printer"></param>
        internal void SetVerification_Billing_Web(System.Data.SqlClient.SqlConnection conn, PM80PrintQueue printer)
        {
            #region clear table

            // Clearing all three tables first means an option that is off in the import leaves no
            // row behind. The web options table keys on PrinterOverrideID, and the printer object
            // supplies @PrinterID.
            string ClearTables = @"
DELETE FROM [PrinterBillingOptions]  WHERE PrinterID=@PrinterID
DELETE FROM [PrinterConfirmationOptions]  WHERE PrinterID=@PrinterID
DELETE FROM [PrinterWebOptions]  WHERE PrinterOverrideID=@PrinterID
";
            conn.Execute(ClearTables, printer, CurrentTransaction);
            #endregion

            #region set web print

            // A web row is written when either holding or web printing is on. AllowEndUserRelease
            // is true only for the EndUserReleaseAllowed release setting, and false for every
            // other setting.
            if (printer.HoldForRelease || printer.WebPrintEnabled)
            {
                string SetWebPrint = @"
INSERT INTO [PrinterWebOptions] ([AllowWebPrint],[HoldAllJobs],[AllowEndUserRelease],[PrinterOverrideID])
     VALUES(@WebPrintEnabled,@HoldForRelease,@AllowEndUserRelease,@PrinterID)
";
                conn.Execute(SetWebPrint, new
                {
                    PrinterID = printer.PrinterID,
                    HoldForRelease = printer.HoldForRelease,
                    WebPrintEnabled = printer.WebPrintEnabled,
                    AllowEndUserRelease = printer.ReleaseSetting == PM80PrintQueue.LegacyReleaseSecurity.EndUserReleaseAllowed
                }, CurrentTransaction);
            }

            #endregion

            #region set confirmation

            // A confirmation row takes its level and post-confirmation flag from the printer. The
            // timer, timeout action and no-client action are static values from PM80PrintQueue,
            // and the message is empty.
            if (printer.ConfirmationLevel != ConfirmationLevel.None)
            {
                string SetConfirmation = @"
INSERT INTO [PrinterConfirmationOptions] ([Level],[PostConfirmation],[Timer],[Message],[TimeoutAction],[NoClientAction],[PrinterID])
     VALUES (@ConfirmationLevel, @PostConfirmation,@DefaultMessagingTimer,@Message,@ClientTimeoutAction,@NoClientAction,@PrinterID)
";
                conn.Execute(SetConfirmation, new
                {
                    PrinterID = printer.PrinterID,
                    ConfirmationLevel = printer.ConfirmationLevel,
                    PostConfirmation = printer.PostConfirmation,
                    DefaultMessagingTimer = PM80PrintQueue.DefaultMessagingTimer,
                    Message = string.Empty,
                    ClientTimeoutAction = PM80PrintQueue.ClientTimeoutAction,
                    NoClientAction = PM80PrintQueue.NoClientAction
                }, CurrentTransaction);
            }

            #endregion

            #region set billing

            // A billing row uses the same static timer and actions as confirmation, plus the
            // printer's comment, client-creation and batch permissions.
            if (printer.BillingLevel != BillingLevel.None)
            {
                string SetBilling = @"
INSERT INTO [PrinterBillingOptions] ([Level],[Timer],[Message],[TimeoutAction],[NoClientAction],[AllowComments],[AllowClientCreation],[AllowBatch],[PrinterID])
     VALUES (@BillingLevel,@DefaultMessagingTimer,@Message,@ClientTimeoutAction,@NoClientAction,@AllowComments,@AllowClientCreation,@AllowBatch,@PrinterID)
";
                conn.Execute(SetBilling, new
                {
                    PrinterID = printer.PrinterID,
                    BillingLevel = printer.BillingLevel,
                    DefaultMessagingTimer = PM80PrintQueue.DefaultMessagingTimer,
                    Message = string.Empty,
                    ClientTimeoutAction = PM80PrintQueue.ClientTimeoutAction,
                    NoClientAction = PM80PrintQueue.NoClientAction,
                    AllowComments = printer.AllowComments,
                    AllowClientCreation = printer.AllowClientCreation,
                    AllowBatch = printer.AllowBatch
                }, CurrentTransaction);
            }

            #endregion
        }

        /// <summary>
        /// for jetmobile style portal - like all the others
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="printer"></param>
        internal void SetPerPrinterWebPortalOptions(System.Data.SqlClient.SqlConnection conn, PM80PrintQueue printer)
        {
            #region clear table

            // Deletes both the billing and the confirmation rows but re-inserts only confirmation,
            // so after this call the printer has no billing row. Web options are not touched.
            string ClearTables = @"
DELETE FROM [PrinterBillingOptions]  WHERE PrinterID=@PrinterID
DELETE FROM [PrinterConfirmationOptions]  WHERE PrinterID=@PrinterID
";
            conn.Execute(ClearTables, printer, CurrentTransaction);
            #endregion

            #region set confirmation

            // The row is built exactly as in SetVerification_Billing_Web, with the static
            // PM80PrintQueue defaults and an empty message.
            if (printer.ConfirmationLevel != ConfirmationLevel.None)
            {
                string SetConfirmation = @"
INSERT INTO [PrinterConfirmationOptions] ([Level],[PostConfirmation],[Timer],[Message],[TimeoutAction],[NoClientAction],[PrinterID])
     VALUES (@ConfirmationLevel, @PostConfirmation,@DefaultMessagingTimer,@Message,@ClientTimeoutAction,@NoClientAction,@PrinterID)
";
                conn.Execute(SetConfirmation, new
                {
                    PrinterID = printer.PrinterID,
                    ConfirmationLevel = printer.ConfirmationLevel,
                    PostConfirmation = printer.PostConfirmation,
                    DefaultMessagingTimer = PM80PrintQueue.DefaultMessagingTimer,
                    Message = string.Empty,
                    ClientTimeoutAction = PM80PrintQueue.ClientTimeoutAction,
                    NoClientAction = PM80PrintQueue.NoClientAction
                }, CurrentTransaction);
            }

            #endregion
        }

        /// <summary>
        /// updates the pricing model if a jetmobile printer
        /// </summary>
        /// <param name="printer"></param>
        internal void SetCostProfileModelAssignment(PM80PrintQueue printer)
        {
            // Upsert keyed on ModelString: an existing assignment for the model is repointed, and
            // otherwise a new one is inserted, with MatchType 0 either way.
            string printermodel = @"

IF exists ( Select NULL from [PrinterCostProfileAssignments] Where ModelString = @ModelString ) BEGIN 

	UPDATE [PrinterCostProfileAssignments] SET [CostProfileID] = @CostProfileID,[MatchType] = 0
	WHERE ModelString = @ModelString	END 
 
ELSE BEGIN

INSERT INTO [PrinterCostProfileAssignments]
           ([CostProfileID],[ModelString],[MatchType])
     VALUES (@CostProfileID, @ModelString,0)

END
";
            using (var conn = GetConnection())
            {
                // ModelString comes from printer.ProfileName, and CostProfileID is filled from
                // printer.PrinterID.
                conn.Execute(printermodel, new { CostProfileID = printer.PrinterID, ModelString = printer.ProfileName }, CurrentTransaction);
            }
        }

        /// <summary>
        /// sets the costs on the print queue itself (unavailable the PMP8.0 UI so bypass and set directly)
        /// </summary>
        /// <param name="djCosts"></param>
        internal void SetDesignJetCosts(PM80PrintQueue djCosts)
        {
            // The queue object supplies UseDesignJetCosts, each per-colour cost and the PrinterID
            // by property name. No other printer column is touched.
            string UpdateDesigntCosts = @"
UPDATE [dbo].[Printers] SET

      [UseDesignJetCosts] = @UseDesignJetCosts
      ,[C_cost] = @C_cost
      ,[M_cost] = @M_cost
      ,[Y_cost] = @Y_cost
      ,[G_cost] = @G_cost
      ,[MK_cost] = @MK_cost
      ,[PK_cost] = @PK_cost
      ,[LM_cost] = @LM_cost
      ,[LC_cost] = @LC_cost
      ,[LG_cost] = @LG_cost
      ,[DG_cost] = @DG_cost
      ,[R_cost] = @R_cost
      ,[GN_cost] = @GN_cost
      ,[B_cost] = @B_cost
      ,[K_cost] = @K_cost
 WHERE PrinterID = @PrinterID
";
            using (var conn = GetConnection())
            {
                //set the costs
                conn.Execute(UpdateDesigntCosts, djCosts, CurrentTransaction);
            }
        }

        /// <summary>
        /// sets page size cost overrides for the printer
        /// </summary>
        /// <param name="sizes"></param>
        /// <param name="PrinterID"></param>
        internal void SetPageCostOverrides(System.Data.SqlClient.SqlConnection conn, List<PM80PageSize> sizes, int PrinterID)
        {
            //clear on insert
            conn.Execute("Delete from PrinterPageSizeCosts WHERE PrinterID=@PrinterID", new { PrinterID = PrinterID }, CurrentTransaction);

            //perform on each insert
            string setOverride = @"
INSERT INTO [PrinterPageSizeCosts]([PrinterID],[PageSizeID],[MonoCostPerPage],[ColorCostPerPage])
     VALUES(@PrinterID,@PageSizeID,@MonoCostPerPage,@ColorCostPerPage)
";
            // The delete above runs first, so an empty list removes every override for the
            // printer. Sizes are never created here; each is only looked up by name.
            foreach (var item in sizes)
            {
                // The ID found for the name is written back onto the list item, so the caller's
                // objects see it after the call.
                item.PageSizeID = PageSizes.GetDatabaseIDByKey(item.Name);

                // A name the lookup maps to 0 is skipped, and that size gets no override.
                if (item.PageSizeID != 0)
                {
                    conn.Execute(setOverride, new
                    {
                        PrinterID = PrinterID,
                        PageSizeID = item.PageSizeID,
                        MonoCostPerPage = item.GreyscaleCost,
                        ColorCostPerPage = item.ColorCost
                    }, CurrentTransaction);
                }
            }
        }

        /// <summary>
        /// can be user, printer, group, or whatever as long as it conforms to the IPM80Restricted interface.  stores restrictions
        /// by integer foreign key on the database
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="restrictedObject"></param>
        private void ImportRestrictions(System.Data.SqlClient.SqlConnection conn, IPM80Restricted restrictedObject)
        {
            #region clear existing restrictions in destination table

            // The target table and key column come from the object and are formatted into the SQL,
            // while @DatabaseID is bound from the object's own property. All of the object's
            // restrictions are deleted first, so a rule that is off in the import ends with no
            // row.
            string clearRestrictions = string.Format(@"Delete from {0} WHERE {1}=@DatabaseID", restrictedObject.RestrictionsTableName, restrictedObject.DatabaseIdentifierName);
            conn.Execute(clearRestrictions, restrictedObject, CurrentTransaction);

            #endregion

            #region pages

            // Each enabled rule below adds one row with Priority 1 and BoolVal 1, and the value
            // goes into whichever of LongVal, StringVal or FloatVal fits. For the page limit,
            // LongVal holds the page count.
            if (restrictedObject.DenyPagesEnabled)
            {
                string query = string.Format(@"INSERT INTO {0}
({1},[RestrictionTypeID],[Priority],[BoolVal],[LongVal],[StringVal],[FloatVal]) 

VALUES  (@DatabaseID,@Type,1,1,@LongVal,@StringVal,@FloatVal) ",
restrictedObject.RestrictionsTableName,restrictedObject.DatabaseIdentifierName);

                conn.Execute(query, new
                {
                    Type = (int)RestrictionType.PageCount,
                    DatabaseID = restrictedObject.DatabaseID,
                    LongVal = restrictedObject.DenyPagesCount,
                    StringVal = (string)null,
                    FloatVal = (double?)null
                }, CurrentTransaction);
            }

            #endregion

            #region filesize

            // The size limit stores DenySizeBytes in LongVal.
            if (restrictedObject.DenySizeEnabled)
            {
                string query = string.Format(@"INSERT INTO {0}
({1},[RestrictionTypeID],[Priority],[BoolVal],[LongVal],[StringVal],[FloatVal]) 

VALUES  (@DatabaseID,@Type,1,1,@LongVal,@StringVal,@FloatVal) ",
restrictedObject.RestrictionsTableName, restrictedObject.DatabaseIdentifierName);

                conn.Execute(query, new
                {
                    Type = (int)RestrictionType.JobSize,
                    DatabaseID = restrictedObject.DatabaseID,
                    LongVal = restrictedObject.DenySizeBytes,
                    StringVal = (string)null,
                    FloatVal = (double?)null
                }, CurrentTransaction);
            }

            #endregion

            #region duplicates

            // The duplicate rule stores DenyDuplicateTime in LongVal.
            if (restrictedObject.DenyDuplicateEnabled)
            {
                string query = string.Format(@"INSERT INTO {0}
({1},[RestrictionTypeID],[Priority],[BoolVal],[LongVal],[StringVal],[FloatVal]) 

VALUES  (@DatabaseID,@Type,1,1,@LongVal,@StringVal,@FloatVal) ",
restrictedObject.RestrictionsTableName, restrictedObject.DatabaseIdentifierName);

                conn.Execute(query, new
                {
                    Type = (int)RestrictionType.Duplicate,
                    DatabaseID = restrictedObject.DatabaseID,
                    LongVal = restrictedObject.DenyDuplicateTime,
                    StringVal = (string)null,
                    FloatVal = (double?)null
                }, CurrentTransaction);
            }

            #endregion

            #region color

            // Colour denial carries no value, so LongVal is 0 and the other value columns are
            // NULL.
            if (restrictedObject.DenyColorEnabled)
            {
                string query = string.Format(@"INSERT INTO {0}
({1},[RestrictionTypeID],[Priority],[BoolVal],[LongVal],[StringVal],[FloatVal]) 

VALUES  (@DatabaseID,@Type,1,1,@LongVal,@StringVal,@FloatVal) ",
restrictedObject.RestrictionsTableName, restrictedObject.DatabaseIdentifierName);

                conn.Execute(query, new
                {
                    Type = (int)RestrictionType.Color,
                    DatabaseID = restrictedObject.DatabaseID,
                    LongVal = 0,
                    StringVal = (string)null,
                    FloatVal = (double?)null
                }, CurrentTransaction);
            }

            #endregion

            #region greyscale

            // Black-and-white denial likewise stores only the flag, with LongVal 0.
            if (restrictedObject.DenyBlackWhiteEnabled)
            {
                string query = string.Format(@"INSERT INTO {0}
({1},[RestrictionTypeID],[Priority],[BoolVal],[LongVal],[StringVal],[FloatVal]) 

VALUES  (@DatabaseID,@Type,1,1,@LongVal,@StringVal,@FloatVal) ",
    restrictedObject.RestrictionsTableName, restrictedObject.DatabaseIdentifierName);

                conn.Execute(query, new
                {
                    Type = (int)RestrictionType.BlackAndWhite,
                    DatabaseID = restrictedObject.DatabaseID,
                    LongVal = 0,
                    StringVal = (string)null,
                    FloatVal = (double?)null
                }, CurrentTransaction);
            }

            #endregion

            #region day time

            // Needs both the flag and a non-empty times string; when the flag is on but the string
            // is empty, no row is written. Because the table was cleared above, that object then
            // has no day-time restriction at all.
            if (restrictedObject.DenyDayTimeEnabled && !string.IsNullOrEmpty(restrictedObject.DenyDayTimeTimes))
            {
                string query = string.Format(@"INSERT INTO {0}
({1},[RestrictionTypeID],[Priority],[BoolVal],[LongVal],[StringVal],[FloatVal]) 

VALUES  (@DatabaseID,@Type,1,1,@LongVal,@StringVal,@FloatVal) ",
restrictedObject.RestrictionsTableName, restrictedObject.DatabaseIdentifierName);

                conn.Execute(query, new
                {
                    Type = (int)RestrictionType.DayTimes,
                    DatabaseID = restrictedObject.DatabaseID,
                    LongVal = 0,
                    StringVal = restrictedObject.DenyDayTimeTimes,
                    FloatVal = (double?)null
                }, CurrentTransaction);
            }

            #endregion

            #region copies

            if (restrictedObject.DenyCopiesEnabled)
            {
                string query = string.Format(@"INSERT INTO {0}
({1},[RestrictionTypeID],[Priority],[BoolVal],[LongVal],[StringVal],[FloatVal]) 

VALUES  (@DatabaseID,@Type,1,1,@LongVal,@StringVal,@FloatVal) ",
    restrictedObject.RestrictionsTableName, restrictedObject.DatabaseIdentifierName);

                // The copy limit is clamped to at least 1: a count of 0 or -3 is stored as 1, and
                // a count of 5 stays 5.
                conn.Execute(query, new
                {
                    Type = (int)RestrictionType.Copies,
                    DatabaseID = restrictedObject.DatabaseID,
                    LongVal = Math.Max(1, restrictedObject.DenyCopiesCount),
                    StringVal = (string)null,
                    FloatVal = (double?)null
                }, CurrentTransaction);
            }

            #endregion

            #region duplexsetting

            // Any duplex setting other than Disabled enables the rule, and the setting's integer
            // value is stored in LongVal.
            if (restrictedObject.DenyDuplexSetting != DuplexRestriction.Disabled)
            {
                string query = string.Format(@"INSERT INTO {0}
({1},[RestrictionTypeID],[Priority],[BoolVal],[LongVal],[StringVal],[FloatVal]) 

VALUES  (@DatabaseID,@Type,1,1,@LongVal,@StringVal,@FloatVal) ",
    restrictedObject.RestrictionsTableName, restrictedObject.DatabaseIdentifierName);

                conn.Execute(query, new
                {
                    Type = (int)RestrictionType.Duplex,
                    DatabaseID = restrictedObject.DatabaseID,
                    LongVal = (int)restrictedObject.DenyDuplexSetting,
                    StringVal = (string)null,
                    FloatVal = (double?)null
                }, CurrentTransaction);
            }

            #endregion


            #region joblimit

            // The job cost limit goes into FloatVal, since it is fractional, and LongVal is left
            // at 0.
            if (restrictedObject.DenyJobCostEnabled)
            {
                string query = string.Format(@"INSERT INTO {0}
({1},[RestrictionTypeID],[Priority],[BoolVal],[LongVal],[StringVal],[FloatVal]) 

VALUES  (@DatabaseID,@Type,1,1,@LongVal,@StringVal,@FloatVal) ",
    restrictedObject.RestrictionsTableName, restrictedObject.DatabaseIdentifierName);

                conn.Execute(query, new
                {
                    Type = (int)RestrictionType.JobCost,
                    DatabaseID = restrictedObject.DatabaseID,
                    LongVal = 0,
                    StringVal = (string)null,
                    FloatVal = restrictedObject.DenyJobCost
                }, CurrentTransaction);
            }

            #endregion
        }
    }
}
