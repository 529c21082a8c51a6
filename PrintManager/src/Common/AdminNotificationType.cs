/*
 * Admin notification kinds, numbered 0 to 4; NotSpecified is the default.
 */
namespace PrintManager.Common
{
    public enum AdminNotificationType
    {
        NotSpecified,
        PrinterError,
        ServerOverflow,
        ServerNeedsReboot,
        ServerOutOfDate
    }
}
