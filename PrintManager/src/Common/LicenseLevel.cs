/*
 * License tiers 0 to 2; XML stores the names Basic, Standard and Premium rather than digits.
 */
namespace PrintManager.Common
{
    using System.Xml.Serialization;

    [System.Serializable()]
    public enum LicenseLevel
    {
        [XmlEnum("Basic")]
        Basic = 0,
        [XmlEnum("Standard")]
        Standard = 1,
        [XmlEnum("Premium")]
        Premium = 2
    }
}
