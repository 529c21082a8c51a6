/*
 * Billing prompt modes 0 to 2, written to XML as digit strings.
 */
namespace PrintManager.Common
{
    using System.Xml.Serialization;

    public enum BillingLevel
    {
        [XmlEnum("0")]
        None = 0,
        [XmlEnum("1")]
        PromptForSelection = 1,
        [XmlEnum("2")]
        Pincode = 2
    }
}
