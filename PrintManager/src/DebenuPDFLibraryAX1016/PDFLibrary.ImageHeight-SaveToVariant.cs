/*
 * Exposes PDF operations as typed methods over a COM object held in the shared fields comType and
 * comObject: image measurements, loading and saving, adding pages, printing and rendering. Each
 * wrapper puts its arguments into the array in parameter order, so reordering them would hand the
 * COM method the wrong values.
 */
using System;
using System.Reflection;

namespace DebenuPDFLibraryAX1016
{
    public partial class PDFLibrary
    {
        /// <summary>
        /// The members QuickPDFAX needs that fall alphabetically between GetWrappedTextLineCount and
        /// SelectContentStream. Each forwards late-bound through comType.InvokeMember, like the rest
        /// of the wrapper, and casts the boxed result.
        /// </summary>
        public int ImageHeight()
        {
            // The (int) unboxing cast throws InvalidCastException unless the reply is boxed
            // exactly as an int; a boxed short or long fails too.
            return (int)this.comType.InvokeMember("ImageHeight",
                BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
        public int ImageHorizontalResolution()
        {
            return (int)this.comType.InvokeMember("ImageHorizontalResolution",
                BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
        public int ImageVerticalResolution()
        {
            return (int)this.comType.InvokeMember("ImageVerticalResolution",
                BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
        public int ImageWidth()
        {
            return (int)this.comType.InvokeMember("ImageWidth",
                BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
        /// <summary>
        /// StartPage and PageCount are passed on as given, with no range check here.
        /// </summary>
        public int InsertPages(int StartPage, int PageCount)
        {
            return (int)this.comType.InvokeMember("InsertPages",
                BindingFlags.InvokeMethod, null, comObject, new object[] { StartPage, PageCount });
        }
        public int LastErrorCode()
        {
            return (int)this.comType.InvokeMember("LastErrorCode",
                BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
        /// <summary>
        /// Password is forwarded as is; a null becomes a null element of the argument array.
        /// </summary>
        public int LoadFromFile(string FileName, string Password)
        {
            return (int)this.comType.InvokeMember("LoadFromFile",
                BindingFlags.InvokeMethod, null, comObject, new object[] { FileName, Password });
        }
        public int LoadFromVariant(byte[] Source, string Password)
        {
            // Source crosses in one piece as a byte array, the same shape that SaveToVariant casts
            // its reply to.
            return (int)this.comType.InvokeMember("LoadFromVariant",
                BindingFlags.InvokeMethod, null, comObject, new object[] { Source, Password });
        }
        public string NewCustomPrinter(string OriginalPrinterName)
        {
            // Convert.ToString turns a null reply into an empty string instead of throwing, unlike
            // the int casts in the other wrappers.
            return Convert.ToString(this.comType.InvokeMember("NewCustomPrinter",
                BindingFlags.InvokeMethod, null, comObject, new object[] { OriginalPrinterName }));
        }
        public int NewDocument()
        {
            return (int)this.comType.InvokeMember("NewDocument",
                BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
        public int NewPage()
        {
            return (int)this.comType.InvokeMember("NewPage",
                BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
        public int PageCount()
        {
            return (int)this.comType.InvokeMember("PageCount",
                BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
        public int PrintDocument(string PrinterName, int StartPage, int EndPage, int Options)
        {
            // The four values keep this order: printer name, first page, last page, options; none
            // is checked here.
            return (int)this.comType.InvokeMember("PrintDocument",
                BindingFlags.InvokeMethod, null, comObject, new object[] { PrinterName, StartPage, EndPage, Options });
        }
        public int PrintOptions(int PageScaling, int AutoRotateCenter, string Title)
        {
            return (int)this.comType.InvokeMember("PrintOptions",
                BindingFlags.InvokeMethod, null, comObject, new object[] { PageScaling, AutoRotateCenter, Title });
        }
        /// <summary>
        /// DocumentID is passed on as given; no check is made here.
        /// </summary>
        public int RemoveDocument(int DocumentID)
        {
            return (int)this.comType.InvokeMember("RemoveDocument",
                BindingFlags.InvokeMethod, null, comObject, new object[] { DocumentID });
        }
        /// <summary>
        /// DC is passed through as a boxed IntPtr, as in DARenderPageToDC.
        /// </summary>
        public int RenderPageToDC(double DPI, int Page, IntPtr DC)
        {
            // DPI travels as a boxed double and Page as a boxed int, in the order of the
            // parameters.
            return (int)this.comType.InvokeMember("RenderPageToDC",
                BindingFlags.InvokeMethod, null, comObject, new object[] { DPI, Page, DC });
        }
        public int RequestPrinterStatus(int StatusCommand)
        {
            return (int)this.comType.InvokeMember("RequestPrinterStatus",
                BindingFlags.InvokeMethod, null, comObject, new object[] { StatusCommand });
        }
        public byte[] SaveToVariant()
        {
            // The (byte[]) cast lets a null reply through as null, and throws InvalidCastException
            // for a reply of any other type, such as an object array.
            return (byte[])this.comType.InvokeMember("SaveToVariant",
                BindingFlags.InvokeMethod, null, comObject, new object[] { });
        }
    }
}
