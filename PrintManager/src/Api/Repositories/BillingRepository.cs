/*
 * Reads and writes billing projects in the Billings table with Dapper, where a project may point
 * at a parent project through ParentID and the parent's name is joined in from the same table.
 * Most methods open a connection from GetConnection and dispose it when done, but the parent
 * helpers reuse the one they are handed, so ImportBilling runs every row, its parent lookups and
 * any parent creation over a single connection. Both the import and CreateProject treat a row as a
 * duplicate when its name and parent match a row whose Active is above zero. Password checks read
 * a stored hash in which a parent's password wins over the child's own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using Dapper;
using PrintManager.Api.Models;
using PrintManager.Common;
using PrintManager.Net35;
using PrintManager.Repositories;

namespace PrintManager.Api.Repositories
{
    /// <summary>
    /// GetConnection comes from PMPBaseRepository, and Settings.Signature is used in password
    /// checks.
    /// </summary>
    public class BillingRepository : PMPBaseRepository
    {
        /// <summary>
        /// Returns null when no row has this ID or when the row is not in the Active state.
        /// ParentName is null for a top-level project because of the left self-join.
        /// </summary>
        public BillingModel GetProject(int projectID)
        {
            using (var connection = GetConnection())
            {
                return connection.Query<BillingModel>(@"
SELECT
    b.BillingID,
    b.Name,
    b.Description,
    b.Billable,
    b.PasswordOption,
    b.ParentID,
    bb.Name as ParentName,
    b.Pincode
FROM Billings b
LEFT JOIN Billings bb on bb.BillingID = b.ParentID
WHERE b.BillingID = @projectID AND b.Active = @Active
", new
                {
                    projectID = projectID,
                    Active = ActiveState.Active
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Unlike GetProject, this also returns Password and Markup, and the WHERE clause has no
        /// Active filter, so a project in any state is returned.
        /// </summary>
        public BillingModel GetProjectForUpdate(int projectID)
        {
            using (var connection = GetConnection())
            {
                return connection.Query<BillingModel>(@"
SELECT
    b.BillingID,
    b.Name,
    b.Description,
    b.Billable,
    b.PasswordOption,
    b.ParentID,
    bb.Name as ParentName,
    b.Pincode,
    b.Password,
    b.Markup
FROM Billings b
LEFT JOIN Billings bb on bb.BillingID = b.ParentID
WHERE b.BillingID = @projectID
", new
                {
                    projectID = projectID,
                    Active = ActiveState.Active
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Matches only active rows. If several active projects share the pincode, the first row
        /// the server returns is used.
        /// </summary>
        public BillingModel GetProjectByPincode(string pincode)
        {
            using (var connection = GetConnection())
            {
                return connection.Query<BillingModel>(@"
SELECT
    b.BillingID,
    b.Name,
    b.Description,
    b.Billable,
    b.PasswordOption,
    b.ParentID,
    bb.Name as ParentName,
    b.Pincode
FROM Billings b
LEFT JOIN Billings bb on bb.BillingID = b.ParentID
WHERE b.Pincode = @pincode AND b.Active = @Active
", new
                {
                    pincode = pincode,
                    Active = ActiveState.Active
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// ParentID is read from the joined parent row rather than from b.ParentID, so it comes
        /// back null when the referenced parent row does not exist. LastJobDate is null when
        /// LastJobID matches no job.
        /// </summary>
        public List<BillingModel> GetAllProjects()
        {
            string sql = @"
select
    b.BillingID,
    b.Name,
    b.Description,
    b.PasswordOption,
    b.PincodeOption,
    b.Billable,
    bb.BillingID as ParentID,
    bb.Name as ParentName,
    j.TimeSubmittedUTC as LastJobDate
from Billings b
left join Billings bb on b.ParentID = bb.BillingID
left join Jobs j on j.JobID = b.LastJobID
WHERE b.Active = @Active
order by Name, ParentName;
";

            using (var connection = GetConnection())
            {
                return connection.Query<BillingModel>(sql, new
                {
                    Active = ActiveState.Active
                }).ToList();
            }
        }

        /// <summary>
        /// Returns every row except those in the Removed state, which includes inactive ones, with
        /// the contact, pincode and markup columns that GetAllProjects leaves out.
        /// </summary>
        public List<BillingModel> GetAllProjectsExceptDeleted()
        {
            string sql = @"
select
    b.BillingID,
    b.Name,
    b.Description,
    b.PasswordOption,
    b.PincodeOption,
    b.Billable,
    b.Active,
    b.Company,
    b.BillingAddress,
    b.BillingPhone,
    b.BillingEmail,
    b.Pincode,
    b.Markup,
    bb.BillingID as ParentID,
    bb.Name as ParentName,
    j.TimeSubmittedUTC as LastJobDate
from Billings b
left join Billings bb on b.ParentID = bb.BillingID
left join Jobs j on j.JobID = b.LastJobID
WHERE b.Active != @Removed
order by Name, ParentName;
";

            using (var connection = GetConnection())
            {
                return connection.Query<BillingModel>(sql, new
                {
                    Removed = ActiveState.Removed
                }).ToList();
            }
        }

        /// <summary>
        /// Same columns as GetAllProjectsExceptDeleted, but with no WHERE clause, so removed rows
        /// are included as well.
        /// </summary>
        public List<BillingModel> GetAllProjectsAnyStatus()
        {
            string sql = @"
select
    b.BillingID,
    b.Name,
    b.Description,
    b.PasswordOption,
    b.PincodeOption,
    b.Billable,
    b.Active,
    b.Company,
    b.BillingAddress,
    b.BillingPhone,
    b.BillingEmail,
    b.Pincode,
    b.Markup,
    bb.BillingID as ParentID,
    bb.Name as ParentName,
    j.TimeSubmittedUTC as LastJobDate
from Billings b
left join Billings bb on b.ParentID = bb.BillingID
left join Jobs j on j.JobID = b.LastJobID
order by Name, ParentName;
";

            using (var connection = GetConnection())
            {
                return connection.Query<BillingModel>(sql, null).ToList();
            }
        }

        public List<BillingModel> GetProjects(IList<int> ids)
        {
            string sql = @"
select
    b.BillingID,
    b.Name,
    b.Description,
    bb.BillingID as ParentID,
    bb.Name as ParentName,
    j.TimeSubmittedUTC as LastJobDate,
    b.Active
from Billings b
left join Billings bb on b.ParentID = bb.BillingID
left join Jobs j on j.JobID = b.LastJobID
where b.BillingID in @ids and b.Active = @Active
order by Name, ParentName;
";

            using (var connection = GetConnection())
            {
                return connection.Query<BillingModel>(sql, new
                {
                    ids,
                    Active = ActiveState.Active
                }).ToList();
            }
        }

        /// <summary>
        /// The SQL appends '%', so this is a prefix match: "Acc" finds "Accounting" and every child
        /// of a parent named "Accounting". LIKE wildcards inside the term stay active, and there is
        /// no Active filter.
        /// </summary>
        public List<BillingModel> SearchProjects(string searchTerm)
        {
            string sql = @"
set @searchTerm = @searchTerm + '%';

select
    b.BillingID,
    b.Name,
    b.Description,
    bb.BillingID as ParentID,
    bb.Name as ParentName,
    j.TimeSubmittedUTC as LastJobDate,
    b.Active
from Billings b
left join Billings bb on b.ParentID = bb.BillingID
left join Jobs j on j.JobID = b.LastJobID
where 
    (b.Name like @searchTerm or bb.Name like @searchTerm)
order by Name, ParentName;
";

            using (var connection = GetConnection())
            {
                return connection.Query<BillingModel>(sql, new
                {
                    searchTerm = searchTerm
                }).ToList();
            }
        }



        /// <summary>
        /// Each import runs one batch with no surrounding transaction, so rows already written stay
        /// in place if a later row throws. The parents dictionary, when given, serves as a name
        /// cache for GetParentID and is filled as parents are found or created, so later rows and
        /// later calls with the same dictionary reuse those IDs.
        /// </summary>
        public List<BillingImportResult> ImportBilling(IEnumerable<BillingImport> imports, bool importDuplicate, bool autoCreateParents = false, Dictionary<string, List<BillingImportResult>> parents = null, ItemImportedDelegate statusCallback = null)
        {
            // @ParentID is 0 only when GetParentID failed to find or create the parent, and the
            // batch then returns a null BillingID without writing. A top-level row sends null,
            // which does not equal 0, so it continues. The duplicate test treats a null parent as
            // 0 on both sides.
            string sql = @"
declare @isDuplicate bit
declare @BillingID int SET @BillingID = null

if(@ParentID = 0) BEGIN
	Select @BillingID AS BillingID, cast(0 as bit) as Duplicate
	RETURN
END

SET @BillingID = (select Top 1 BillingID FROM Billings WHERE [Name] = @BillingName AND Active > 0 AND 
isnull(@ParentID,0) = isnull([ParentID],0))




if(@BillingID is NULL) BEGIN

SET @isDuplicate = 0

INSERT INTO [Billings]
           ([ParentID]
           ,[Name]
           ,[Description]
           ,[Active]
           ,[Billable]
           ,[Markup]
           ,[PasswordOption]
           ,[Password]
           ,[PincodeOption]
           ,[Pincode]
           ,[Company]
           ,[BillingAddress]
           ,[BillingPhone]
           ,[BillingEmail])
     VALUES
           (@ParentID
           ,@BillingName
           ,@Description 
           ,@Active
           ,@Billable
           ,@Markup
           ,@PasswordOption
           ,@Password
           ,@PincodeOption
           ,@Pincode
           ,@Company
           ,@BillingAddress
           ,@BillingPhone
           ,@BillingEmail)
           
           
           SET @BillingID = SCOPE_IDENTITY()

END

else BEGIN

	SET @isDuplicate = 1

	if(@importDuplicate = 1) BEGIN

	UPDATE [Billings]
	   SET [ParentID] = @ParentID
		  ,[Name] = @BillingName
		  ,[Description] = @Description
		  ,[Active] = @Active
		  ,[Billable] = @Billable
		  ,[Markup] = @Markup
		  ,[PasswordOption] = @PasswordOption
		  ,[Password] = @Password
		  ,[PincodeOption] = @PincodeOption
		  ,[Pincode] = @Pincode
		  ,[Company] = @Company
		  ,[BillingAddress] = @BillingAddress
		  ,[BillingPhone] = @BillingPhone
		  ,[BillingEmail] = @BillingEmail
	 WHERE BillingID = @BillingID


	END

END


Select @BillingID AS BillingID, @isDuplicate as Duplicate

";


            // One connection is shared by every row and by the parent lookups made inside
            // GetParentID.
            using (var connection = GetConnection())
            {
                var results = new List<BillingImportResult>();
                var importCount = 0;
                foreach (var im in imports)
                {
                    // GetParentID runs while the parameter object is built, so a parent may be
                    // created before this row's batch runs. Billable.Value throws if the nullable
                    // is empty. The option columns depend on whether a password or qualified
                    // pincode is present: a non-empty password gives Prompt, and a non-empty
                    // pincode gives Custom.
                    var result = connection.Query<BillingImportResult>(sql, new
                    {
                        importDuplicate = importDuplicate,
                        Active = ActiveState.Active,
                        BillingName = im.BillingName,
                        ParentID = (im.TopLevel()) ? null : (int?)GetParentID(im.Parent, autoCreateParents, connection, parents),
                        Billable = (int)im.Billable.Value,
                        Description = im.Description,
                        Company = im.Company,
                        BillingAddress = im.BillingAddress,
                        BillingEmail = im.BillingEmail.GetAsValidEmail(),
                        BillingPhone = im.BillingPhone,
                        Markup = im.GetMarkupForDB(),
                        Password = im.GetEncryptedPassword(),
                        PasswordOption = string.IsNullOrEmpty(im.Password) ? (int)PasswordOption.None : (int)PasswordOption.Prompt,
                        Pincode = im.QualifiedPincode(),
                        PincodeOption = string.IsNullOrEmpty(im.QualifiedPincode()) ? (int)PincodeOption.None : (int)PincodeOption.Custom
                    }).FirstOrDefault();

                    // The query always selects one row, even when nothing was written, so a result
                    // is expected here; with importDuplicate false a duplicate comes back with its
                    // existing BillingID and Duplicate set to 1. A row whose parent was not found
                    // (GetParentID gives 0) is not written and comes back without a BillingID.
                    result.ImportedAccount = im;
                    results.Add(result);
                    // The callback receives a running count, 1 after the first row, 2 after the
                    // second and so on, and is called after the result has been stored.
                    if (statusCallback != null)
                    {
                        statusCallback(++importCount);
                    }
                }

                return results;
            }

        }

        /// <summary>
        /// Looks up the first active billing with this name, whatever its own parent, and returns 0
        /// when none is found. With createIfNotExist the new row is inserted with only Name
        /// supplied, so its other columns take their database defaults.
        /// </summary>
        protected int GetParentIDbyName(string parentName, IDbConnection connection, bool createIfNotExist)
        {
            return connection.Query<int>(@"
declare @BillingID int set @BillingID = 0
set @BillingID = isnull((SELECT Top 1 BillingID From [Billings] WHERE Active=@Active AND [Name] = @parentName),0)

if(@BillingID = 0 AND @createIfNotExist = 1) BEGIN

	INSERT INTO [Billings]([Name])
     VALUES(@parentName)
     
     SET @BillingID = SCOPE_IDENTITY()


END

Select @BillingID

", new
            {
                parentName = parentName,
                Active = ActiveState.Active,
                createIfNotExist = createIfNotExist
            }).FirstOrDefault();

        }



        /// <summary>
        /// Returns 0 when the parent cannot be resolved, and also when both parents and connection
        /// are null. An empty name throws instead of being treated as top-level, so callers check
        /// TopLevel() first.
        /// </summary>
        int GetParentID(string parentName, bool autoCreateParents = false, IDbConnection connection = null, Dictionary<string, List<BillingImportResult>> parents = null)
        {
            int ID = 0;

            if (string.IsNullOrEmpty(parentName))
            {
                throw new ArgumentNullException(nameof(parentName));
            }

            if (parents != null)
            {
                //try to find a cached parent
                List<BillingImportResult> cached;
                // Keys are lowercased, so "Sales" and "SALES" share one cache entry. The caller's
                // dictionary must follow the same rule for its entries to be found.
                if (parents.TryGetValue(parentName.ToLower(), out cached))
                {
                    return cached.FirstOrDefault().BillingID.Value; //assume the first parent we found is the right one
                }
                else
                {
                    //if we didn't find the parent, look in DB
                    ID = GetParentIDbyName(parentName, connection, autoCreateParents);

                    // A miss (0) is not cached, so a parent not found now is looked up again for
                    // the next row that names it.
                    if (ID != 0)
                    {
                        parents.Add(parentName.ToLower(), new List<BillingImportResult> { new BillingImportResult { BillingID = ID, ImportedAccount = new BillingImport { BillingName = parentName } } });
                    }

                }
            }
            else if (connection != null)
            {
                ID = GetParentIDbyName(parentName, connection, autoCreateParents);
            }

            return ID;
        }

        /// <summary>
        /// Throws for a null project. PasswordOption is read from the model passed in, not
        /// reloaded, so a stale model decides whether a check happens.
        /// </summary>
        public bool CheckProjectPassword(BillingModel project, string password)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            // Only projects set to PasswordOption.Prompt are checked; every other option accepts
            // any password, null included.
            if (project.PasswordOption == PasswordOption.Prompt)
            {
                // The hash comes from GetProjectPasswordHash, so a child project is checked
                // against its parent's password whenever the parent has one.
                string passwordHash = GetProjectPasswordHash(project.BillingID);

                // The project name and Settings.Signature go into the verification along with the
                // hash and password, so renaming a project changes what the stored hash is checked
                // against.
                return new PMPSecurityV2().VerifyPassword(passwordHash, password, project.Name, Settings.Signature);
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Checks every row in any Active state except the one with billingID. Passing the
        /// project's own ID keeps its current pincode from counting as a clash.
        /// </summary>
        public bool PincodeExists(string pincode, int billingID)
        {
            if (string.IsNullOrEmpty(pincode))
            {
                throw new ArgumentNullException("pincode");
            }

            using (var connection = GetConnection())
            {
                var result = connection.Query<string>(@"
                SELECT Pincode
                FROM Billings
                WHERE Pincode = @pincode AND 
                    BillingID != @billingID
            ", new
                {
                    pincode = pincode,
                    billingID = billingID
                }).FirstOrDefault();

                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// The match ignores case through UPPER on both sides and is not scoped by parent, unlike
        /// the duplicate test in CreateProject. A billingID of 0 or less checks all rows, as when a
        /// project is being created.
        /// </summary>
        public bool NameExists(string name, int billingID = 0)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            string sql = "";
            if (billingID > 0)
            {
                sql = "SELECT BillingID FROM Billings WHERE UPPER(Name) = UPPER(@name) AND BillingID != @billingID";
            }
            else
            {
                sql = "SELECT BillingID FROM Billings WHERE UPPER(Name) = UPPER(@name)";
            }

            using (var connection = GetConnection())
            {
                var result = connection.Query<string>(sql, new
                {
                    name = name,
                    billingID = billingID
                }).FirstOrDefault();

                // Any row found gives a non-empty result, and that is what makes the method return
                // true.
                if (string.IsNullOrEmpty(result))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// COALESCE takes the parent's password first and falls back to the project's own only when
        /// the parent has none or there is no parent. Returns null when the project ID has no row.
        /// </summary>
        private string GetProjectPasswordHash(int projectID)
        {
            using (var connection = GetConnection())
            {
                return connection.Query<string>(@"
SELECT
    COALESCE(parent.Password, b.Password) as Password
FROM Billings b
LEFT JOIN Billings parent on b.ParentID = parent.BillingID
WHERE b.BillingID = @projectID
", new
                {
                    projectID = projectID
                }).FirstOrDefault();
            }
        }

        /// <summary>
        /// If an active row with the same name and parent already exists, nothing is written and
        /// its existing ID is returned, so the caller cannot tell from the return value alone
        /// whether a row was created.
        /// </summary>
        public int CreateProject(BillingModel project)
        {
            string sql = @"
declare @isDuplicate bit
declare @BillingID int SET @BillingID = null

SET @BillingID = (select Top 1 BillingID FROM Billings WHERE [Name] = @Name AND Active > 0 AND 
isnull(@ParentID,0) = isnull([ParentID],0))

if(@BillingID is NULL) BEGIN

SET @isDuplicate = 0

INSERT INTO [Billings]
           ([ParentID]
           ,[Name]
           ,[Description]
           ,[Active]
           ,[Billable]
           ,[Markup]
           ,[PasswordOption]
           ,[Password]
           ,[PincodeOption]
           ,[Pincode]
           ,[Company]
           ,[BillingAddress]
           ,[BillingPhone]
           ,[BillingEmail])
     VALUES
           (@ParentID
           ,@Name
           ,@Description 
           ,@Active
           ,@Billable
           ,@Markup
           ,@PasswordOption
           ,@Password
           ,@PincodeOption
           ,@Pincode
           ,@Company
           ,@BillingAddress
           ,@BillingPhone
           ,@BillingEmail)
           
           
           SET @BillingID = SCOPE_IDENTITY()

END

Select @BillingID AS BillingID

";

            // A ParentID of 0 or less is stored as null, which makes the project top-level.
            // PasswordOption and PincodeOption are stored as 0 when there is no password or
            // qualified pincode, whatever the model says. QuerySingle throws unless exactly one
            // row comes back.
            using (var connection = GetConnection())
            {
                // The batch selects the new BillingID, or the existing one for a duplicate.
                return connection.QuerySingle<int>(sql, new
                               {
                                   ParentID = (project.ParentID > 0) ? project.ParentID : null,
                                   Name = project.Name,
                                   Description = project.Description,
                                   Active = project.Active,
                                   Billable = (int)project.Billable,
                                   Markup = project.Markup,
                                   PasswordOption = (string.IsNullOrEmpty(project.Password)) ? 0 : (int)project.PasswordOption,
                                   Password = project.GetPassword(),
                                   PincodeOption = (string.IsNullOrEmpty(project.QualifiedPincodeString())) ? 0 : (int)project.PinCodeOption,
                                   Pincode = project.QualifiedPincodeString(),
                                   Company = project.Company,
                                   BillingAddress = project.BillingAddress,
                                   BillingPhone = project.BillingPhone,
                                   BillingEmail = project.BillingEmail.GetAsValidEmail()
                               });
            }
        }

        /// <summary>
        /// Dapper binds the model's properties by name. ParentID is not in the SET list, so the
        /// parent cannot be changed here, and Password is written from the model's Password
        /// property as it stands, whereas CreateProject stores GetPassword().
        /// </summary>
        public int UpdateProject(BillingModel project)
        {
            string sql = @"
               UPDATE [Billings]
	           SET [Name] = @Name
		          ,[Description] = @Description
		          ,[Active] = @Active
		          ,[Billable] = @Billable
		          ,[PasswordOption] = @PasswordOption
		          ,[Password] = @Password
		          ,[PincodeOption] = @PincodeOption
		          ,[Pincode] = @Pincode
		          ,[Company] = @Company
		          ,[BillingAddress] = @BillingAddress
		          ,[BillingPhone] = @BillingPhone
		          ,[BillingEmail] = @BillingEmail
                  ,[Markup] = @Markup
	         WHERE BillingID = @BillingID
            ";

            using (var connection = GetConnection())
            {
                // Returns the number of rows affected, which is 0 when no row has the model's
                // BillingID.
                return connection.Execute(sql, project);
            }
        }

        /// <summary>
        /// Receives the number of import rows processed so far.
        /// </summary>
        public delegate void ItemImportedDelegate(int count);
    }
}
