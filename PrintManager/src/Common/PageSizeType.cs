/*
 * Page size kind: BuiltIn is 0 and the default, Actual is 1.
 */
namespace PrintManager.Common
{
    public enum PageSizeType
    {
        BuiltIn,
        Actual,
    }
}
