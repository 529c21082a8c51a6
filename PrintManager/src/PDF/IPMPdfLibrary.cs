/*
 * Declares two PDF contracts. IQuickPDF is an internal surface that works through integer handles
 * and integer result codes. IPMPdfLibrary is a public, disposable document API for page count,
 * passwords, thumbnails, n-up layout, page ranges, cover sheets and printing. Many IQuickPDF
 * members, such as DrawText or GetPageBox, take no document or page argument and so rely on a
 * current selection made through SelectDocument and SelectPage. The DA-prefixed members instead
 * take an explicit file handle opened by DAOpenFileReadOnly and released by DACloseFile.
 */
using System;

using static PrintManager.Printing.PrintJobOptions;

namespace PrintManager.PDF
{
    internal interface IQuickPDF
    {
        void ReleaseLibrary();
        bool LibraryLoaded();
        int UnlockKey(string LicenseKey);
        int Unlocked();
        int LastErrorCode();
        /// <summary>
        /// The returned handle is the FileHandle argument that the other DA members expect; pass it
        /// to DACloseFile when done.
        /// </summary>
        int DAOpenFileReadOnly(string InputFileName, string Password);
        int DAFindPage(int FileHandle, int Page);
        double DAGetPageBox(int FileHandle, int PageRef, int BoxIndex, int Dimension);
        int DACloseFile(int FileHandle);
        int DARenderPageToDC(int FileHandle, int PageRef, double DPI, IntPtr DC);
        int DAGetPageCount(int FileHandle);
        int LoadFromFile(string FileName, string Password);
        int PageCount();
        int RemoveDocument(int DocumentID);
        int GetImagePageCount(string FileName);
        int NewPage();
        int SetOrigin(int Origin);
        double GetPageBox(int BoxType, int Dimension);
        int SelectedDocument();
        int SelectDocument(int DocumentID);
        int NewDocument();
        int CopyPageRanges(int DocumentID, string RangeList);
        int DeletePages(int StartPage, int PageCount);
        int InsertPages(int StartPage, int PageCount);
        int SelectPage(int PageNumber);
        int CapturePage(int Page);
        int DrawCapturedPage(int CaptureID, double Left, double Top, double Width, double Height);
        byte[] AsVariant();
        int LoadFromVariant(byte[] Source, string Password);
        int ExtractPageRanges(string RangeList);
        int SetPageDimensions(double NewPageWidth, double NewPageHeight);
        int SetTextSize(double TextSize);
        int DrawText(double XPos, double YPos, string Text);
        int DrawLine(double StartX, double StartY, double EndX, double EndY);
        double GetTextWidth(string Text);
        int AddImageFromFile(string FileName, int Options);
        int ImageHorizontalResolution();
        int ImageVerticalResolution();
        int ImageWidth();
        int ImageHeight();
        int FitImage(double Left, double Top, double Width, double Height, int HAlign, int VAlign, int Rotate);
        int RenderPageToDC(double DPI, int Page, IntPtr DC);
        int AddImageFromVariant(byte[] SourceData, int Options);
        int SelectImage(int ImageID);
        int DrawImage(double Left, double Top, double Width, double Height);
        int DrawBox(double Left, double Top, double Width, double Height, int DrawOptions);
        int SetupCustomPrinter(string CustomPrinterName, int Setting, int NewValue);
        string NewCustomPrinter(string OriginalPrinterName);
        int RequestPrinterStatus(int StatusCommand);
        int PrintDocument(string PrinterName, int StartPage, int EndPage, int Options);
        int PrintOptions(int PageScaling, int AutoRotateCenter, string Title);
    }

    public interface IPMPdfLibrary : IDisposable
    {
        byte[] DocumentAsVariant { get; }
        /// <summary>
        /// The cover sheet comes back as another IPMPdfLibrary, which is IDisposable, so the caller
        /// owns it and must dispose it separately from this document.
        /// </summary>
        IPMPdfLibrary GetCoversheet(Printing.CoverSheetFlags options, string DisplayUserName, string DocumentTitle, DateTime Submitted, int CopyCount);
        Dimensions GetDimensions();
        /// <summary>
        /// Page defaults to 1, so pages are numbered from 1. The returned Bitmap is IDisposable and
        /// belongs to the caller.
        /// </summary>
        System.Drawing.Bitmap GetThumbnail(double boxSizeInPx, bool grayscale = false, int page = 1);
        /// <summary>
        /// The returned collection type is named as disposable and is returned to the caller, so
        /// the caller is responsible for disposing of it.
        /// </summary>
        DisposableBitmapCollection GetThumnails(double boxSizeInPx, bool grayscale = false);
        int NUPDocument(NupSettings nUpOption);
        int PageCount { get; }
        bool PasswordValid { get; }
        string PdfPath { get; }
        /// <summary>
        /// By default this prints one copy, with startPage 1 and endPage -1. The value -1 can never
        /// be a valid 1-based page number.
        /// </summary>
        int Print(string localPrinterName, int paperTrayId, bool grayScale, string title, DuplexSetting duplex, int copies = 1, int startPage = 1, int endPage = -1);
        bool RequiresPassword { get; }
        int SetPageRanges(string ranges);
        void CreateFromImage(string imagePath);
    }
}
