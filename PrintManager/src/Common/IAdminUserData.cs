namespace PrintManager.Common
{
    /// <summary>
    /// Uses the .Can() function to determine whether or not this admin can do a selected
    /// action in PrintAnywhere.
    /// </summary>
    public interface IAdminUserData
    {
        /// <summary>
        /// Can is the single check for each permission; the FilterBy flags narrow what the admin
        /// sees.
        /// </summary>
        int UserID { get; }
        bool Can(UserPermissions value);
        bool FilterByDomain { get; }
        bool FilterByOU { get; }
        bool FilterByGroup { get; }
        bool FilterByServer { get; }
        bool FilterByPrinter { get; }
        AdminLevel UserLevel { get; }
    }
}
