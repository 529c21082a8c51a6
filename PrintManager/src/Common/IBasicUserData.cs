/*
 * Read-only user identity: ID, user name, full name and display name.
 */
namespace PrintManager.Common
{
    public interface IBasicUserData
    {
        int UserID { get; }
        string UserName { get; }
        string FullName { get; }
        string DisplayName { get; }
    }
}
