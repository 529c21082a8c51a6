/*
 * Buckets coverage into seven levels, 0 to 6, with each Description giving its percentage range;
 * None is 0 and means no information.
 */
using System.ComponentModel;

namespace PrintManager.Common
{
    public enum Coverage
    {
        [Description("No Coverage Information")]
        None = 0,
        [Description("0-1% Coverage")]
        Empty = 1,
        [Description("2-5% Coverage")]
        A = 2,
        [Description("6-20% Coverage")]
        B = 3,
        [Description("21-50% Coverage")]
        C = 4,
        [Description("51-75% Coverage")]
        D = 5,
        [Description("76-100% Coverage")]
        E = 6
    }
}
