/*
 * Printer kinds 1 to 6; no member has 0, the default, or 4.
 */
namespace PrintManager.Common
{
    public enum PrinterType
    {
        WindowsQueue = 1,
        CostProfile = 2,
        PullPrint = 3,
        Fax = 5,
        Device = 6
    }
}
