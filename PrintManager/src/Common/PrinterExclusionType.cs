/*
 * Excludes printers ByName (0, the default) or ByPort (1).
 */
namespace PrintManager.Common
{
    public enum PrinterExclusionType
    {
        ByName,
        ByPort
    }
}
