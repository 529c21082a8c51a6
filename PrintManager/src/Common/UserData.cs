/*
 * Can combines AdminLevel with AdminRightsFlags to answer permission checks. The FilterBy
 * properties and UserLevel expose the stored restriction switches and level under other names,
 * with no state of their own.
 */
namespace PrintManager.Common
{
    /// <summary>
    /// A user with its admin rights, as PMPCommonRepository.GetUserData reads it; the data the
    /// Api repositories take as IAdminUserData.
    /// </summary>
    public class UserData : IAdminUserData, IBasicUserData
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public int? PrimaryGroupID { get; set; }
        public int? ADOverrideBits { get; set; }
        public string ADUserField01 { get; set; }
        public string ADUserField02 { get; set; }
        public string ADUserField03 { get; set; }
        public string ADUserField04 { get; set; }
        public string ADUserField05 { get; set; }
        public string DomainName { get; set; }
        public AdminLevel AdminLevel { get; set; }
        /// <summary>
        /// Read by Can only when AdminLevel is not Administrator.
        /// </summary>
        public UserPermissions AdminRightsFlags { get; set; }
        public bool PrinterRestrictionEnabled { get; set; }
        public bool ServerRestrictionEnabled { get; set; }
        public bool DomainRestrictionEnabled { get; set; }
        public bool OURestrictionEnabled { get; set; }
        public bool GroupRestrictionEnabled { get; set; }
        public bool UseCustomPassword { get; set; }

        /// <summary>
        /// A null or empty FullName falls back to UserName, so a user without a full name still has
        /// a label.
        /// </summary>
        public string DisplayName => string.IsNullOrEmpty(FullName) ? UserName : FullName;

        /// <summary>
        /// An administrator can do everything; anyone else only what the rights flags grant.
        /// </summary>
        public bool Can(UserPermissions value)
        {
            // Every bit of value must be set: asking for A|B when only A is held gives false. A
            // value with no bits set (0) gives true for anyone.
            return AdminLevel == AdminLevel.Administrator || (AdminRightsFlags & value) == value;
        }

        public bool FilterByDomain => DomainRestrictionEnabled;
        public bool FilterByOU => OURestrictionEnabled;
        public bool FilterByGroup => GroupRestrictionEnabled;
        public bool FilterByServer => ServerRestrictionEnabled;
        public bool FilterByPrinter => PrinterRestrictionEnabled;
        public AdminLevel UserLevel => AdminLevel;
    }
}
