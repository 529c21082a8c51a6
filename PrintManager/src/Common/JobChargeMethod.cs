/*
 * How a job is charged, numbered 0 to 4; PerPage is the default.
 */
namespace PrintManager.Common
{
    public enum JobChargeMethod
    {
        PerPage,
        ByPageAndSize,
        ByArea,
        ByLength,
        ByInkUsage
    }
}
