/*
 * Page-description languages a job can be in, stored as ushort values 0 to 47. Every value is
 * explicit, so inserting or reordering members leaves the stored numbers unchanged. A member is
 * labeled in one of three ways: a fixed Description string, a LocalizedDescription key looked up
 * in Properties.Common, or no attribute at all, in which case it carries no display text of its
 * own.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Properties = PrintManager.Properties;

namespace PrintManager.Common
{
    /// <summary>
    /// Reference to http://msdn.microsoft.com/en-us/library/windows/desktop/dd162629(v=vs.85).aspx
    /// </summary>
    public enum PrinterLanguageTypes : ushort
    {
        [LocalizedDescription("PrinterLanguageType_None", typeof(Properties.Common))]
        None = 0,

        /// <summary>
        /// EMF, like many members here, has no description attribute.
        /// </summary>
        EMF = 1,

        [LocalizedDescription("PrinterLanguageType_Unknown", typeof(Properties.Common))]
        Unknown = 2,

        [Description("PCL3-5c")]
        PCL3_5 = 3,
        [Description("ESCP/2")]
        ESCP2 = 4,

        ESCP = 5,

        Postscript = 6,

        [Description("PCL Prescribe")]
        PCL_Prescribe = 7,

        PDF = 8,

        Canon = 9,

        HPGL = 10,

        GDI = 11,

        PCL6 = 12,

        RPCS = 13,

        [Description("GDI HBP")]
        GDI_HBP = 14,

        [Description("GDI Panasonic")]
        GDI_PANASONIC = 15,

        [Description("Canon UFRII")]
        CanonUFR2 = 16,

        [Description("Canon UFR")]
        CanonUFR = 17,

        [Description("GDI Xerox")]
        XeroxGDI = 18,

        /// <summary>
        /// RAWTEXT is labeled through the PlainText key, so its display name and its member name
        /// differ.
        /// </summary>
        [LocalizedDescription("PrinterLanguageType_PlainText", typeof(Properties.Common))]
        RAWTEXT = 19,

        HIPERC = 20,

        QPDL = 21,

        LIDIL = 22,

        CanonCAPT = 23,

        BrotherNCM = 24,

        PrintronixGL = 25,

        FijiPhoto = 26,

        UnixTextPCL = 27,

        SMART = 28,

        HBPL = 29,

        BINCO = 30,

        KIP = 31,

        XL2HB = 32,

        PDL = 33,

        /// <summary>
        /// Empty has value 34, whereas None is 0 and so is default(PrinterLanguageTypes).
        /// </summary>
        [LocalizedDescription("PrinterLanguageType_Empty", typeof(Properties.Common))]
        Empty = 34,
        Duplo = 35,

        [Description("Canon Postscript")]
        CanonPS = 36,

        HP3000 = 37,

        [Description("Canon PCL5x")]
        CanonPCL5x = 38,

        [Description("Canon PCL6")]
        CanonPCL6 = 39,

        PCL5x = 40,

        HPPDLStream = 41,

        XPS = 42,

        [LocalizedDescription("PrinterLanguageType_EWC", typeof(Properties.Common))]
        EWC = 43,
        PPML = 44,

        [LocalizedDescription("PrinterLanguageType_Unavailable", typeof(Properties.Common))]
        Unavailable = 45,

        /// <summary>
        /// The resource key name does not match the member name; to change its display text, edit
        /// the key rather than the member.
        /// </summary>
        [LocalizedDescription("PrinterLanguageType_LorrobexXML", typeof(Properties.Common))]
        JetmobileXML = 46,

        /// <summary>
        /// Using when we cannot get the correct number of pages from other name.
        /// </summary>
        [LocalizedDescription("PrinterLanguageType_WindowsCount", typeof(Properties.Common))]
        WindowsPageCount = 47,
    }
}
