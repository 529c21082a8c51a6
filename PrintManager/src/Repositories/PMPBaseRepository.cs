/*
 * Provides SQL Server data access through Dapper for the print manager. On first use of the type,
 * a static constructor logs the connection string with the password removed, then opens one
 * connection to load the single database settings row and the user privacy option; any exception
 * leaves default settings in place. Instance helpers open a fresh connection per call through the
 * virtual GetConnection and dispose it afterwards, while static overloads take an open connection
 * from the caller so several statements can share it. Configuration values are stored as strings
 * in the Configuration table and converted by type on read and write. PMPCommonRepository builds
 * on these helpers for domains, users, balances, email settings and web session tokens.
 */
using Dapper;
using NLog;
using PrintManager.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;

namespace PrintManager.Repositories
{
    public abstract class PMPBaseRepository
    {
        /// <summary>
        /// Assigned only in the static constructor: either the first _DB_STATS row, or a new
        /// default object when there is no row or when opening or querying throws.
        /// </summary>
        private static readonly Common.PMPDatabaseSettings _settings;
        /// <summary>
        /// Static field initializers, including logger further down, run before the static
        /// constructor body, so both this value and logger are ready when the constructor uses
        /// them.
        /// </summary>
        private static readonly string _connectionString = GetConnectionString();
        public static Common.UserPrivacyOption UserPrivacy { get; }
        /// <summary>
        /// GetConnection reads this virtual property rather than the static field, so a subclass
        /// override changes where every instance helper connects.
        /// </summary>
        public virtual string ConnectionString => _connectionString;
        public Common.PMPDatabaseSettings Settings => _settings;

        static PMPBaseRepository()
        {
            // The builder parses the string so the Password key can be dropped and the debug log
            // never contains the password.
            var _logged = new SqlConnectionStringBuilder(_connectionString);
            _logged.Remove("Password");
            logger.Debug("Using connection string: \"{0}\"", _logged.ConnectionString);
            using (SqlConnection _connection = new SqlConnection(_connectionString))
            {
                // Catches every exception, so type initialization does not fail when the database
                // is unreachable; callers only see the default settings.
                try
                {
                    _connection.Open();

                    // With no row in _DB_STATS this falls back to a default object.
                    _settings = _connection.Query<Common.PMPDatabaseSettings>(@"SELECT Top 1 [Signature],[SignatureHash], [Version], [License], [EvaluationMode] FROM [_DB_STATS]")
                         .FirstOrDefault() ?? new Common.PMPDatabaseSettings();

                    // Runs on the same open connection as the settings query, so a failure here
                    // also lands in the catch below.
                    UserPrivacy = GetConfiguration<Common.UserPrivacyOption>(_connection, Common.BaseUserView.UserPrivacyConfigurationKey, Common.ConfigCategories.None);
                }
                catch (Exception)
                {
                    _settings = new Common.PMPDatabaseSettings();
                }

            }
        }

        /// <summary>
        /// Returns an already opened connection. The caller owns it and must dispose it, which each
        /// instance helper does with using.
        /// </summary>
        protected virtual SqlConnection GetConnection()
        {
            var _connection = new SqlConnection(ConnectionString);
            _connection.Open();

            return _connection;
        }

        public static string GetConnectionString()
        {
            var dboptions = new PMDatabaseConnectionOptions(true);
            return dboptions.GetConnectionString(true);
        }

        /// <summary>
        /// Dapper buffers Query results by default, so the rows are fully read before the using
        /// block disposes the connection.
        /// </summary>
        internal virtual IEnumerable<T> Query<T>(string query, object param = null)
        {
            using (var _connection = GetConnection())
            {
                return Query<T>(_connection, query, param);
            }
        }

        internal static IEnumerable<T> Query<T>(SqlConnection conn, string query, object param = null)
        {
            return conn.Query<T>(query, param);
        }

        /// <summary>
        /// Opens and disposes a connection for a single command. isProcedure is forwarded so a
        /// stored procedure name can be run.
        /// </summary>
        internal virtual int Execute(string query, object param = null, bool isProcedure = false)
        {
            using (var _connection = GetConnection())
            {
                if (isProcedure)
                {
                    return Execute(_connection, query, param, isProcedure);
                }
                return Execute(_connection, query, param);
            }
        }

        internal static int Execute(System.Data.SqlClient.SqlConnection conn, string query, object param = null, bool isProcedure = false)
        {
            // With isProcedure true, query is a stored procedure name rather than SQL text.
            // Returns the affected-row count Dapper reports.
            return isProcedure ? conn.Execute(query, param, commandType: CommandType.StoredProcedure) : conn.Execute(query, param);
        }

        public T GetConfiguration<T>(string Attribute, Common.ConfigCategories Category)
        {
            using (var _connection = GetConnection())
            {
                return GetConfiguration<T>(_connection, Attribute, Category);
            }
        }

        /// <summary>
        /// When the category's numeric value is 0 or null, the filter matches any category, and Top
        /// 1 without ORDER BY returns one of them. A missing or empty Data value gives default(T).
        /// bool is parsed by XmlConvert, which accepts "true", "false", "1" and "0". Every other
        /// type goes through its TypeDescriptor converter with the invariant culture, so "42" read
        /// as int gives 42. An enum stored as "2" by SetConfiguration parses back to the member
        /// with value 2.
        /// </summary>
        protected static T GetConfiguration<T>(SqlConnection conn, string Attribute, Common.ConfigCategories Category)
        {
            var _data = Query<string>(conn, @"Select Top 1 Data FROM Configuration WHERE Attribute=@Attribute AND (isnull(@Category,0) = 0 OR [Category] = @Category)",
                new
                {
                    Attribute,
                    Category
                })
                .FirstOrDefault();

            if (string.IsNullOrEmpty(_data))
                return default(T);
            else if (typeof(T) == typeof(bool))
                return (T)(object)XmlConvert.ToBoolean(_data);
            else
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, _data);
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Uses its own connection. For several writes in a row, the static overload can share one
        /// open connection.
        /// </summary>
        public void SetConfiguration<T>(string Attribute, Common.ConfigCategories Category, T Value)
        {
            using (var _connection = GetConnection())
            {
                SetConfiguration<T>(_connection, Attribute, Category, Value);
            }
        }

        /// <summary>
        /// Existence is checked with the same category filter as the update. If the row exists
        /// only under another category and a non-zero category is passed, a row is inserted under
        /// that category.
        /// </summary>
        public static void SetConfiguration<T>(SqlConnection conn, string Attribute, Common.ConfigCategories Category, T Value)
        {
            // This is an upsert keyed by Attribute and category. With category 0 or null, an
            // existing row under any category counts, and the UPDATE rewrites Data on every row
            // with that Attribute. The INSERT stores 0 for a null category.
            var _sql = @"
if not exists (Select NULL From [Configuration] WHERE [Attribute] = @Attribute AND (isnull(@Category,0) = 0 OR [Category] = @Category)) BEGIN

INSERT INTO [Configuration]([Category],[Attribute],[Data])
     VALUES ( isnull(@Category,0),@Attribute,@Data)


END else BEGIN

UPDATE [Configuration]
   SET [Data] = @Data
 WHERE [Attribute] = @Attribute AND (isnull(@Category,0) = 0 OR [Category] = @Category)

END
";
            string _data = null;
            var _type = typeof(T);

            // A bool is written as "1" or "0": true becomes 1 via Convert.ToInt32, and
            // XmlConvert.ToString gives "1". GetConfiguration's XmlConvert.ToBoolean reads it
            // back.
            if (_type == typeof(bool))
                _data = XmlConvert.ToString(Convert.ToInt32(Value));
            else if (_type.IsEnum)
                _data = ((Enum)(object)Value).ToString("d"); // "d" to get the enum value as a decimal integer
            else
                _data = TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(Value);

            conn.Execute(_sql,
                new
                {
                    Attribute,
                    Category,
                    Data = _data
                });
        }
    }

    public class PMPCommonRepository : PMPBaseRepository
    {
        /// <summary>
        /// Each construction queries the privacy option and writes the shared static HideUserName
        /// flag, so the latest constructed repository decides it for the whole process.
        /// </summary>
        public PMPCommonRepository() : base()
        {
            var privacySetting = this.GetConfiguration<Common.UserPrivacyOption>(Common.BaseUserView.UserPrivacyConfigurationKey, Common.ConfigCategories.None);
            // Names are hidden for every value except Show, including the default(T) returned when
            // the key is absent.
            Common.BaseUserView.HideUserName = privacySetting != Common.UserPrivacyOption.Show;
        }

        /// <summary>
        /// Only active domains are returned. Including the built-in domain sorts by Type
        /// descending; excluding it filters that type out and sorts by Type ascending. Both then
        /// order by Priority.
        /// </summary>
        public IList<Domain> GetDomains(bool includeBuiltInDomain = true)
        {
            using (var _connection = GetConnection())
            {
                IEnumerable<Domain> domains;
                if (includeBuiltInDomain)
                {
                    domains = _connection.Query<Domain>(@"SELECT DomainID, DomainName, [Type] FROM Domains WHERE Active > 0 ORDER BY Type DESC, Priority ASC");
                }
                else
                {
                    domains = _connection.Query<Domain>(@"SELECT DomainID, DomainName, [Type]  FROM Domains WHERE [Type] <> @type AND Active > 0 ORDER BY Type ASC, Priority ASC ",
                        new
                        {
                            type = Domain.Types.BuiltIn
                        });
                }
                return domains.ToList();
            }
        }

        /// <summary>
        /// Returns the NetBIOS name of a PrimaryInstall service row, or null when there is none.
        /// </summary>
        public string GetPrimaryServerName()
        {
            using (var _connection = GetConnection())
            {
                return _connection
                    .Query<string>(@"select [NetBIOSName] from [Services] where [Type]=@PrimaryInstall",
                        new
                        {
                            PrimaryInstall = ServiceType.PrimaryInstall
                        })
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// No result is returned. A connection or execution failure surfaces as an exception, which
        /// is how callers detect a problem.
        /// </summary>
        public void TestDatabaseAccess()
        {
            using (var _connection = GetConnection())
            {
                _connection.Execute("TestConnection");
            }
        }

        /// <summary>
        /// Returns null when EmailSettings has no row. The password is replaced only when
        /// decryption succeeds; otherwise the stored value is left in Password. Decryption uses the
        /// SignatureHash loaded by the static constructor.
        /// </summary>
        public Email.EmailSettings GetEmailSettings()
        {
            using (var _connection = GetConnection())
            {
                var settings = _connection
                    .Query<Email.EmailSettings>(@"
SELECT Top 1
    [EmailSettingID] AS Id,
    [Enabled],
    [Server],
    [Port],
    [UserName],
    [Password],
    [FromAddress] AS FromAddress,
    [TLS]
FROM [EmailSettings]
")
                    .FirstOrDefault();

                if (settings != null && new Net35.PMPSecurityV2().DecryptData(settings.Password, "EMAIL_PASSWORD_KEY", out var emailPassword, Settings.SignatureHash))
                {
                    settings.Password = emailPassword;
                }

                return settings;
            }
        }

        /// <summary>
        /// True when the user with ID 1 has a non-null, non-empty password.
        /// </summary>
        public bool MasterPasswordIsConfigured()
        {
            string MasterPasswords;

            using (var _connection = GetConnection())
            {
                int userID = 1;
                MasterPasswords = _connection
                    .Query<string>(@"SELECT [Password] FROM [Users] WHERE [UserID] = 1 ",
                        new
                        {
                            userID
                        })
                    .FirstOrDefault();
            }

            return !string.IsNullOrEmpty(MasterPasswords);
        }

        /// <summary>
        /// Convert(bit, DomainID) yields 1 for any non-zero ID. With no active non-built-in domain,
        /// FirstOrDefault gives false and the method returns true.
        /// </summary>
        public bool IsWorkgroup()
        {
            using (var _connection = GetConnection())
            {
                return !_connection.Query<bool>(@"Select Convert(bit,DomainID) From Domains WHERE Active > 0 AND [Type] <> @BuiltIn ",
                        new { BuiltIn = Common.Domain.Types.BuiltIn })
                            .FirstOrDefault();
            }
        }

        /// <summary>
        /// An empty or null domain name redirects to the built-in domain lookup. Rows with null or
        /// empty passwords are skipped, and null is returned when nothing matches.
        /// </summary>
        public string GetHashedPassword(string userName, string domainName)
        {
            if (string.IsNullOrEmpty(domainName))
            {
                return GetBuiltInDomainHashedPassword(userName);
            }

            string password;

            var query = @"
SELECT Password
FROM Users
INNER JOIN Domains ON Users.DomainID = Domains.DomainID
WHERE Password IS NOT NULL AND Password <> '' AND UserName = @userName AND DomainName = @domainName
";

            using (var _connection = GetConnection())
            {
                password = _connection
                    .Query<string>(query, new
                    {
                        userName,
                        domainName
                    })
                    .FirstOrDefault();
            }

            return password;
        }

        public string GetBuiltInDomainHashedPassword(string userName)
        {
            string password;

            var query = @"
SELECT Password
FROM Users
INNER JOIN Domains ON Users.DomainID = Domains.DomainID
WHERE Password IS NOT NULL AND Password <> '' AND UserName = @userName AND Domains.Type = @BuiltIn
";

            using (var _connection = GetConnection())
            {
                password = _connection
                    .Query<string>(query, new
                    {
                        userName,
                        BuiltIn = Domain.Types.BuiltIn
                    })
                    .FirstOrDefault();
            }

            return password;
        }

        /// <summary>
        /// The left join keeps users without a domain. A user counts when active and either
        /// domainless or in an active domain. COUNT always yields one row, so First cannot fail on
        /// an empty table.
        /// </summary>
        public int GetActiveUserCount()
        {
            using (var _connection = GetConnection())
            {
                return _connection
                    .Query<int>(@"
select
    count(1)
from
    Users u
left join
    Domains d on d.DomainID = u.DomainID
where
    u.Active = 1 and(u.DomainID is null or d.Active = 1);
            ")
                    .First();
            }
        }

        /// <summary>
        /// Only updates an existing UserBalances row. When no row matches, nothing is inserted and
        /// no error is raised.
        /// </summary>
        public void SetUnlimitedBalance(int userID, int balanceID, bool unlimited)
        {
            using (var _connection = GetConnection())
            {
                _connection.Execute(@"
UPDATE UserBalances
SET Unlimited = @unlimited
WHERE UserID = @userID AND BalanceID = @balanceID;
", new
                {
                    userID,
                    balanceID,
                    unlimited
                });
            }
        }

        /// <summary>
        /// Same as SetUnlimitedBalance but for group/OU balances. A missing row is left missing.
        /// </summary>
        public void SetUnlimitedBalanceGroupOU(int GroupOUID, int balanceID, bool unlimited)
        {
            using (var _connection = GetConnection())
            {
                _connection.Execute(@"
UPDATE GroupOUBalances
SET Unlimited = @unlimited
WHERE GroupOUID = @GroupOUID AND BalanceID = @balanceID;
", new
                {
                    GroupOUID,
                    balanceID,
                    unlimited
                });
            }
        }

        /// <summary>
        /// Returns null for an unknown user. PrimaryGroupID is null when the user has no primary
        /// membership. DomainName is empty when the domain is missing or its type is 0. AdminLevel
        /// and AdminRightsFlags default to 0.
        /// </summary>
        public UserData GetUserData(int userID)
        {
            var query = @"
SELECT
    u.UserID,
    u.UserName,
    u.FullName,
    u.Email,
    ugm.GroupOUID AS PrimaryGroupID,
    u.ADOverrideBits,
    u.ADUserField01,
    u.ADUserField02,
    u.ADUserField03,
    u.ADUserField04,
    u.ADUserField05,
    case when isnull(d.Type, 0) = 0 then '' else d.DomainName end as DomainName,
    ISNULL(u.AdminLevel, 0) as AdminLevel,
    ISNULL(u.AdminRightsFlags, 0) as AdminRightsFlags,
    u.PrinterRestrictionEnabled,
    u.ServerRestrictionEnabled,
    u.DomainRestrictionEnabled,
    u.OURestrictionEnabled,
    u.GroupRestrictionEnabled,
    u.UseCustomPassword
FROM Users u
Left Join UserGroupMemberships ugm on u.UserID = ugm.UserID AND IsPrimary=1
LEFT JOIN Domains d on d.DomainID = u.DomainID
WHERE u.UserID = @userID
";
            using (var _connection = GetConnection())
            {
                return _connection.Query<UserData>(query, new { userID }).FirstOrDefault();
            }
        }

        /// <summary>
        /// The batch first purges sessions whose expiration is at or before local now, then updates
        /// or inserts this session. Type = Type keeps the stored type of an existing session. The
        /// result is true when the row count Execute reports for the batch is positive.
        /// </summary>
        public bool StoreWebServiceCredentials(DatabaseWebSession sessionToken)
        {
            var _sql = @"
				DELETE FROM WebSessions
				WHERE Expiration <= @Expired;

                if exists(select null from WebSessions where SessionID = @SessionID) begin 
                    update WebSessions set SourceIP = @SourceIP, Expiration = @Expiration, UserID = @UserID, UserName = @UserName, Type = Type
                    where SessionID = @SessionID;
                end else begin
                    INSERT INTO WebSessions (SessionID, SourceIP, Expiration, UserID, UserName, Type)
				    VALUES (@SessionID, @SourceIP, @Expiration, @UserID, @UserName, @Type);
                end
				";

            using (var conn = GetConnection())
            {
                return 0 < conn.Execute(_sql,
                                       new
                                       {
                                           Expired = DateTime.Now, // token is expired if "expired now"
                                           sessionToken.SessionID,
                                           sessionToken.SourceIP,
                                           sessionToken.Expiration,
                                           sessionToken.UserID,
                                           sessionToken.UserName,
                                           sessionToken.Type
                                       });
            }
        }

        /// <summary>
        /// Expired sessions are deleted before the lookup, so an expired token is never returned;
        /// null means missing or expired. The token type must match as well as the ID.
        /// </summary>
        public DatabaseWebSession GetWebServiceCredentials(string token, WebSessionTokenType type)
        {
            var _sql = @"
				DELETE FROM WebSessions
				WHERE Expiration <= @Expired;

				SELECT TOP(1) *
				FROM WebSessions
				WHERE SessionID = @Token AND Type = @Type
				";

            using (var conn = GetConnection())
            {
                return conn.Query<DatabaseWebSession>(_sql,
                                             new
                                             {
                                                 Type = (int)type,
                                                 Token = token,
                                                 Expired = DateTime.Now //token is expired if now >= expiration
                                             })
                                             .FirstOrDefault();
            }
        }

        /// <summary>
        /// Deletes the session with this ID whatever its type. A missing ID is not an error.
        /// </summary>
        public void DeleteWebServiceCredentials(string token)
        {
            var _sql = @"
				DELETE FROM WebSessions
				WHERE SessionID = @Token;
				";

            using (var conn = GetConnection())
            {
                conn.Execute(_sql, new { Token = token });
            }
        }

        /// <summary>
        /// Sixteen random bytes become 32 uppercase hex characters: BitConverter writes "AB-CD-..."
        /// and the dashes are removed.
        /// </summary>
        public static string GenerateRandomToken(string context)
        {
            var data = new byte[16];
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(data);
            }
            return BitConverter.ToString(data).Replace("-", "");
        }

        /// <summary>
        /// Moves expiration to 30 minutes after local now, only for a Type 0 session with this ID.
        /// Returns true when a row was updated.
        /// </summary>
        public bool UpdateUserToken(string token)
        {
            var _sql = @"
				UPDATE WebSessions
				SET Expiration = @Expiration
				WHERE SessionID = @Token and Type = @Type
				";

            using (var conn = GetConnection())
            {
                return 0 < conn.Execute(_sql, new
                {
                    Expiration = DateTime.Now.AddMinutes(30d),
                    Token = token,
                    Type = 0
                });
            }
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
