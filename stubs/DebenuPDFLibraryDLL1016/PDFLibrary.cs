// Stand-in for the PDF component's DLL edition (class DebenuPDFLibraryDLL1016.PDFLibrary), NOT the real
// component and none of its code: a small managed replacement holding only the members that
// PrintManager's QuickPDFDLL calls, with the signatures those calls need. The PDF work is handed on to
// PDFsharp (MIT). Return values follow what the callers expect: 1 = success and 0 = failure unless a
// member says otherwise; documents, images, direct-access files and captured pages are numbered from 1,
// 0 meaning none. LastErrorCode is 404 after a missing or wrong password and 400 after any other failure
// to read a PDF.
// Plain stand-ins: rendering to a device context only paints the page's area white (there is no PDF
// renderer here), and printing (there is no spooler) writes the printed pages as a PDF, with the printer's
// settings beside it in a text file, into the folder named by the environment variable PM_PRINT_FOLDER
// (default: pm-printed in the temp folder).
// The licence check stays in force: UnlockKey refuses every key and Unlocked() stays 0. Only a test's own
// call, SetUnlockedForTests(true) (internal, visible to the assembly PrintManager.Tests), unlocks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

// Only the tests' assembly may call SetUnlockedForTests.
[assembly: InternalsVisibleTo("PrintManager.Tests")]

namespace DebenuPDFLibraryDLL1016
{
    public class PDFLibrary
    {
        private const int ErrorBadPassword = 404;
        private const int ErrorUnreadable = 400;
        // Size of a new blank page (US Letter), in points.
        private const double DefaultPageWidth = 612;
        private const double DefaultPageHeight = 792;

        private static bool unlocked;

        /// <summary>
        /// For tests only: puts every instance in the unlocked (or again the locked) state.
        /// </summary>
        internal static void SetUnlockedForTests(bool unlock)
        {
            unlocked = unlock;
        }

        private class Document
        {
            public PdfDocument Pdf;
            public int SelectedPage = 1;
            // CapturePage takes pages from a saved copy of the document (CaptureSource, whose pages were
            // CaptureSourcePages); a page drawn on or resized since (ChangedPages) needs a new copy.
            public XPdfForm CaptureSource;
            public List<PdfPage> CaptureSourcePages = new List<PdfPage>();
            public HashSet<PdfPage> ChangedPages = new HashSet<PdfPage>();
        }

        private class CapturedPage
        {
            public XPdfForm Source;
            public int PageNumber;
        }

        private class ImageData
        {
            public byte[] Png;
            public int Width;
            public int Height;
            public int HorizontalResolution;
            public int VerticalResolution;
        }

        private readonly Dictionary<int, Document> documents = new Dictionary<int, Document>();
        private readonly Dictionary<int, PdfDocument> directAccessFiles = new Dictionary<int, PdfDocument>();
        private readonly Dictionary<int, ImageData> images = new Dictionary<int, ImageData>();
        private readonly Dictionary<int, CapturedPage> capturedPages = new Dictionary<int, CapturedPage>();
        private int nextId = 1;
        private int selectedDocument;
        private int selectedImage;
        private int origin;
        private double textSize = 12;
        private int lastError;
        private bool loaded = true;

        /// <summary>
        /// The file name is not used: this stand-in is managed code and loads no native library. It starts
        /// with one blank one-page document selected, as DisposableQPDF expects (cover sheet, CreateFromImage).
        /// </summary>
        public PDFLibrary(string dllFileName)
        {
            FontResolver.Install();
            NewDocument();
        }

        public bool LibraryLoaded()
        {
            return loaded;
        }

        public void ReleaseLibrary()
        {
            capturedPages.Clear();
            documents.Clear();
            directAccessFiles.Clear();
            images.Clear();
            selectedDocument = 0;
            loaded = false;
        }

        /// <summary>
        /// Refuses every key: returns 0 and leaves the library locked.
        /// </summary>
        public int UnlockKey(string LicenseKey)
        {
            return 0;
        }

        public int Unlocked()
        {
            return unlocked ? 1 : 0;
        }

        public int LastErrorCode()
        {
            return lastError;
        }

        // ---- Documents ----

        /// <summary>
        /// Returns 1 on success, with the new document selected (SelectedDocument gives its ID), 0 on failure.
        /// </summary>
        public int LoadFromFile(string FileName, string Password)
        {
            byte[] source;
            try
            {
                source = File.ReadAllBytes(FileName);
            }
            catch
            {
                lastError = ErrorUnreadable;
                return 0;
            }
            return AddLoadedDocument(source, Password) == 0 ? 0 : 1;
        }

        /// <summary>
        /// Returns 1 on success, with the new document selected (SelectedDocument gives its ID), 0 on failure.
        /// </summary>
        public int LoadFromString(byte[] Source, string Password)
        {
            return AddLoadedDocument(Source, Password) == 0 ? 0 : 1;
        }

        /// <summary>
        /// The pages are copied into a new, unencrypted document, which PDFsharp can then change.
        /// </summary>
        private int AddLoadedDocument(byte[] source, string password)
        {
            var pdf = OpenForImport(source, password);
            if (pdf == null)
            {
                return 0;
            }
            var copy = new PdfDocument();
            copy.Pages.InsertRange(0, pdf);
            return AddDocument(copy);
        }

        public int NewDocument()
        {
            var pdf = new PdfDocument();
            AddBlankPage(pdf, 0);
            return AddDocument(pdf);
        }

        private int AddDocument(PdfDocument pdf)
        {
            int id = nextId++;
            documents[id] = new Document { Pdf = pdf };
            selectedDocument = id;
            lastError = 0;
            return id;
        }

        /// <summary>
        /// Removing the selected document selects another one; removing the last one leaves a new blank
        /// document selected.
        /// </summary>
        public int RemoveDocument(int DocumentID)
        {
            if (!documents.Remove(DocumentID))
            {
                return 0;
            }
            if (selectedDocument == DocumentID)
            {
                selectedDocument = 0;
                foreach (var id in documents.Keys)
                {
                    selectedDocument = id;
                }
                if (selectedDocument == 0)
                {
                    NewDocument();
                }
            }
            return 1;
        }

        public int SelectedDocument()
        {
            return selectedDocument;
        }

        public int SelectDocument(int DocumentID)
        {
            if (!documents.ContainsKey(DocumentID))
            {
                return 0;
            }
            selectedDocument = DocumentID;
            return 1;
        }

        private Document Current
        {
            get
            {
                Document document;
                documents.TryGetValue(selectedDocument, out document);
                return document;
            }
        }

        private PdfPage CurrentPage
        {
            get
            {
                var document = Current;
                return document == null ? null : document.Pdf.Pages[document.SelectedPage - 1];
            }
        }

        /// <summary>
        /// Pages of the selected document (0 if none).
        /// </summary>
        public int PageCount()
        {
            var document = Current;
            return document == null ? 0 : document.Pdf.PageCount;
        }

        /// <summary>
        /// Removes the selected document's encryption: 1, or 0 with no document. Loaded documents
        /// are copied into new, unencrypted ones, so there is nothing more to remove.
        /// </summary>
        public int Decrypt()
        {
            return Current == null ? 0 : 1;
        }

        public byte[] SaveToString()
        {
            var document = Current;
            if (document == null)
            {
                return new byte[0];
            }
            return Save(document);
        }

        // ---- Pages ----

        public int SelectPage(int PageNumber)
        {
            var document = Current;
            if (document == null || PageNumber < 1 || PageNumber > document.Pdf.PageCount)
            {
                return 0;
            }
            document.SelectedPage = PageNumber;
            return 1;
        }

        /// <summary>
        /// Appends a blank page and selects it.
        /// </summary>
        public int NewPage()
        {
            var document = Current;
            if (document == null)
            {
                return 0;
            }
            AddBlankPage(document.Pdf, document.Pdf.PageCount);
            document.SelectedPage = document.Pdf.PageCount;
            return 1;
        }

        /// <summary>
        /// Inserts blank pages before StartPage (PageCount() + 1 appends) and selects the first of them.
        /// </summary>
        public int InsertPages(int StartPage, int PageCount)
        {
            var document = Current;
            if (document == null || PageCount < 1 || StartPage < 1 || StartPage > document.Pdf.PageCount + 1)
            {
                return 0;
            }
            for (int i = 0; i < PageCount; i++)
            {
                AddBlankPage(document.Pdf, StartPage - 1 + i);
            }
            document.SelectedPage = StartPage;
            return 1;
        }

        /// <summary>
        /// A document keeps at least one page.
        /// </summary>
        public int DeletePages(int StartPage, int PageCount)
        {
            var document = Current;
            if (document == null || PageCount < 1 || StartPage < 1 || StartPage + PageCount - 1 > document.Pdf.PageCount
                || PageCount >= document.Pdf.PageCount)
            {
                return 0;
            }
            for (int i = 0; i < PageCount; i++)
            {
                document.Pdf.Pages.RemoveAt(StartPage - 1);
            }
            KeepSelectedPageInRange(document);
            return 1;
        }

        /// <summary>
        /// Appends the listed pages of another (or the same) document to the selected one. See ParseRanges.
        /// </summary>
        public int CopyPageRanges(int DocumentID, string RangeList)
        {
            var target = Current;
            Document source;
            if (target == null || !documents.TryGetValue(DocumentID, out source))
            {
                return 0;
            }
            var pages = ParseRanges(RangeList, source.Pdf.PageCount);
            if (pages == null)
            {
                return 0;
            }
            var snapshot = Snapshot(source);
            foreach (var page in pages)
            {
                target.Pdf.AddPage(snapshot.Pages[page - 1]);
            }
            return 1;
        }

        /// <summary>
        /// Keeps only the listed pages of the selected document, in the listed order. See ParseRanges.
        /// </summary>
        public int ExtractPageRanges(string RangeList)
        {
            var document = Current;
            if (document == null)
            {
                return 0;
            }
            var pages = ParseRanges(RangeList, document.Pdf.PageCount);
            if (pages == null)
            {
                return 0;
            }
            var snapshot = Snapshot(document);
            var extract = new PdfDocument();
            foreach (var page in pages)
            {
                extract.AddPage(snapshot.Pages[page - 1]);
            }
            document.Pdf = extract;
            document.SelectedPage = 1;
            return 1;
        }

        /// <summary>
        /// Sets the selected page's media box to Width x Height points.
        /// </summary>
        public int SetPageDimensions(double NewPageWidth, double NewPageHeight)
        {
            var page = CurrentPage;
            if (page == null || NewPageWidth <= 0 || NewPageHeight <= 0)
            {
                return 0;
            }
            SetPageSize(page, NewPageWidth, NewPageHeight);
            Current.ChangedPages.Add(page);
            return 1;
        }

        /// <summary>
        /// Box of the selected page: BoxType 1 = crop box (the media box when the page has none), 2 = media
        /// box; Dimension 0 = left, 1 = top, 2 = width, 3 = height, in points. 0 for anything else.
        /// </summary>
        public double GetPageBox(int BoxType, int Dimension)
        {
            var page = CurrentPage;
            return page == null ? 0 : PageBox(page, BoxType, Dimension);
        }

        /// <summary>
        /// 0 = coordinates from the bottom-left corner, y upward (the default); 1 = from the top-left
        /// corner, y downward.
        /// </summary>
        public int SetOrigin(int Origin)
        {
            if (Origin != 0 && Origin != 1)
            {
                return 0;
            }
            origin = Origin;
            return 1;
        }

        /// <summary>
        /// Takes page Page out of the selected document as a drawable form and returns its capture ID (0 on
        /// failure, or if it is the only page).
        /// </summary>
        public int CapturePage(int Page)
        {
            var document = Current;
            if (document == null || Page < 1 || Page > document.Pdf.PageCount || document.Pdf.PageCount < 2)
            {
                return 0;
            }
            var page = document.Pdf.Pages[Page - 1];
            int index = document.CaptureSourcePages.IndexOf(page);
            if (index < 0 || document.ChangedPages.Contains(page))
            {
                document.CaptureSource = XPdfForm.FromStream(new MemoryStream(Save(document)));
                document.CaptureSourcePages = new List<PdfPage>(document.Pdf.Pages);
                index = Page - 1;
            }
            document.Pdf.Pages.RemoveAt(Page - 1);
            KeepSelectedPageInRange(document);
            int id = nextId++;
            capturedPages[id] = new CapturedPage { Source = document.CaptureSource, PageNumber = index + 1 };
            return id;
        }

        /// <summary>
        /// Draws a captured page scaled into the box on the selected page.
        /// </summary>
        public int DrawCapturedPage(int CaptureID, double Left, double Top, double Width, double Height)
        {
            CapturedPage captured;
            var page = CurrentPage;
            if (page == null || !capturedPages.TryGetValue(CaptureID, out captured))
            {
                return 0;
            }
            using (var gfx = DrawOn(page))
            {
                captured.Source.PageNumber = captured.PageNumber;
                gfx.DrawImage(captured.Source, Left, ToTopDown(page, Top), Width, Height);
            }
            return 1;
        }

        // ---- Text and lines ----

        public int SetTextSize(double TextSize)
        {
            if (TextSize <= 0)
            {
                return 0;
            }
            textSize = TextSize;
            return 1;
        }

        /// <summary>
        /// YPos is the text's baseline.
        /// </summary>
        public int DrawText(double XPos, double YPos, string Text)
        {
            var page = CurrentPage;
            if (page == null)
            {
                return 0;
            }
            using (var gfx = DrawOn(page))
            {
                gfx.DrawString(Text ?? "", Font(), XBrushes.Black, XPos, ToTopDown(page, YPos), XStringFormats.BaseLineLeft);
            }
            return 1;
        }

        /// <summary>
        /// Width of Text in points at the current text size.
        /// </summary>
        public double GetTextWidth(string Text)
        {
            using (var gfx = XGraphics.CreateMeasureContext(new XSize(DefaultPageWidth, DefaultPageHeight), XGraphicsUnit.Point, XPageDirection.Downwards, null))
            {
                return gfx.MeasureString(Text ?? "", Font()).Width;
            }
        }

        public int DrawLine(double StartX, double StartY, double EndX, double EndY)
        {
            var page = CurrentPage;
            if (page == null)
            {
                return 0;
            }
            using (var gfx = DrawOn(page))
            {
                gfx.DrawLine(XPens.Black, StartX, ToTopDown(page, StartY), EndX, ToTopDown(page, EndY));
            }
            return 1;
        }

        /// <summary>
        /// DrawOptions: 0 = outline, 1 = filled, 2 = filled and outlined.
        /// </summary>
        public int DrawBox(double Left, double Top, double Width, double Height, int DrawOptions)
        {
            var page = CurrentPage;
            if (page == null || DrawOptions < 0 || DrawOptions > 2)
            {
                return 0;
            }
            using (var gfx = DrawOn(page))
            {
                gfx.DrawRectangle(DrawOptions == 1 ? null : XPens.Black, DrawOptions == 0 ? null : XBrushes.Black,
                    Left, ToTopDown(page, Top), Width, Height);
            }
            return 1;
        }

        /// <summary>
        /// Graphics for drawing on a page of the selected document.
        /// </summary>
        private XGraphics DrawOn(PdfPage page)
        {
            Current.ChangedPages.Add(page);
            return XGraphics.FromPdfPage(page);
        }

        private XFont Font()
        {
            return new XFont(FontResolver.FamilyName, textSize);
        }

        // ---- Images ----

        /// <summary>
        /// Number of frames (pages) in an image file, 1 for a single-frame image, 0 if it cannot be read.
        /// </summary>
        public int GetImagePageCount(string FileName)
        {
            try
            {
                using (var image = Image.FromFile(FileName))
                {
                    return FrameCount(image);
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Options: 0 = first frame; -n = frame n of a multi-frame (TIFF) image. Returns the image ID (0 on
        /// failure) and selects the image.
        /// </summary>
        public int AddImageFromFile(string FileName, int Options)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(FileName);
            }
            catch
            {
                return 0;
            }
            return AddImageFromString(data, Options);
        }

        /// <summary>
        /// As AddImageFromFile, from the image file's bytes.
        /// </summary>
        public int AddImageFromString(byte[] SourceData, int Options)
        {
            int frame = Options < 0 ? -Options - 1 : 0;
            var data = new ImageData();
            try
            {
                using (var image = Image.FromStream(new MemoryStream(SourceData)))
                {
                    if (frame >= FrameCount(image))
                    {
                        return 0;
                    }
                    if (frame > 0)
                    {
                        image.SelectActiveFrame(FrameDimension.Page, frame);
                    }
                    data.Width = image.Width;
                    data.Height = image.Height;
                    bool hasDpi = (image.Flags & (int)ImageFlags.HasRealDpi) != 0;
                    data.HorizontalResolution = hasDpi ? (int)Math.Round(image.HorizontalResolution) : 0;
                    data.VerticalResolution = hasDpi ? (int)Math.Round(image.VerticalResolution) : 0;
                    using (var bitmap = new Bitmap(image))
                    using (var png = new MemoryStream())
                    {
                        bitmap.Save(png, ImageFormat.Png);
                        data.Png = png.ToArray();
                    }
                }
            }
            catch
            {
                return 0;
            }
            int id = nextId++;
            images[id] = data;
            selectedImage = id;
            return id;
        }

        public int SelectImage(int ImageID)
        {
            if (!images.ContainsKey(ImageID))
            {
                return 0;
            }
            selectedImage = ImageID;
            return 1;
        }

        /// <summary>
        /// Dots per inch of the selected image as its file gives it; 0 if the file gives none or no image
        /// is selected.
        /// </summary>
        public int ImageHorizontalResolution()
        {
            ImageData image;
            return images.TryGetValue(selectedImage, out image) ? image.HorizontalResolution : 0;
        }

        /// <summary>
        /// As ImageHorizontalResolution, down the image.
        /// </summary>
        public int ImageVerticalResolution()
        {
            ImageData image;
            return images.TryGetValue(selectedImage, out image) ? image.VerticalResolution : 0;
        }

        /// <summary>
        /// Pixels.
        /// </summary>
        public int ImageWidth()
        {
            ImageData image;
            return images.TryGetValue(selectedImage, out image) ? image.Width : 0;
        }

        public int ImageHeight()
        {
            ImageData image;
            return images.TryGetValue(selectedImage, out image) ? image.Height : 0;
        }

        /// <summary>
        /// Draws the selected image stretched into the box on the selected page.
        /// </summary>
        public int DrawImage(double Left, double Top, double Width, double Height)
        {
            ImageData image;
            var page = CurrentPage;
            if (page == null || !images.TryGetValue(selectedImage, out image))
            {
                return 0;
            }
            DrawImageData(page, image, Left, ToTopDown(page, Top), Width, Height);
            return 1;
        }

        /// <summary>
        /// Draws the selected image as large as fits in the box, keeping its proportions. HAlign 0/1/2 =
        /// left/centre/right, VAlign 0/1/2 = top/middle/bottom; Rotate must be 0.
        /// </summary>
        public int FitImage(double Left, double Top, double Width, double Height, int HAlign, int VAlign, int Rotate)
        {
            ImageData image;
            var page = CurrentPage;
            if (page == null || !images.TryGetValue(selectedImage, out image) || Rotate != 0
                || HAlign < 0 || HAlign > 2 || VAlign < 0 || VAlign > 2 || Width <= 0 || Height <= 0)
            {
                return 0;
            }
            double scale = Math.Min(Width / image.Width, Height / image.Height);
            double w = image.Width * scale;
            double h = image.Height * scale;
            double x = Left + (Width - w) * HAlign / 2;
            double y = ToTopDown(page, Top) + (Height - h) * VAlign / 2;
            DrawImageData(page, image, x, y, w, h);
            return 1;
        }

        private void DrawImageData(PdfPage page, ImageData image, double left, double top, double width, double height)
        {
            using (var gfx = DrawOn(page))
            using (var ximage = XImage.FromStream(new MemoryStream(image.Png)))
            {
                gfx.DrawImage(ximage, left, top, width, height);
            }
        }

        // ---- Direct access (read-only files) ----

        /// <summary>
        /// Returns a file handle (0 on failure; LastErrorCode 404 for a missing or wrong password).
        /// </summary>
        public int DAOpenFileReadOnly(string InputFileName, string Password)
        {
            byte[] source;
            try
            {
                source = File.ReadAllBytes(InputFileName);
            }
            catch
            {
                lastError = ErrorUnreadable;
                return 0;
            }
            var pdf = OpenForImport(source, Password);
            if (pdf == null)
            {
                return 0;
            }
            int id = nextId++;
            directAccessFiles[id] = pdf;
            lastError = 0;
            return id;
        }

        public int DACloseFile(int FileHandle)
        {
            return directAccessFiles.Remove(FileHandle) ? 1 : 0;
        }

        public int DAGetPageCount(int FileHandle)
        {
            PdfDocument pdf;
            return directAccessFiles.TryGetValue(FileHandle, out pdf) ? pdf.PageCount : 0;
        }

        /// <summary>
        /// The page reference is the page number itself (0 if there is no such page).
        /// </summary>
        public int DAFindPage(int FileHandle, int Page)
        {
            PdfDocument pdf;
            if (!directAccessFiles.TryGetValue(FileHandle, out pdf) || Page < 1 || Page > pdf.PageCount)
            {
                return 0;
            }
            return Page;
        }

        /// <summary>
        /// As GetPageBox, for a page of a direct-access file.
        /// </summary>
        public double DAGetPageBox(int FileHandle, int PageRef, int BoxIndex, int Dimension)
        {
            PdfDocument pdf;
            if (!directAccessFiles.TryGetValue(FileHandle, out pdf) || PageRef < 1 || PageRef > pdf.PageCount)
            {
                return 0;
            }
            return PageBox(pdf.Pages[PageRef - 1], BoxIndex, Dimension);
        }

        // ---- Rendering: plain stand-in ----

        /// <summary>
        /// Stand-in: there is no renderer. Paints the page's area (at DPI) white on the device context and
        /// returns 1; 0 if there is no such page.
        /// </summary>
        public int RenderPageToDC(double DPI, int Page, IntPtr DC)
        {
            var document = Current;
            if (document == null || Page < 1 || Page > document.Pdf.PageCount)
            {
                return 0;
            }
            return PaintBlank(document.Pdf.Pages[Page - 1], DPI, DC);
        }

        /// <summary>
        /// Stand-in, as RenderPageToDC.
        /// </summary>
        public int DARenderPageToDC(int FileHandle, int PageRef, double DPI, IntPtr DC)
        {
            PdfDocument pdf;
            if (!directAccessFiles.TryGetValue(FileHandle, out pdf) || PageRef < 1 || PageRef > pdf.PageCount)
            {
                return 0;
            }
            return PaintBlank(pdf.Pages[PageRef - 1], DPI, DC);
        }

        private static int PaintBlank(PdfPage page, double dpi, IntPtr dc)
        {
            try
            {
                using (var graphics = Graphics.FromHdc(dc))
                {
                    graphics.FillRectangle(Brushes.White, 0, 0,
                        (float)(PageBox(page, 1, 2) * dpi / 72), (float)(PageBox(page, 1, 3) * dpi / 72));
                }
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        // ---- Printing: plain stand-in, no spooler here; a printer is a folder ----

        // The settings of SetupCustomPrinter, by their numbers 1 to 11.
        private static readonly string[] PrinterSettingNames =
        {
            "PaperSize", "PaperLength", "PaperWidth", "Copies", "PrintQuality", "Color", "Duplex", "Collate", "DefaultSource", "MediaType", "Orientation",
        };

        private readonly Dictionary<string, SortedDictionary<int, int>> customPrinters = new Dictionary<string, SortedDictionary<int, int>>();
        private readonly List<string> printTitles = new List<string>();

        /// <summary>
        /// A custom printer of the given name, with no settings yet; "" for no name.
        /// </summary>
        public string NewCustomPrinter(string OriginalPrinterName)
        {
            if (string.IsNullOrEmpty(OriginalPrinterName))
            {
                return "";
            }
            customPrinters[OriginalPrinterName] = new SortedDictionary<int, int>();
            return OriginalPrinterName;
        }

        public int SetupCustomPrinter(string CustomPrinterName, int Setting, int NewValue)
        {
            SortedDictionary<int, int> settings;
            if (!customPrinters.TryGetValue(CustomPrinterName ?? "", out settings) || Setting < 1 || Setting > PrinterSettingNames.Length)
            {
                return 0;
            }
            settings[Setting] = NewValue;
            return 1;
        }

        /// <summary>
        /// There is no printer to watch: every status request succeeds.
        /// </summary>
        public int RequestPrinterStatus(int StatusCommand)
        {
            return 1;
        }

        /// <summary>
        /// Returns the options' number (from 1) for PrintDocument; only the title is kept.
        /// </summary>
        public int PrintOptions(int PageScaling, int AutoRotateCenter, string Title)
        {
            printTitles.Add(Title ?? "");
            return printTitles.Count;
        }

        /// <summary>
        /// Writes pages StartPage..EndPage of the selected document as <c>printN.pdf</c> into the print folder,
        /// and the printer's name, the title and the settings as <c>printN.txt</c> beside it; 1, or 0 when the
        /// printer, the options or the pages are not there.
        /// </summary>
        public int PrintDocument(string PrinterName, int StartPage, int EndPage, int Options)
        {
            var document = Current;
            SortedDictionary<int, int> settings;
            if (document == null || !customPrinters.TryGetValue(PrinterName ?? "", out settings) || Options < 1 || Options > printTitles.Count
                || StartPage < 1 || EndPage < StartPage || EndPage > document.Pdf.PageCount)
            {
                return 0;
            }
            var source = Snapshot(document);
            var printed = new PdfDocument();
            for (int page = StartPage; page <= EndPage; page++)
            {
                printed.AddPage(source.Pages[page - 1]);
            }

            var folder = Environment.GetEnvironmentVariable("PM_PRINT_FOLDER");
            folder = string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "pm-printed") : folder;
            Directory.CreateDirectory(folder);
            int n = 1;
            while (File.Exists(Path.Combine(folder, "print" + n + ".pdf")))
            {
                n++;
            }
            printed.Save(Path.Combine(folder, "print" + n + ".pdf"));
            var text = new List<string> { "Printer=" + PrinterName, "Title=" + printTitles[Options - 1] };
            foreach (var setting in settings)
            {
                text.Add(PrinterSettingNames[setting.Key - 1] + "=" + setting.Value);
            }
            File.WriteAllLines(Path.Combine(folder, "print" + n + ".txt"), text);
            return 1;
        }

        // ---- Helpers ----

        /// <summary>
        /// Opens PDF bytes for reading and copying pages; null on failure, with LastErrorCode set.
        /// </summary>
        private PdfDocument OpenForImport(byte[] source, string password)
        {
            // PDFsharp asks the provider when the password is missing or wrong; aborting makes Open return null.
            bool passwordRefused = false;
            PdfDocument pdf = null;
            try
            {
                pdf = PdfReader.Open(new MemoryStream(source ?? new byte[0]), password ?? "", PdfDocumentOpenMode.Import,
                    args =>
                    {
                        passwordRefused = true;
                        args.Abort = true;
                    }, null);
            }
            catch
            {
            }
            if (pdf == null)
            {
                lastError = passwordRefused ? ErrorBadPassword : ErrorUnreadable;
            }
            return pdf;
        }

        /// <summary>
        /// PDFsharp saves a document only once, so the document is replaced by the saved copy, opened again.
        /// </summary>
        private static byte[] Save(Document document)
        {
            using (var stream = new MemoryStream())
            {
                document.Pdf.Save(stream, false);
                var bytes = stream.ToArray();
                document.Pdf = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
                document.ChangedPages.Clear();
                return bytes;
            }
        }

        /// <summary>
        /// A copy of a document that PDFsharp can copy pages from (it copies only from documents it opened
        /// for import).
        /// </summary>
        private static PdfDocument Snapshot(Document document)
        {
            return PdfReader.Open(new MemoryStream(Save(document)), PdfDocumentOpenMode.Import);
        }

        private static void AddBlankPage(PdfDocument pdf, int index)
        {
            SetPageSize(pdf.InsertPage(index), DefaultPageWidth, DefaultPageHeight);
        }

        private static void SetPageSize(PdfPage page, double width, double height)
        {
            page.MediaBox = new PdfRectangle(new XPoint(0, 0), new XPoint(width, height));
            page.Elements.Remove("/CropBox");
        }

        private static double PageBox(PdfPage page, int boxType, int dimension)
        {
            PdfRectangle box;
            if (boxType == 2 || (boxType == 1 && !page.Elements.ContainsKey("/CropBox")))
            {
                box = page.MediaBox;
            }
            else if (boxType == 1)
            {
                box = page.CropBox;
            }
            else
            {
                return 0;
            }
            switch (dimension)
            {
                case 0: return box.X1;
                case 1: return box.Y2;
                case 2: return box.Width;
                case 3: return box.Height;
                default: return 0;
            }
        }

        /// <summary>
        /// A y coordinate in the current origin, as PDFsharp's top-down y on the page.
        /// </summary>
        private double ToTopDown(PdfPage page, double y)
        {
            return origin == 1 ? y : PageBox(page, 2, 3) - y;
        }

        private static void KeepSelectedPageInRange(Document document)
        {
            document.SelectedPage = Math.Max(1, Math.Min(document.SelectedPage, document.Pdf.PageCount));
        }

        private static int FrameCount(Image image)
        {
            foreach (var dimension in image.FrameDimensionsList)
            {
                if (dimension == FrameDimension.Page.Guid)
                {
                    return image.GetFrameCount(FrameDimension.Page);
                }
            }
            return 1;
        }

        /// <summary>
        /// Page list such as "1-3, 5, 8-9" (numbers from 1). A range may run past the last page ("1-99999"
        /// means every page); anything else outside the document, a range that runs backwards, or text
        /// that is not a list gives null.
        /// </summary>
        private static List<int> ParseRanges(string rangeList, int pageCount)
        {
            var pages = new List<int>();
            foreach (var part in (rangeList ?? "").Split(','))
            {
                var ends = part.Split('-');
                int first, last;
                if (ends.Length > 2
                    || !int.TryParse(ends[0].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out first)
                    || first < 1 || first > pageCount)
                {
                    return null;
                }
                last = first;
                if (ends.Length == 2)
                {
                    if (!int.TryParse(ends[1].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out last) || last < first)
                    {
                        return null;
                    }
                    last = Math.Min(last, pageCount);
                }
                for (int page = first; page <= last; page++)
                {
                    pages.Add(page);
                }
            }
            return pages;
        }
    }
}
