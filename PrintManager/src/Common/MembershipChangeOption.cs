/*
 * Two choices: Reset, which is 0 and the default, or Keep.
 */
namespace PrintManager.Common
{
    public enum MembershipChangeOption
    {
        Reset,
        Keep
    }
}
