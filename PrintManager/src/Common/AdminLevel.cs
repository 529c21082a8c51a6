/*
 * Three admin tiers, numbered 0 to 2 in declaration order.
 */
namespace PrintManager.Common
{
    public enum AdminLevel
    {
        BasicUser,
        Manager,
        Administrator
    }
}
