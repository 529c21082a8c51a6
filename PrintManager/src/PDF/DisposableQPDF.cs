/*
 * Wraps one Quick PDF Library instance and one PDF, and offers page counts, page sizes,
 * thumbnails, printing, n-up layout, page-range extraction, image-to-PDF conversion and cover
 * sheets. Initialize tries the ActiveX edition first, registering it with regsvr32 and retrying if
 * needed, then falls back to the DLL edition, and unlocks whichever one loaded. The document is
 * opened lazily from PdfPath and PdfPassword in two ways. A full load is kept in LoadedDocument
 * for rendering and editing, and a read-only direct-access handle in DirectAccessDoc serves
 * password checks and page counts. Many library calls act on whatever document and page are
 * selected, so the order of selects, loads and draws matters; Dispose closes both handles and
 * releases the library.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using DebenuPDFLibraryAX1016;
using DebenuPDFLibraryDLL1016;
using NLog;
using PrintManager.Printing;
using PrintManager.RegistryNative;

namespace PrintManager.PDF
{
    public class DisposableQPDF : IPMPdfLibrary, IDisposable
    {
        public string PdfPath { get; private set; }

        private string PdfPassword { get; set; }

        /// <summary>
        /// These report which edition qp holds. The cover-sheet constructor passes both flags to
        /// Initialize, so the new instance is built on the same edition as its source.
        /// </summary>
        private bool UsingActiveX
        {
            get
            {
                return qp != null && qp is QuickPDFAX;
            }
        }

        private bool UsingDLL
        {
            get
            {
                return qp != null && qp is QuickPDFDLL;
            }
        }

        /// <summary>
        /// Only records the path and password; nothing is opened until a member needs the document.
        /// </summary>
        public DisposableQPDF(string pdfPath, string password = null)
        {
            SetDocument(pdfPath, password);
        }

        public DisposableQPDF(byte[] pdfVariant, string password = null)
        {
            Initialize();
            // Loads straight from memory and keeps the result as the loaded document; PdfPath
            // stays null.
            if (QuickPdf.LoadFromVariant(pdfVariant, password) == QuickPdf_Success)
            {
                LoadedDocument = QuickPdf.SelectedDocument();
                return;
            }

            int errorCode = QuickPdf.LastErrorCode();
            // Error 404 is read as a wrong or missing password, the same reading PasswordValid and
            // RequiresPassword use.
            if (errorCode == 404)
            {
                throw new Exception("Pdf Password was incorrect, or not provided to load document from Variant.");
            }
            throw new Exception(string.Format("{0} Error: {1} loading PDF from variant.", QuickPdf.GetType().ToString(), errorCode.ToString()));
        }

        /// <summary>
        /// Readies the library with no document; CreateFromImage or SetDocument supplies one.
        /// </summary>
        public DisposableQPDF()
        {
            Initialize();
        }

        /// <summary>
        /// Carries GetCoversheet's arguments into the private constructor below.
        /// </summary>
        private class QPDFCoverSheetOptions
        {
            public CoverSheetFlags Options;
            public string DisplayUserName;
            public string DocumentTitle;
            public DateTime Submitted;
            public int CopyCount;
        }

        /// <summary>
        /// Builds a one-page cover sheet in a fresh library instance. The page takes the original's
        /// size, a grayscale preview of page 1 at about 2/3 scale is centred on it, and a title, a
        /// submission line, a footer and an optional copy count are drawn at 36-point side margins.
        /// Reading the original's size and thumbnail may load the original document as a side
        /// effect.
        /// </summary>
        private DisposableQPDF(DisposableQPDF original, QPDFCoverSheetOptions coverSheetOptions)
        {
            Initialize(original.UsingActiveX, original.UsingDLL);
            // The freshly initialised library already has a selected document with one blank page,
            // and that document becomes this instance's loaded document.
            LoadedDocument = QuickPdf.SelectedDocument();

            // Size the new document's one blank page like the original's
            var originalDimensions = original.GetDimensions();
            QuickPdf.SetPageDimensions(originalDimensions.Width, originalDimensions.Height);
            QuickPdf.SelectPage(1);
            // With origin 1 the y values below count down from the top edge, which is why the
            // title sits at 54 and the footer at Height − 48.
            QuickPdf.SetOrigin(1);

            // Get Thumbnail
            var thumbSize = (originalDimensions.Orientation == Dimensions.PdfOrientation.Landscape ? originalDimensions.Width : originalDimensions.Height) / 1.5;
            
            // thumbSize is the longer page side ÷ 1.5. GetThumbnail renders at a DPI of 72 ×
            // scale, so its pixel counts match points: a 612×792 page gives a 528 target and a
            // bitmap of about 408×528, drawn as 408×528 points.
            using (var thumb = original.GetThumbnail(thumbSize, true, 1))
            {
                // A page that failed to render leaves the cover sheet without its preview.
                if (thumb != null)
                {
                    // Centres the preview: for 408×528 on 612×792, x = 306 − 204 = 102 and y = 396
                    // − 264 = 132. thumb.Width / 2 is integer division, so odd sizes shift the
                    // preview by half a point.
                    var x = originalDimensions.Width/ 2 - thumb.Width / 2;
                    var y = originalDimensions.Height / 2d - thumb.Height / 2;
                    using (var s = new MemoryStream())
                    {
                        // The bitmap reaches the library as BMP bytes. AddImageFromVariant returns
                        // the image ID, which SelectImage makes current for DrawImage and DrawBox.
                        thumb.Save(s, ImageFormat.Bmp);
                        var imageID = QuickPdf.AddImageFromVariant(s.ToArray(), 0);
                        QuickPdf.SelectImage(imageID);
                        QuickPdf.DrawImage(x,y, thumb.Width, thumb.Height);
                        QuickPdf.DrawBox(x,y, thumb.Width, thumb.Height, 0);
                    }
                }
            }

            // Draw Text Boxes
            QuickPdf.SetTextSize(18);
            QuickPdf.DrawText(36,54, coverSheetOptions.DocumentTitle);
            // A rule under the title spans the page between the 36-point side margins.
            QuickPdf.DrawLine(36, 60, originalDimensions.Width - 36, 60);

            QuickPdf.SetTextSize(12);
            // GetTextWidth measures at the size just set, so measuring must follow SetTextSize.
            // The date is right-aligned: with Width 612 and a 100-point text, x = 612 − 36 − 100 =
            // 476, so the text ends at the right margin.
            var w = QuickPdf.GetTextWidth(coverSheetOptions.Submitted.ToString());
            QuickPdf.DrawText(originalDimensions.Width - 36 - w, 72, coverSheetOptions.Submitted.ToString());
            QuickPdf.DrawText(36, 72, string.Format("Submitted by: {0}", coverSheetOptions.DisplayUserName));


            QuickPdf.DrawLine(36, originalDimensions.Height - 60, originalDimensions.Width - 36, originalDimensions.Height -60);

            QuickPdf.SetTextSize(10);
            
            QuickPdf.DrawText(36, originalDimensions.Height - 48, "Printed by WebPrint for Print Manager Plus");
            
            // The page total counts the original's pages, not the cover sheet's.
            var footerText = string.Format("Total Pages: {0}",original.PageCount);
            w = QuickPdf.GetTextWidth(footerText);
            QuickPdf.DrawText(originalDimensions.Width - 36 - w, originalDimensions.Height - 48, footerText);


            // The copies line goes below the page total only when more than one copy is asked for.
            if (coverSheetOptions.CopyCount >1)
            {
                footerText = string.Format("Copies: {0}", coverSheetOptions.CopyCount);
                w = QuickPdf.GetTextWidth(footerText);
                QuickPdf.DrawText(originalDimensions.Width - 36 - w, originalDimensions.Height - 36, footerText);
            }
        }

        /// <summary>
        /// Re-runs Initialize, which disposes the current library, closing any open handles, and
        /// creates a new one. The path and password are then stored for later lazy loads.
        /// </summary>
        public void SetDocument(string pdfPath, string password = null)
        {
            Initialize();
            PdfPath = pdfPath;
            PdfPassword = password;
        }

        /// <summary>
        /// Calls made through this property raise ObjectDisposedException once Dispose has cleared
        /// qp or the library reports it is not loaded.
        /// </summary>
        private IQuickPDF QuickPdf
        {
            get
            {
                if (!IsLibraryLoaded)
                {
                    throw new ObjectDisposedException("PDFLibrary", "Quick PDF Library instance has been disposed.");
                }
                return qp;
            }
        }

        public bool IsLibraryLoaded
        {
            get { return qp != null && qp.LibraryLoaded(); }
        }

        public bool IsDocumentLoaded
        {
            get
            {
                // 0 is the library's failure value, so here and in DirectAccessDoc it stands for
                // no open document.
                return LoadedDocument != 0;
            }
        }

        public bool IsDirectAccessDocumentLoaded
        {
            get
            {
                return DirectAccessDoc != 0;
            }
        }

        /// <summary>
        /// Later loads use this password. A document that is already open stays open. With validate,
        /// returns whether the password opens the document; otherwise true.
        /// </summary>
        public bool SetPassword(string pass, bool validate = false)
        {
            // Only the stored password changes; a document already loaded or opened for direct
            // access keeps the password it was opened with.
            PdfPassword = pass;
            if (validate)
            {
                return PasswordValid;
            }
            return true;
        }

        public bool PasswordValid
        {
            get
            {
                // An already loaded document is answered with true without retrying.
                if (IsDocumentLoaded)
                {
                    return true;
                }
                // Reopens the read-only handle with the current password, closing any earlier one;
                // a successful open proves the password.
                if (LoadDocumentForDirectAccess(true))
                {
                    return true;
                }
                // When the open fails, error 404 means the password was refused; any other error
                // throws.
                if (qp.LastErrorCode() == 404)
                {
                    return false;
                }
                throw new Exception("Could not load PDF to check password");
            }
        }

        public bool RequiresPassword
        {
            get
            {
                // With a document already open, the answer is simply whether a password was
                // stored, since the open succeeded with it.
                if (IsDocumentLoaded || IsDirectAccessDocumentLoaded)
                {
                    return !String.IsNullOrEmpty(PdfPassword);
                }

                // Otherwise tries a read-only open with the stored password, or with an empty one
                // when none is stored; on success the answer is reached as above.
                LoadDocumentForDirectAccess();
                if (IsDirectAccessDocumentLoaded)
                {
                    return !String.IsNullOrEmpty(PdfPassword);
                }
                // A refused open (404) means a password is needed; other failures report false.
                if (qp.LastErrorCode() == 404)
                {
                    return true;
                }

                return false;
            }
        }

        public byte[] DocumentAsVariant
        {
            get
            {
                // An open document is saved through the edition's AsVariant, which decrypts first.
                // Otherwise the file's bytes are returned as they are stored on disk.
                if (IsDocumentLoaded)
                {
                    return QuickPdf.AsVariant();
                }
                return File.ReadAllBytes(PdfPath);
            }
        }

        public int PageCount
        {
            get
            {
                // Prefers the full load, and otherwise opens a direct-access handle that stays
                // open for later calls. It throws only when neither can be had.
                if (IsDocumentLoaded)
                {
                    return QuickPdf.PageCount();
                }
                if (LoadDocumentForDirectAccess())
                {
                    return QuickPdf.DAGetPageCount(DirectAccessDoc);
                }
                throw new Exception("No PDF Loaded");
            }
        }

        public void CreateFromImage(string imagePath)
        {
            if (!File.Exists(imagePath))
            {
                throw new Exception(string.Format("Image file does not exist at path: {0}", imagePath));
            }

            // Closes both handles first; the pages are then built in whatever document the library
            // has selected.
            SafeClearAllDocuments();
            // The pages go into the selected document; held as the loaded one, GetDimensions does
            // not reopen PdfPath.
            LoadedDocument = QuickPdf.SelectedDocument();

            // A count of 0 pages means the library could not read the image.
            int numberOfPages = qp.GetImagePageCount(imagePath);
            if (numberOfPages == 0)
            {
                throw new Exception("The image file is invalid.");
            }

            // .tif and .tiff, in any letter case, are treated as multi-page TIFF.
            bool TIF = Path.GetExtension(imagePath).ToLower() == ".tiff" || Path.GetExtension(imagePath).ToLower() == ".tif";

            for (int i = 0; i < numberOfPages; i++)
            {
                // The selected document already has a first page, and each further image page gets
                // a new one.
                if (i > 0)
                {
                    QuickPdf.NewPage();
                }

                // Origin 1 puts (0, 0) at the top-left for the FitImage box below.
                QuickPdf.SetOrigin(1);

                // For a TIFF the second argument is -(i + 1), so successive passes use -1, -2, and
                // so on; other formats always pass 0. AddImageFromFile returns 0 on failure.
                int page = TIF ? -(i + 1) : 0;
                if (QuickPdf.AddImageFromFile(imagePath, page) == 0)
                {
                    throw new Exception("Image failed to load (not found or unsupported format).");
                }

                // Non-TIFF images keep the current page size and get a 20-point margin. TIFF pages
                // are resized to the image's physical size and filled edge to edge.
                double margin = 20.0;
                if (TIF)
                {
                    margin = 0;

                    int horizResolution = QuickPdf.ImageHorizontalResolution();
                    int vertResolution = QuickPdf.ImageVerticalResolution();
                    if (horizResolution != 0 && vertResolution != 0)
                    {
                        // Pixels ÷ DPI gives inches, and inches × 72 gives points: 2550 px at 300
                        // DPI is 8.5 in, a 612-point page. A zero resolution leaves the page size
                        // unchanged rather than dividing by zero.
                        double imageWidthInch = (double)QuickPdf.ImageWidth() / horizResolution;
                        double imageHeigtInch = (double)QuickPdf.ImageHeight() / vertResolution;
                        QuickPdf.SetPageDimensions((int)(imageWidthInch * 72), (int)(imageHeigtInch * 72));
                    }
                }

                Dimensions dims = GetDimensions();

                // Fits the image into the page minus the margin on every side: on 612×792 with
                // margin 20 the box is 572×752 at (20, 20). FitImage returns 1 on success.
                if (QuickPdf.FitImage(margin, margin, dims.Width - (2*margin), dims.Height - (2*margin), 0, 0, 0) != 1)
                {
                    throw new Exception("An image has not been selected or an image parameter is invalid.");
                }

                LoadedDocument = qp.SelectedDocument();
            }
        }

        /// <summary>
        /// Reads the currently selected page, in points, opening the document first if it is not open yet.
        /// </summary>
        public Dimensions GetDimensions()
        {
            LoadDocument(false);
            var dimensions = new Dimensions();
            dimensions.Width = QuickPdf.GetPageBox(2, 2);
            dimensions.Height = QuickPdf.GetPageBox(2, 3);

            // Could not get dims from MediaBox, get dimensions from CropBox
            if (dimensions.Height == 0 || dimensions.Width == 0)
            {
                dimensions.Width = QuickPdf.GetPageBox(1, 2);
                dimensions.Height = QuickPdf.GetPageBox(1, 3);
            }

            return dimensions;
        }

        /// <summary>
        /// Divides points by 72: a 612×792 page is 8.5×11 in.
        /// </summary>
        public Dimensions GetDemensionsInInches()
        {
            var dims = GetDimensions();
            return new Dimensions {Width = dims.Width/72, Height = dims.Height/72};
        }

        /// <summary>
        /// Inches × 254 gives tenths of a millimetre, so 8.5×11 in becomes 2159×2794, the values
        /// Print hands to the printer's paper size.
        /// </summary>
        public Dimensions GetDemensionsInMM()
        {
            var dims = GetDemensionsInInches();
            return new Dimensions {Width = dims.Width*254, Height = dims.Height*254};
        }

        /// <summary>
        /// Always renders from the fully loaded document and returns null if anything fails.
        /// </summary>
        public Bitmap GetThumbnail(double boxSizeInPx, bool grayscale = false, int page = 1)
        {
            return GetThumbnailByLoadedDocument(boxSizeInPx, grayscale, page);
        }

        public int Print(string localPrinterName, int paperTrayId, bool grayScale, string title, PrintJobOptions.DuplexSetting duplex, int copies = 1, int startPage = 1, int endPage = -1)
        {
            try
            {
                var printer = QuickPdf.NewCustomPrinter(localPrinterName);

                var dims = GetDemensionsInMM();
                // Paper length always gets the longer side and paper width the shorter, and
                // orientation is set separately below. Portrait Letter gives length 2794 and width
                // 2159; the (int) casts drop any fractions.
                if (dims.Orientation == Dimensions.PdfOrientation.Landscape)
                {
                    QuickPdf.SetupCustomPrinter(printer, PAPER_LENGTH, (int)dims.Width);
                    QuickPdf.SetupCustomPrinter(printer, PAPER_WIDTH, (int)dims.Height);
                }
                else
                {
                    QuickPdf.SetupCustomPrinter(printer, PAPER_LENGTH, (int)dims.Height);
                    QuickPdf.SetupCustomPrinter(printer, PAPER_WIDTH, (int)dims.Width);
                }

                // A tray ID of -1 leaves the printer's own default tray.
                if (paperTrayId != -1)
                {
                    QuickPdf.SetupCustomPrinter(printer, DEFAULT_SOURCE, paperTrayId);
                }

                QuickPdf.SetupCustomPrinter(printer, ORIENTATION,
                    dims.Orientation == Dimensions.PdfOrientation.Portrait ? ORIENTATION_PORTRAIT : ORIENTATION_LANDSCAPE);

                QuickPdf.SetupCustomPrinter(printer, COLOR, grayScale ? COLOR_MONOCHROME : COLOR_COLOR);
                QuickPdf.SetupCustomPrinter(printer, COPIES, copies);
                // DuplexSetting values are passed through unchanged as the library's duplex code.
                QuickPdf.SetupCustomPrinter(printer, DUPLEX, (int) duplex);

                // Status request 101 is made before printing and 100 after. The value from request
                // 201, read once printing returns, is what Print returns.
                QuickPdf.RequestPrinterStatus(101);

                // An endPage of -1 means through the last page; pages are scaled to fit the paper,
                // and title is passed to PrintOptions.
                if (
                    QuickPdf.PrintDocument(printer, startPage, endPage == -1 ? this.PageCount : endPage,
                        QuickPdf.PrintOptions((int)PageScaling.FitToPaper, 0, title)) != QuickPdf_Success)
                {
                    throw new Exception("QuickPdf.PrintDocument() call failed");
                }

                var result = QuickPdf.RequestPrinterStatus(201);
                QuickPdf.RequestPrinterStatus(100);

                return result;
            }
            catch (Exception e)
            {
                // Any failure, including one raised by the library, is rewrapped with the
                // library's last error code and keeps the original as the inner exception.
                throw new Exception(
                    string.Format("Printing Job failed with within {0} with error code {1}", GetType(),
                        QuickPdf.LastErrorCode()), e);
            }
        }



        /// <summary>
        /// These are the setting numbers and values passed to SetupCustomPrinter.
        /// </summary>
        private const int PAPER_SIZE = 1;
        private const int PAPER_LENGTH = 2;
        private const int PAPER_WIDTH = 3;
        private const int COPIES = 4;
        private const int PRINT_QUALITY = 5;
        private const int COLOR = 6;
        private const int DUPLEX = 7;
        private const int COLLATE = 8;
        private const int DEFAULT_SOURCE = 9;
        private const int MEDIA_TYPE = 10;
        private const int ORIENTATION = 11;

        private const int COLOR_MONOCHROME = 1;
        private const int COLOR_COLOR = 2;

        private const int DUPLEX_SIMPLEX = 1;
        private const int DUPLEX_VERTICAL = 2;
        private const int DUPLEX_HORIZONTAL = 3;

        private const int ORIENTATION_PORTRAIT = 1;
        private const int ORIENTATION_LANDSCAPE = 2;

        /// <summary>
        /// PrintOptions receives the numeric value; Print uses FitToPaper (1).
        /// </summary>
        private  enum PageScaling { None = 0, FitToPaper = 1, Shrink = 2 }

        private Bitmap GetThumbnailByDirectAccess(double boxSizeInPx, bool grayscale = false, int page = 1)
        {
            try
            {
                LoadDocumentForDirectAccess(false);
                
                int pageNo = QuickPdf.DAFindPage(DirectAccessDoc, page);
                if (pageNo != 0)
                {
                    Dimensions fullSize = GetDimensions();
                    Dimensions smallDims = fullSize.ScaleToFit(boxSizeInPx);
                    int dpi = Convert.ToInt32(72 / (fullSize.Width / smallDims.Width));

                    var bitmap = new Bitmap(Convert.ToInt32(smallDims.Width), Convert.ToInt32(smallDims.Height));
                    var graphics = Graphics.FromImage(bitmap);

                    var hdc = graphics.GetHdc();
                    if (QuickPdf.DARenderPageToDC(DirectAccessDoc, pageNo, dpi, hdc) != QuickPdf_Success)
                    {
                        graphics.ReleaseHdc(hdc);
                        graphics.Dispose();
                        bitmap.Dispose();
                        bitmap = null;
                    }
                    else
                    {
                        graphics.ReleaseHdc(hdc);
                        graphics.Dispose();
                        if (grayscale)
                        {
                            var grayscaleBitmap = bitmap.GetGrayscaleVersion();
                            if (grayscaleBitmap != null)
                            {
                                bitmap.Dispose();
                                bitmap = grayscaleBitmap;
                            }
                        }
                    }

                    return bitmap;
                }
            }
            catch { }
            return null;
        }

        private Bitmap GetThumbnailByLoadedDocument(double boxSizeInPx, bool grayscale = false, int page = 1)
        {
            try
            {
                LoadDocument(false);
                // Selecting the page first makes GetDimensions read that page's size.
                QuickPdf.SelectPage(page);
                Dimensions fullSize = GetDimensions();
                Dimensions smallDims = fullSize.ScaleToFit(boxSizeInPx);
                // The DPI makes the rendered page match the bitmap. A 612×792 page with
                // boxSizeInPx 100 gives 77.3×100, so the DPI is 72 ÷ (612 ÷ 77.3) ≈ 9 and the
                // bitmap is 77×100 pixels.
                int dpi = Convert.ToInt32(72 / (fullSize.Width / smallDims.Width));

                var bitmap = new Bitmap(Convert.ToInt32(smallDims.Width), Convert.ToInt32(smallDims.Height));
                var graphics = Graphics.FromImage(bitmap);

                // The page is drawn through the bitmap's device context, which is released before
                // the Graphics is disposed and before the bitmap is used or discarded.
                var hdc = graphics.GetHdc();
                if (QuickPdf.RenderPageToDC(dpi, page, hdc) != QuickPdf_Success)
                {
                    graphics.ReleaseHdc(hdc);
                    graphics.Dispose();
                    bitmap.Dispose();
                    bitmap = null;
                }
                else
                {
                    graphics.ReleaseHdc(hdc);
                    graphics.Dispose();
                    // If grayscale conversion returns null, the colour bitmap is returned instead.
                    if (grayscale)
                    {
                        var grayscaleBitmap = bitmap.GetGrayscaleVersion();
                        if (grayscaleBitmap != null)
                        {
                            bitmap.Dispose();
                            bitmap = grayscaleBitmap;
                        }
                    }
                }

                return bitmap;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// The cover sheet is a separate instance with its own library, and the caller must dispose
        /// it.
        /// </summary>
        public IPMPdfLibrary GetCoversheet(CoverSheetFlags options, string DisplayUserName, string DocumentTitle, DateTime Submitted, int CopyCount)
        {
           return new DisposableQPDF(this, new QPDFCoverSheetOptions() {Options = options, DisplayUserName = DisplayUserName, DocumentTitle = DocumentTitle, Submitted = Submitted, CopyCount = CopyCount});
        }

        /// <summary>
        /// Makes one thumbnail per page, with null where rendering failed, and re-reads PageCount
        /// on each pass. The returned collection owns the bitmaps and disposes them.
        /// </summary>
        public DisposableBitmapCollection GetThumnails(double boxSizeInPx, bool grayscale = false)
        {
            var thumbs = new List<Bitmap>();
            for (int i = 1; i <= PageCount; i++)
            {
                thumbs.Add(GetThumbnail(boxSizeInPx, grayscale, i));
            }
            return new DisposableBitmapCollection(thumbs.ToArray());
        }

        public int NUPDocument(PrintJobOptions.NupSettings nUpOption)
        {
            // None leaves the document untouched and just reports its page count.
            if (nUpOption == PrintJobOptions.NupSettings.None)
            {
                return PageCount;
            }

            // Loads the document if needed; the working copy below is built from the library's
            // selected document.
            LoadDocument(false);

            int originalDocIndex = 0;
            try
            {
                // Copy Original document to new doc so we can save it for
                // comparison (won't go into print history unless different)
                originalDocIndex = QuickPdf.SelectedDocument();
                // NewDocument starts a document with one blank page. All pages are copied after
                // it, with 1-99999 as an upper bound, and the blank first page is then deleted,
                // leaving pages 1..N of the original.
                QuickPdf.NewDocument();
                QuickPdf.CopyPageRanges(originalDocIndex, "1-99999");
                QuickPdf.DeletePages(1, 1);
                
                int origPagecount = QuickPdf.PageCount();
                Dimensions origDim = GetDimensions();
                // Divides by the enum's numeric value, so each NupSettings value must equal its
                // pages per sheet: 5 pages at four per sheet give ceil(1.25) = 2 sheets.
                int newPageCount = Convert.ToInt32(Math.Ceiling(origPagecount / ((double)nUpOption)));

                // The empty sheets are appended as pages N+1 to N+M.
                QuickPdf.InsertPages(origPagecount + 1, newPageCount);
                for (int pagecounter = origPagecount + 1; pagecounter < origPagecount + newPageCount + 1; pagecounter++)
                {
                    if (QuickPdf.SelectPage(pagecounter) == 0)
                    {
                        throw new InvalidOperationException("Wrong number of pagers per NUP option");
                    }

                    // Two- and six-per-sheet layouts turn the sheet sideways by swapping width and
                    // height; the other layouts keep the original size.
                    if (nUpOption == PrintJobOptions.NupSettings.TwoPagePerSheet || nUpOption == PrintJobOptions.NupSettings.SixPagePerSheet)
                    {
                        QuickPdf.SetPageDimensions(origDim.Height, origDim.Width);
                    }
                    else
                    {
                        QuickPdf.SetPageDimensions(origDim.Width, origDim.Height);
                    }
                }

                // Origin 1 makes the cell positions below count from the top-left corner.
                QuickPdf.SetOrigin(1);
                if (QuickPdf.SelectPage(1) == 0)
                {
                    throw new InvalidOperationException("Wrong number of pagers per NUP option");
                }

                // newDim is one cell: a copy of the original page scaled to fill its share of the
                // sheet one way, then shrunk the other way if it overflows.
                var newDim = new Dimensions();
                // Determine number of pages per side
                int horizontalPageCount = 1;
                int verticalPageCount = 1;
                switch (nUpOption)
                {
                    case PrintJobOptions.NupSettings.TwoPagePerSheet:
                        if (origDim.Orientation == Dimensions.PdfOrientation.Portrait)
                        {
                            // Portrait - 2 Pages next to each other.
                            verticalPageCount = 1;
                            horizontalPageCount = 2;
                            // For portrait Letter 612×792 on a 792×612 sheet, height 612 gives
                            // width 472.9, more than 792 ÷ 2 = 396, so the cell becomes 396 wide
                            // and 512.5 high.
                            newDim.Height = origDim.Width;
                            newDim.Width = newDim.Height*origDim.Width/origDim.Height;
                            if (newDim.Width > origDim.Height/horizontalPageCount)
                            {
                                newDim.Width = origDim.Height/horizontalPageCount;
                                newDim.Height = newDim.Width*origDim.Height/origDim.Width;
                            }
                        }
                        else
                        {
                            // Landscape - 2 Pages on top of each other.
                            verticalPageCount = 2;
                            horizontalPageCount = 1;
                            // For landscape 792×612 on a 612×792 sheet, each of the two rows gets
                            // height 396 and width 512.5, which fits within 612.
                            newDim.Height = origDim.Width/verticalPageCount;
                            newDim.Width = newDim.Height*origDim.Width/origDim.Height;
                            if (newDim.Width > origDim.Height)
                            {
                                newDim.Width = origDim.Height;
                                newDim.Height = newDim.Width*origDim.Height/origDim.Width;
                            }
                        }
                        break;
                    case PrintJobOptions.NupSettings.SixPagePerSheet:
                        if (origDim.Orientation == Dimensions.PdfOrientation.Portrait)
                        {
                            // Portrait - 2 rows of 3 columns.
                            verticalPageCount = 2;
                            horizontalPageCount = 3;
                            // For portrait Letter, width 792 ÷ 3 = 264 gives height 341.6, more
                            // than 612 ÷ 2 = 306, so the cell becomes 236.5×306.
                            newDim.Width = origDim.Height/horizontalPageCount;
                            newDim.Height = newDim.Width*origDim.Height/origDim.Width;
                            if (newDim.Height > origDim.Width/verticalPageCount)
                            {
                                newDim.Height = origDim.Width/verticalPageCount;
                                newDim.Width = newDim.Height*origDim.Width/origDim.Height;
                            }
                        }
                        else
                        {
                            // Landscape - 3 rows of 2 columns.
                            verticalPageCount = 3;
                            horizontalPageCount = 2;
                            // For landscape 792×612, width 612 ÷ 2 = 306 gives height 236.5, which
                            // fits under 792 ÷ 3 = 264.
                            newDim.Width = origDim.Height/horizontalPageCount;
                            newDim.Height = newDim.Width*origDim.Height/origDim.Width;
                            if (newDim.Height > origDim.Width/verticalPageCount)
                            {
                                newDim.Height = origDim.Width/verticalPageCount;
                                newDim.Width = newDim.Height*origDim.Width/origDim.Height;
                            }
                        }
                        break;
                    case PrintJobOptions.NupSettings.FourPagePerSheet:
                        verticalPageCount = 2;
                        horizontalPageCount = 2;
                        // For Letter 612×792, height 396 gives width 306, exactly half of 612, so
                        // the cell is 306×396 and needs no shrink.
                        newDim.Height = origDim.Height/horizontalPageCount;
                        newDim.Width = newDim.Height*origDim.Width/origDim.Height;
                        if (newDim.Width > origDim.Width/verticalPageCount)
                        {
                            newDim.Width = origDim.Width/verticalPageCount;
                            newDim.Height = newDim.Width*origDim.Height/origDim.Width;
                        }
                        break;
                    case PrintJobOptions.NupSettings.NinePagePerSheet:
                        // By the same rule, Letter gives 204×264 cells at nine per sheet and
                        // 153×198 at sixteen.
                        verticalPageCount = 3;
                        horizontalPageCount = 3;
                        newDim.Height = origDim.Height/horizontalPageCount;
                        newDim.Width = newDim.Height*origDim.Width/origDim.Height;
                        if (newDim.Width > origDim.Width/verticalPageCount)
                        {
                            newDim.Width = origDim.Width/verticalPageCount;
                            newDim.Height = newDim.Width*origDim.Height/origDim.Width;
                        }
                        break;
                    case PrintJobOptions.NupSettings.SixteenPagePerSheet:
                        verticalPageCount = 4;
                        horizontalPageCount = 4;
                        newDim.Height = origDim.Height/horizontalPageCount;
                        newDim.Width = newDim.Height*origDim.Width/origDim.Height;
                        if (newDim.Width > origDim.Width/verticalPageCount)
                        {
                            newDim.Width = origDim.Width/verticalPageCount;
                            newDim.Height = newDim.Width*origDim.Height/origDim.Width;
                        }
                        break;
                    default:
                        break;
                }

                // sourcePageNo stays 1 and the target index drops by one per capture, because
                // CapturePage takes the page out of the document and later pages move down. The
                // index starts at N, where the first sheet sits after the first capture, and gains
                // one per finished sheet. With N = 5 at four per sheet, sheet 1 is page 5, 4, 3
                // and 2 in turn, and sheet 2 is page 2.
                int currDestPageNo = origPagecount;
                int capNo = 0;
                int sourcePageNo = 1;
                for (int newPage = 0; newPage < newPageCount; newPage++)
                {
                    for (int j = 0; j < verticalPageCount; j++)
                    {
                        // i counts cells across a row and capNo counts pages placed overall;
                        // stopping at N leaves the last sheet's remaining cells empty.
                        for (int i = 0; i < horizontalPageCount && capNo < origPagecount; capNo++)
                        {
                            // Capture source page
                            int capturedPage = QuickPdf.CapturePage(sourcePageNo);
                            if (capturedPage == 0)
                            {
                                throw new InvalidOperationException("Wrong number of pagers per NUP option");
                            }

                            // Get Dest No:
                            if (QuickPdf.SelectPage(currDestPageNo) == 0)
                            {
                                throw new InvalidOperationException("Wrong number of pagers per NUP option");
                            }

                            // Found page, move to next set of page and capture page.
                            if (nUpOption == PrintJobOptions.NupSettings.TwoPagePerSheet || nUpOption == PrintJobOptions.NupSettings.SixPagePerSheet)
                            {
                                QuickPdf.DrawCapturedPage(capturedPage, i*(origDim.Height/horizontalPageCount), j*(origDim.Width/verticalPageCount), newDim.Width, newDim.Height);
                            }
                            else
                            {
                                QuickPdf.DrawCapturedPage(capturedPage, i * (origDim.Width / horizontalPageCount), j * (origDim.Height / verticalPageCount), newDim.Width, newDim.Height);
                            }
                            i++;
                            currDestPageNo--;
                        }
                    }
                    currDestPageNo++;
                }

                // Removes the document the copy was made from; the returned PageCount counts the
                // sheets, for example 2 for 5 pages at four per sheet.
                QuickPdf.RemoveDocument(originalDocIndex);
                return PageCount;
            }
            catch (Exception e)
            {
                // If the failure came after NewDocument, the half-built copy is removed and the
                // original reselected before rethrowing with the file name.
                if (originalDocIndex != QuickPdf.SelectedDocument())
                {
                    QuickPdf.RemoveDocument(QuickPdf.SelectedDocument());
                    QuickPdf.SelectDocument(originalDocIndex);
                }
                throw new Exception("Error applying Multiple Pages per Sheet option to document " + Path.GetFileName(this.PdfPath) + " ", e);
            }
        }

        private enum RangeSets
        {
            odd,
            even
        }

        /// <summary>
        /// Returns the string as given unless it mentions odd or even in any letter case. In that
        /// case it must be exactly odd or even on its own (Enum.TryParse here is case-sensitive),
        /// and it is expanded to page numbers: 5 pages give "1, 3, 5" or "2, 4". Asking for even on
        /// a one-page document throws.
        /// </summary>
        private string ParseAndValidateRanges(string ranges)
        {
            if (!string.IsNullOrEmpty(ranges))
            {
                ranges = ranges.Trim();
                if (ranges.IndexOf(RangeSets.odd.ToString(), StringComparison.OrdinalIgnoreCase) >= 0 ||
                    ranges.IndexOf(RangeSets.even.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    RangeSets rangeset;
                    if (ranges.IndexOf(',') < 0 && Enum.TryParse(ranges, out rangeset))
                    {
                        if (PageCount < 2 && rangeset == RangeSets.even)
                        {
                            throw new Exception(string.Format("Range set of \"{0}\" cannot be used on single page documents", ranges));
                        }
                        else
                        {
                            List<int> selectedPages = new List<int>();
                            for (int i = 1; i <= PageCount; i++)
                            {
                                if ((i%2 == 1 ? RangeSets.odd : RangeSets.even) == rangeset)
                                {
                                    selectedPages.Add(i);
                                }
                            }

                            ranges = String.Join(", ", selectedPages.Select(page => page.ToString()));
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("Range set of \"{0}\" was not valid for this document, 'odd' and 'even' cannot be combined with other values", ranges));  
                    }
                }
            }

            return ranges;
        }

        /// <summary>
        /// A null or empty string keeps every page. Otherwise the expanded ranges are applied to
        /// the loaded document with ExtractPageRanges and the new page count is returned; a 0
        /// result throws, quoting the ranges as given.
        /// </summary>
        public int SetPageRanges(string ranges)
        {

            if (!string.IsNullOrEmpty(ranges))
            {
                LoadDocument(false);

                if (QuickPdf.ExtractPageRanges(ParseAndValidateRanges(ranges)) == 0)
                {
                    throw new Exception(string.Format("Page Ranges {0} were not valid for this document", ranges));
                }
            }
            return PageCount;
        }

        /// <summary>
        /// The library returns 1 for success, and 0 also marks a handle as empty in
        /// ClearDirectAccessDocument.
        /// </summary>
        private const int QuickPdf_Failure = 0;
        private const int QuickPdf_Success = 1;

        /// <summary>
        /// The active edition behind IQuickPDF; it is null after Dispose.
        /// </summary>
        private IQuickPDF qp;

        /// <summary>
        /// The library's document ID for the full load, or 0 when none is open.
        /// </summary>
        private int LoadedDocument;
        /// <summary>
        /// The handle from DAOpenFileReadOnly for read-only access, or 0 when none is open.
        /// </summary>
        private int DirectAccessDoc;


        /// <summary>
        /// Passed to UnlockKey in LoadActiveX and again in Initialize for whichever edition loaded.
        /// </summary>
        private const string QuickPDFLicenseV10 =  "YOUR_QUICKPDF_LICENSE_KEY";
        
        private void Initialize(bool supportAX = true, bool supportDLL = true)
        {
            if (!supportAX && !supportDLL)
            {
                throw new InvalidOperationException("Neither AX or DLL version of quick pdf are supported.");
            }

            try
            {

                // ActiveX is turned off by throwing, which sends control to the DLL branch below.
                if (!supportAX)
                {
                    throw new Exception("AX Not Supported");
                }

                try
                {
                    // A first ActiveX failure is retried once after registering the control with
                    // regsvr32; a second failure falls to the DLL branch.
                    LoadActiveX();
                }
                catch
                {
                    RegisterActiveX();
                    LoadActiveX();
                }

            }
            catch(Exception)
            {
                if (supportDLL)
                {
                    try
                    {
                        // DLL load errors are swallowed, and the null check below reports a total
                        // failure.
                        LoadDLL();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (qp == null)
            {
                throw new InvalidOperationException("Debenu Quick PDF Library could not be loaded.");
            }


            // Unlocked() must report nonzero after UnlockKey, or Initialize throws.
            qp.UnlockKey(QuickPDFLicenseV10);

            if (qp.Unlocked() == 0)
            {
                throw new InvalidOperationException("Debenu Quick PDF Library could not be unlocked.");
            }

        }

        private void LoadActiveX()
        {
            // Dispose first releases any previous library and closes its open documents.
            Dispose();
            try
            {
                qp = new QuickPDFAX();

                if (qp == null || !qp.LibraryLoaded())
                {
                    throw new InvalidOperationException("Debenu Quick PDF Library could not be loaded.");
                }

                if (qp.UnlockKey(QuickPDFLicenseV10) != 1)
                {
                    throw new InvalidOperationException("Debenu Quick PDF Library could not be unlocked.");
                }
            }
            catch (Exception e)
            {
                throw new Exception("Active X Quick PDF Library could not be loaded", e);
            }
        }

        private void RegisterActiveX()
        {
            // The control is looked for in the common directory read from the registry: its 32-bit
            // build when pointers are 4 bytes, its 64-bit build otherwise.
            var commonDir = RegistryNative.PMRegistryValues.CommonDirectory;

            if (string.IsNullOrEmpty(commonDir))
            {
                throw new InvalidOperationException("Common Directory could not be found, cannot dynamically load DLL.");
            }

            if (IntPtr.Size == 4)
            {
                commonDir = Path.Combine(commonDir, QuickPDFAX.QuickPDFAXLib);
            }
            else
            {
                commonDir = Path.Combine(commonDir, QuickPDFAX.QuickPDFAXLib64);
            }

            if (File.Exists(commonDir))
            {
                // regsvr32 runs silently (/s) and is not awaited; the 500 ms pause gives it time
                // before LoadActiveX retries.
                Process.Start("regsvr32", string.Format("/s \"{0}\"", commonDir));
                Thread.Sleep(500);
            }
            else
            {
                throw new Exception("Quick PDF AX Not found at " + commonDir);
            }
        }

        private void LoadDLL()
        {
            // Disposes first, as LoadActiveX does; the DLL edition finds its file through
            // QuickPDFDLL's own static path.
            Dispose();
            qp = new QuickPDFDLL();           
        }

        /// <summary>
        /// Opens only when nothing is loaded or clearOld is set, closing the old load first, and
        /// sends a null password as an empty string. It returns whether a document is open, leaving
        /// 0 after a failed load.
        /// </summary>
        private bool LoadDocument(bool clearOld = false)
        {
            if (!IsDocumentLoaded || clearOld)
            {
                ClearLoadedDocument();
                LoadedDocument = QuickPdf.LoadFromFile(PdfPath, PdfPassword ?? "") == QuickPdf_Success ? QuickPdf.SelectedDocument() : 0;
            }
            return LoadedDocument != 0;
        }

        private bool LoadDocumentForDirectAccess(bool clearOld = false)
        {
            // The read-only handle follows the same pattern, with DAOpenFileReadOnly returning the
            // handle directly.
            if (DirectAccessDoc == 0 || clearOld)
            {
                ClearDirectAccessDocument();
                DirectAccessDoc = QuickPdf.DAOpenFileReadOnly(PdfPath, PdfPassword ?? "");
            }

            return DirectAccessDoc != 0;
        }

        private void ClearDirectAccessDocument()
        {
            // These helpers call qp directly and reset the field to 0, so a second call does
            // nothing.
            if (DirectAccessDoc != QuickPdf_Failure)
            {
                qp.DACloseFile(DirectAccessDoc);
                DirectAccessDoc = QuickPdf_Failure;
            }
        }

        private void ClearLoadedDocument()
        {
            if (LoadedDocument != 0)
            {
               qp.RemoveDocument(LoadedDocument);
               LoadedDocument = 0;
            }
        }

        /// <summary>
        /// Each close runs in its own try, so a failure closing one handle does not stop the other;
        /// errors are ignored.
        /// </summary>
        private void SafeClearAllDocuments()
        {
            if (IsLibraryLoaded)
            {
                if (qp.LibraryLoaded())
                {
                    try
                    {
                        ClearDirectAccessDocument();
                    }
                    catch
                    {
                        
                    }
                    
                    try
                    {
                        ClearLoadedDocument();
                    }
                    catch
                    {
                        
                    }
                    
                }
            }
        }

        /// <summary>
        /// The finalizer runs the same cleanup when Dispose was never called.
        /// </summary>
        ~DisposableQPDF()
        {
            Dispose();
        }

        public void Dispose()
        {
            SafeClearAllDocuments();

            if (qp != null)
            {
                try
                {
                    qp.ReleaseLibrary();
                }
                catch
                {
                    
                }

                // Clearing qp makes later calls through QuickPdf throw ObjectDisposedException and
                // makes repeated Dispose calls do nothing.
                qp = null;
            }
        }
    }
}
