/*
 * PIN source: none, the user name or custom, stored as digits.
 */
using System.Xml.Serialization;

namespace PrintManager.Common
{
    public enum PincodeOption
    {
        [XmlEnum("0")]
        None = 0,
        [XmlEnum("1")]
        UseName = 1,
        [XmlEnum("2")]
        Custom = 2
    }
}
