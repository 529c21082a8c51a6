/*
 * Payment processors numbered 0 to 4, each with a Description used as its display name; None is 0,
 * so an unset vendor reads as None.
 */
using System.ComponentModel;

namespace PrintManager.Common
{
    public enum PaymentVendors
    {
        [Description("None")]
        None,

        [Description("PayPal Payments Pro")]
        PayPalPaymentsPro,

        [Description("PayPal Payflow Pro")]
        PayPalPayflowPro,

        [Description("Authorize.Net")]
        AuthorizeDotNet,

        [Description("Cybersource")]
        Cybersource
    }
}
