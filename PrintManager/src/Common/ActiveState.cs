using System.Xml.Serialization;

namespace PrintManager.Common
{
    /// <summary>
    /// XmlEnum stores each state as its numeric string, so renumbering breaks files saved before.
    /// </summary>
    public enum ActiveState
    {
        [XmlEnum("0")]
        Removed = 0,
        [XmlEnum("1")]
        Active = 1,
        [XmlEnum("2")]
        Orphaned = 2,
        [XmlEnum("3")]
        Unlicensed = 3,
        [XmlEnum("4")]
        Disabled = 4,
        /// <summary>
        /// Last action was toggle print job retrieval (by license)
        /// </summary>
        [XmlEnum("5")]
        Excluded = 5
    }
}
