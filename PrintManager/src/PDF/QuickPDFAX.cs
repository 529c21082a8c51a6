/*
 * Adapts the Quick PDF ActiveX edition to IQuickPDF. AsVariant decrypts the document and saves it
 * to bytes, and RegisterActiveX uses the two file names.
 */
using DebenuPDFLibraryAX1016;
using PrintManager.RegistryNative;

namespace PrintManager.PDF
{
    internal class QuickPDFAX : DebenuPDFLibraryAX1016.PDFLibrary, IQuickPDF
    {

        
        internal static string QuickPDFAXLib = "DebenuPDFLibraryAX1016.dll";
        internal static string QuickPDFAXLib64 = "DebenuPDFLibrary64AX1016.dll";

        public byte[] AsVariant()
        {
            Decrypt();
            return SaveToVariant();
        }

    }
}
