/*
 * Kinds of restriction that can apply to a job, such as size, page count, color, time of day, cost
 * or quota. Each member pairs an explicit numeric value with a matching XmlEnum digit string, so
 * the stored form survives reordering, and each has a LocalizedDescription key in
 * Properties.Common.
 */
using System.Xml.Serialization;

namespace PrintManager.Common
{
    public enum RestrictionType
    {
        /// <summary>
        /// None is 0, so default(RestrictionType) and any unset field read as None.
        /// </summary>
        [XmlEnum("0")]
        [LocalizedDescription("RestrictionType_None", typeof(Properties.Common))]
        None = 0,

        [XmlEnum("1")]
        [LocalizedDescription("RestrictionType_JobSize", typeof(Properties.Common))]
        JobSize = 1,

        [XmlEnum("2")]
        [LocalizedDescription("RestrictionType_Title", typeof(Properties.Common))]
        Title = 2,

        [XmlEnum("3")]
        [LocalizedDescription("RestrictionType_PageCount", typeof(Properties.Common))]
        PageCount = 3,

        [XmlEnum("4")]
        [LocalizedDescription("RestrictionType_Duplicate", typeof(Properties.Common))]
        Duplicate = 4,

        [XmlEnum("5")]
        [LocalizedDescription("RestrictionType_Copies", typeof(Properties.Common))]
        Copies = 5,

        [XmlEnum("6")]
        [LocalizedDescription("RestrictionType_Color", typeof(Properties.Common))]
        Color = 6,

        [XmlEnum("7")]
        [LocalizedDescription("RestrictionType_BlackAndWhite", typeof(Properties.Common))]
        BlackAndWhite = 7,

        [XmlEnum("8")]
        [LocalizedDescription("RestrictionType_DayTimes", typeof(Properties.Common))]
        DayTimes = 8,

        [XmlEnum("9")]
        [LocalizedDescription("RestrictionType_Duplex", typeof(Properties.Common))]
        Duplex = 9,

        [XmlEnum("10")]
        [LocalizedDescription("RestrictionType_JobCost", typeof(Properties.Common))]
        JobCost = 10,

        [XmlEnum("11")]
        [LocalizedDescription("RestrictionType_PageSize", typeof(Properties.Common))]
        PageSize = 11,

        /// <summary>
        /// No member has value 12: the sequence jumps from PageSize at 11 to Quota at 13, and
        /// because XmlSerializer accepts only the listed digit strings, an XML value of 12 is not
        /// read as any member.
        /// </summary>
        [XmlEnum("13")]
        [LocalizedDescription("RestrictionType_Quota", typeof(Properties.Common))]
        Quota = 13,

        [XmlEnum("14")]
        [LocalizedDescription("RestrictionType_QuotaLow", typeof(Properties.Common))]
        QuotaLow = 14,

        [XmlEnum("15")]
        [LocalizedDescription("RestrictionType_PrintSecurity", typeof(Properties.Common))]
        PrintSecurity = 15,

        [XmlEnum("16")]
        [LocalizedDescription("RestrictionType_AuthenticationSecurity", typeof(Properties.Common))]
        AuthenticationSecurity = 16, //Not used anymore (older behaviors that were incapable of shutting off the server)

        [XmlEnum("17")]
        [LocalizedDescription("RestrictionType_Collate", typeof(Properties.Common))]
        Collate = 17,

        /// <summary>
        /// The display key uses the short name ETP while the member is EstimatedTimeToPrint;
        /// renaming one does not rename the other.
        /// </summary>
        [XmlEnum("18")]
        [LocalizedDescription("RestrictionType_ETP", typeof(Properties.Common))]
        EstimatedTimeToPrint = 18,

        [XmlEnum("19")]
        [LocalizedDescription("RestrictionType_PrinterError", typeof(Properties.Common))]
        PrinterError = 19,
    }
}
