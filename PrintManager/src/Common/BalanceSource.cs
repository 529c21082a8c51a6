/*
 * Where a balance comes from; None is 0 and the default.
 */
namespace PrintManager.Common
{
    public enum BalanceSource
    {
        None,
        PrimaryGroup,
        OrganizationalUnit,
        OrganizationalUnit_WithPrimaryGroupFallback
    }
}
