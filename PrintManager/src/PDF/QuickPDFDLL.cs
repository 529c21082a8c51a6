/*
 * Adapts the Quick PDF DLL edition to IQuickPDF. The static DllPath picks the 32- or 64-bit DLL
 * from the registry's common directory by pointer size and is handed to the base constructor. The
 * variant-named members forward to the library's string-based calls, taking and returning byte
 * arrays.
 */
using System;
using System.IO;
using DebenuPDFLibraryDLL1016;
using PrintManager.RegistryNative;

namespace PrintManager.PDF
{
    internal class QuickPDFDLL : DebenuPDFLibraryDLL1016.PDFLibrary, IQuickPDF
    {
        internal static string QuickPDFDllLib = "DebenuPDFLibraryDLL1016.dll";
        internal static string QuickPDFDllLib64 = "DebenuPDFLibrary64DLL1016.dll";

        public QuickPDFDLL()
            : base(DllPath)
        {
        }

        private static string DllPath = Path.Combine(PMRegistryValues.CommonDirectory, IntPtr.Size == 4 ? QuickPDFDllLib : QuickPDFDllLib64);

        public byte[] AsVariant()
        {
            this.Decrypt();
            return this.SaveToString();
        }


        public int AddImageFromVariant(byte[] SourceData, int Options)
        {
            return this.AddImageFromString(SourceData, Options);
        }

        public int LoadFromVariant(byte[] Source, string Password)
        {
            return this.LoadFromString(Source, Password);
        }
    }
}
