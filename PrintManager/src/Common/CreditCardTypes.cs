/*
 * Card brands numbered 0 to 3, each with a Description that gives its display name.
 */
using System.ComponentModel;

namespace PrintManager.Common
{
    public enum CreditCardTypes
    {
        [Description("Visa")]
        Visa,

        [Description("Mastercard")]
        Mastercard,

        [Description("American Express")]
        Amex,

        [Description("Discover")]
        Discover
    }
}
