/*
 * Exclusion matching modes numbered 0 to 5; Matches is the default.
 */
namespace PrintManager.Common
{
    public enum PrinterExclusionMethod
    {
        Matches,
        StartsWith,
        Contains,
        ExcludeByDriver,
        ExcludeByDisplayName,
        ExcludeByPort
    }
}
