/*
 * Cost setting kinds 0 to 4, running from PerPage through InkUsage.
 */
namespace PrintManager.Common
{
    public enum PrinterCostSettings
    {
        PerPage,
        PageSize,
        Area,
        Length,
        InkUsage
    }
}
