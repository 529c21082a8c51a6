/*
 * Says where a restriction comes from, such as a printer, user, group, quota or the global
 * setting. Members 0 through 8 are written to XML as their digit strings, and each has a
 * LocalizedDescription key in Properties.Common for display.
 */
using System.Xml.Serialization;

namespace PrintManager.Common
{
    public enum RestrictionSource
    {
        [XmlEnum("0")]
        [LocalizedDescription("RestrictionSource_None", typeof(Properties.Common))]
        None = 0,

        [XmlEnum("1")]
        [LocalizedDescription("RestrictionSource_Printer", typeof(Properties.Common))]
        Printer = 1,

        [XmlEnum("2")]
        [LocalizedDescription("RestrictionSource_User", typeof(Properties.Common))]
        User = 2,

        [XmlEnum("3")]
        [LocalizedDescription("RestrictionSource_PrimaryGroup", typeof(Properties.Common))]
        PrimaryGroup = 3,

        [XmlEnum("4")]
        [LocalizedDescription("RestrictionSource_OrganizationalUnit", typeof(Properties.Common))]
        OrganizationalUnit = 4,

        [XmlEnum("5")]
        [LocalizedDescription("RestrictionSource_Group", typeof(Properties.Common))]
        Group = 5,

        [XmlEnum("6")]
        [LocalizedDescription("RestrictionSource_Quota", typeof(Properties.Common))]
        Quota = 6,

        [XmlEnum("7")]
        [LocalizedDescription("RestrictionSource_Global", typeof(Properties.Common))]
        Global = 7,

        [XmlEnum("8")]
        [LocalizedDescription("RestrictionSource_Client", typeof(Properties.Common))]
        Client = 8,

        /// <summary>
        /// Mapi has neither attribute, so XmlSerializer writes it by its member name Mapi rather
        /// than 9, and it has no localized description key.
        /// </summary>
        Mapi = 9,
    }
}
