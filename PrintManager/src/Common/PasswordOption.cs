/*
 * Password handling modes 0 to 2, stored as digits; UseParent is 2.
 */
using System.Xml.Serialization;

namespace PrintManager.Common
{
    public enum PasswordOption
    {
        [XmlEnum("0")]
        None = 0,
        [XmlEnum("1")]
        Prompt = 1,
        [XmlEnum("2")]
        UseParent = 2
    }
}
