/*
 * Fee kind, Percentage (0) or Fixed (1), each with a display description.
 */
using System.ComponentModel;

namespace PrintManager.Common
{
    public enum PaymentFeeTypes
    {
        [Description("Percentage")]
        Percentage,
        [Description("Fixed")]
        Fixed
    }
}
