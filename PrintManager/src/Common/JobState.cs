using System.Xml.Serialization;

namespace PrintManager.Common
{
    /// <summary>
    /// Stored as "0" to "14"; Unknown is 0 and so is the default for uninitialized jobs.
    /// </summary>
    public enum JobState
    {
        [XmlEnum("0")]
        Unknown = 0,
        [XmlEnum("1")]
        Printed = 1,
        [XmlEnum("2")]
        Deleted = 2,
        [XmlEnum("3")]
        Paused = 3,
        [XmlEnum("4")]
        Pending = 4,
        [XmlEnum("5")]
        UserCancel = 5,
        /// <summary>
        /// The two hold states and ScheduledRelease mark jobs not yet printed.
        /// </summary>
        [XmlEnum("6")]
        HoldAsWebPrint = 6,
        [XmlEnum("7")]
        HoldForWebRelease = 7,
        [XmlEnum("8")]
        ScheduledRelease = 8,
        [XmlEnum("9")]
        Expired = 9,
        [XmlEnum("10")]
        Rejected = 10,
        [XmlEnum("11")]
        NotApplicable = 11,
        [XmlEnum("12")]
        ChargeQueued = 12,
        /// <summary>
        /// Legacy import actions: Removed is legacy action 1; UserConfirmation is the default
        /// action for a printer whose user has no client running.
        /// </summary>
        [XmlEnum("13")]
        Removed = 13,
        [XmlEnum("14")]
        UserConfirmation = 14,
    }
}
