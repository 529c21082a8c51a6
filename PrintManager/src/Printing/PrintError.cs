/*
 * Lists print outcomes. Each member carries an XmlEnum string so XmlSerializer writes its number
 * as text, and a LocalizedDescription key for display text.
 */
using PrintManager.Common;
using System.Xml.Serialization;

namespace PrintManager.Printing
{
    /// <summary>
    /// Only Success has an explicit value and the rest count up from it. That keeps each XmlEnum
    /// string, 0 to 11, equal to the member's integer value. Inserting or reordering members would
    /// break that match unless the strings are changed as well.
    /// </summary>
    public enum PrintError
    {
        /// <summary>
        /// XmlEnum makes the XML text "0" rather than "Success", so stored or exchanged XML depends
        /// on these strings, not on member names.
        /// </summary>
        [XmlEnum("0")]
        [LocalizedDescription("PrintError_Success", typeof(Properties.Common))]
        Success = 0,
        [XmlEnum("1")]
        [LocalizedDescription("PrintError_SuccessWithWarnings", typeof(Properties.Common))]
        SuccessWithWarnings,
        [XmlEnum("2")]
        [LocalizedDescription("PrintError_PrinterNotExist", typeof(Properties.Common))]
        PrinterNotExist,
        [XmlEnum("3")]
        [LocalizedDescription("PrintError_NoPrintPermission", typeof(Properties.Common))]
        NoPrintPermission,
        [XmlEnum("4")]
        [LocalizedDescription("PrintError_PrintingEngineError", typeof(Properties.Common))]
        PrintingEngineError,
        [XmlEnum("5")]
        [LocalizedDescription("PrintError_BadOrMissingPDFPassword", typeof(Properties.Common))]
        BadOrMissingPDFPassword,
        [XmlEnum("6")]
        [LocalizedDescription("PrintError_LibraryComError", typeof(Properties.Common))]
        LibraryComError,
        [XmlEnum("7")]
        [LocalizedDescription("PrintError_FailUnknown", typeof(Properties.Common))]
        FailUnknown,
        [XmlEnum("8")]
        [LocalizedDescription("PrintError_ServiceTimeout", typeof(Properties.Common))]
        ServiceTimeout,
        [XmlEnum("9")]
        [LocalizedDescription("PrintError_PrintServiceUnreachable", typeof(Properties.Common))]
        PrintServiceUnreachable,
        [XmlEnum("10")]
        [LocalizedDescription("PrintError_TrackingServiceUnreachable", typeof(Properties.Common))]
        TrackingServiceUnreachable,
        [XmlEnum("11")]
        [LocalizedDescription("PrintError_MissingOrUnknownUserID", typeof(Properties.Common))]
        MissingOrUnknownUserID
    }
}
