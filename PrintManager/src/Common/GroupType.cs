/*
 * Local, AD group or AD OU, stored in XML as digits.
 */
namespace PrintManager.Common
{
    using System.Xml.Serialization;

    public enum GroupType
    {
        [XmlEnum("0")]
        Local = 0,
        [XmlEnum("1")]
        ADGroup = 1,
        [XmlEnum("2")]
        ADOU = 2
    }
}
