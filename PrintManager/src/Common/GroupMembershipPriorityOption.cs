/*
 * Ways to choose among a user's groups, numbered 0 to 3.
 */
namespace PrintManager.Common
{
    public enum GroupMembershipPriorityOption
    {
        Priority,
        HighBalance,
        LowBalance,
        PrimaryGroup_AD,
    }
}
