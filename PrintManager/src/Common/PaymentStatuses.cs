/*
 * Payment states numbered 0 to 4; Pending is 0, so an unset status reads as Pending.
 */
using System.ComponentModel;

namespace PrintManager.Common
{
    public enum PaymentStatuses
    {
        [Description("Pending")]
        Pending,

        [Description("Complete")]
        Complete,

        [Description("Failed")]
        Failed,

        [Description("Declined")]
        Declined,

        [Description("Refunded")]
        Refunded
    }
}
