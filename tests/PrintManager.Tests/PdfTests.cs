/*
 * Exercises the PDF wrapper DisposableQPDF against PDFs built in memory with PdfSharp and images
 * written to a per-test temporary folder. PdfLicenceTests checks that opening fails while the
 * component is locked. PdfTests unlocks the component in its constructor and locks it again in
 * Dispose, so every test in that class runs between the two calls. MakePdf produces the input
 * bytes and Write puts them on disk for the path-based constructor; most tests then read back page
 * count and size through AssertSize. The print test points printer output at a folder through an
 * environment variable and reads back the pages and settings written there.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DebenuPDFLibraryDLL1016;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PrintManager.PDF;
using PrintManager.Printing;
using Xunit;

namespace PrintManager.Tests
{
    /// <summary>
    /// The PDF component's licence check: the key in DisposableQPDF is a placeholder.
    /// </summary>
    public class PdfLicenceTests
    {
        [Fact]
        public void WithoutTheUnlockTheComponentIsRefused()
        {
            // PdfLicenceTests never calls SetUnlockedForTests, so building an instance from one
            // blank page must throw InvalidOperationException. The message check ties the test to
            // the wording of the lock failure.
            var e = Assert.Throws<InvalidOperationException>(() => new DisposableQPDF(PdfTests.MakePdf(1)));
            Assert.Contains("could not be unlocked", e.Message);
        }
    }

    /// <summary>
    /// DisposableQPDF on the component's stand-in, unlocked by the tests' own call, on PDFs made here.
    /// </summary>
    public class PdfTests : IDisposable
    {
        /// <summary>
        /// Each instance gets a fresh GUID-named folder. xUnit builds a new instance for each test,
        /// so tests never share files, and Dispose deletes the folder with its contents.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pm-pdf-" + Guid.NewGuid().ToString("N"));

        public PdfTests()
        {
            // The component is unlocked before any test body runs. The matching lock in Dispose
            // keeps the unlocked state from outliving this class's tests.
            PDFLibrary.SetUnlockedForTests(true);
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            PDFLibrary.SetUnlockedForTests(false);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Builds a PDF of blank pages of one size in points and returns its saved bytes. The
        /// defaults 612 x 792 are 8.5 x 11 inches at 72 points per inch. With a password, the user
        /// password opens the file and a different owner password (the same text plus a suffix) is
        /// set beside it.
        /// </summary>
        internal static byte[] MakePdf(int pages, double width = 612, double height = 792, string password = null)
        {
            var pdf = new PdfDocument();
            for (int i = 0; i < pages; i++)
            {
                var page = pdf.AddPage();
                page.Width = XUnit.FromPoint(width);
                page.Height = XUnit.FromPoint(height);
            }
            if (password != null)
            {
                pdf.SecuritySettings.UserPassword = password;
                pdf.SecuritySettings.OwnerPassword = password + "-owner";
            }
            using (var stream = new MemoryStream())
            {
                pdf.Save(stream);
                return stream.ToArray();
            }
        }

        private string Write(string name, byte[] content)
        {
            // The bytes go into the test's folder under the given name, replacing any earlier file
            // of that name. The full path is returned for the path-based constructor.
            var path = Path.Combine(folder, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        /// <summary>
        /// A black, uncompressed, 8-bit grey TIFF that gives its resolution (GDI+ under mono writes
        /// TIFFs without one).
        /// </summary>
        private static void WriteTiff(string path, int width, int height, int xDpi, int yDpi)
        {
            // Offsets in the file: 8 header bytes, 2 for the entry count, 12 bytes per entry and 4
            // for the next-directory offset put the two resolution rationals at 8 + 2 + 144 + 4 =
            // 158. The 16 bytes of those two rationals then put the pixel data at 174.
            const int entries = 12, rationals = 8 + 2 + entries * 12 + 4, pixels = rationals + 16;
            // Tag, type (3 = short, 4 = long, 5 = rational at an offset), value.
            var tags = new[,]
            {
                { 256, 3, width }, { 257, 3, height }, { 258, 3, 8 }, { 259, 3, 1 }, { 262, 3, 1 }, { 273, 4, pixels },
                { 277, 3, 1 }, { 278, 3, height }, { 279, 4, width * height }, { 282, 5, rationals }, { 283, 5, rationals + 8 }, { 296, 3, 2 },
            };
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                // The little-endian byte order mark and the TIFF magic number 42 come first, then
                // offset 8 of the directory, which starts right after this header.
                writer.Write((ushort)0x4949);
                writer.Write((ushort)42);
                writer.Write(8);
                writer.Write((ushort)entries);
                for (int i = 0; i < entries; i++)
                {
                    writer.Write((ushort)tags[i, 0]);
                    writer.Write((ushort)tags[i, 1]);
                    writer.Write(1);
                    // Each entry's value field is four bytes. A short value is cut to 16 bits and
                    // written as a uint, so in little-endian order it fills the first two bytes
                    // and the rest are zero. Rationals carry the offset of their data instead.
                    writer.Write(tags[i, 1] == 3 ? (uint)(ushort)tags[i, 2] : (uint)tags[i, 2]);
                }
                // A next-directory offset of zero ends the directory chain. The two rationals
                // follow at offset 158 as dpi over 1, then one zero byte per pixel, e.g. 200 x 400
                // = 80,000 bytes.
                writer.Write(0);
                writer.Write(xDpi);
                writer.Write(1);
                writer.Write(yDpi);
                writer.Write(1);
                writer.Write(new byte[width * height]);
            }
        }

        private static void AssertSize(IPMPdfLibrary pdf, double width, double height)
        {
            // Sizes are compared in points rounded to one decimal place, so small rounding in the
            // library's measurement does not fail a test.
            var dimensions = pdf.GetDimensions();
            Assert.Equal(width, dimensions.Width, 1);
            Assert.Equal(height, dimensions.Height, 1);
        }

        [Fact]
        public void PasswordProtectedPdfOpensOnlyWithItsPassword()
        {
            var bytes = MakePdf(2, password: "secret");
            // With its password the byte constructor opens the two-page file and counts both
            // pages.
            using (var pdf = new DisposableQPDF(bytes, "secret"))
            {
                Assert.Equal(2, pdf.PageCount);
            }
            // Without a password the byte constructor throws. Assert.Throws<Exception> only passes
            // when the thrown type is exactly Exception, not a subclass.
            Assert.Contains("Password was incorrect", Assert.Throws<Exception>(() => new DisposableQPDF(bytes)).Message);

            // Opened from a path, the same locked file does not throw. The instance reports that a
            // password is needed and checks each password given through SetPassword, so a wrong
            // one can be followed by the right one on the same instance.
            using (var file = new DisposableQPDF(Write("locked.pdf", bytes)))
            {
                Assert.True(file.RequiresPassword);
                file.SetPassword("wrong");
                Assert.False(file.PasswordValid);
                file.SetPassword("secret");
                Assert.True(file.PasswordValid);
            }
        }

        [Fact]
        public void PagesAreCountedAndMeasured()
        {
            // 842 x 595 points is wider than tall, so the reported orientation is Landscape. The
            // same count and size checks are then repeated through the path constructor.
            var bytes = MakePdf(3, 842, 595);
            using (var pdf = new DisposableQPDF(bytes))
            {
                Assert.Equal(3, pdf.PageCount);
                AssertSize(pdf, 842, 595);
                Assert.Equal(Dimensions.PdfOrientation.Landscape, pdf.GetDimensions().Orientation);
            }
            using (var file = new DisposableQPDF(Write("three.pdf", bytes)))
            {
                Assert.Equal(3, file.PageCount);
                AssertSize(file, 842, 595);

                // The instance takes another file in place of the open one.
                file.SetDocument(Write("two.pdf", MakePdf(2)));
                Assert.Equal(2, file.PageCount);
                // The size now follows the new file's default Letter pages, so nothing of the
                // first file's measurements remains.
                AssertSize(file, 612, 792);
            }
        }

        /// <summary>
        /// The printer's stand-in writes the printed pages and the printer's settings into PM_PRINT_FOLDER;
        /// the paper's length and width are in tenths of a millimetre.
        /// </summary>
        [Fact]
        public void PrintSendsTheChosenPagesWithThePaperOfTheDocument()
        {
            // Three landscape pages whose widths differ by one point, so each printed page can be
            // told apart by its width.
            var landscape = new PdfDocument();
            foreach (var width in new[] { 842, 843, 844 })
            {
                var page = landscape.AddPage();
                page.Width = XUnit.FromPoint(width);
                page.Height = XUnit.FromPoint(595);
            }
            landscape.Save(Path.Combine(folder, "landscape.pdf"));
            var printer = Path.Combine(folder, "printer");
            // The environment variable is process-wide. It is reset in finally, even when Print
            // throws, so later code does not print into this folder.
            Environment.SetEnvironmentVariable("PM_PRINT_FOLDER", printer);
            try
            {
                using (var file = new DisposableQPDF(Path.Combine(folder, "landscape.pdf")))
                {
                    // Print returns 1 here, and the files it leaves are read back as print1.pdf
                    // and print1.txt. Only the second and third pages come out, and the settings
                    // list the printer, title, copies, tray and duplex values passed in.
                    Assert.Equal(1, file.Print("Office", 4, true, "Report", PrintJobOptions.DuplexSetting.HorizontalBinding, 2, 2, 3));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PM_PRINT_FOLDER", null);
            }

            var printed = PdfSharp.Pdf.IO.PdfReader.Open(Path.Combine(printer, "print1.pdf"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            Assert.Equal(new[] { 843.0, 844.0 }, new[] { printed.Pages[0].Width.Point, printed.Pages[1].Width.Point });
            // The paper size comes from the page in tenths of a millimetre. 842 points / 72 x 25.4
            // = 297.0 mm gives 2970, and 595 points = 209.9 mm gives 2099. The wide page also
            // gives Orientation=2.
            Assert.Equal(new[] { "Printer=Office", "Title=Report", "PaperLength=2970", "PaperWidth=2099", "Copies=2", "Color=1", "Duplex=3", "DefaultSource=4", "Orientation=2" },
                File.ReadAllLines(Path.Combine(printer, "print1.txt")));
        }

        /// <summary>
        /// Five Letter pages at two per sheet need ceil(5/2) = 3 sheets, each 792 x 612. At four
        /// per sheet they need 2 sheets, which keep the 612 x 792 portrait size.
        /// </summary>
        [Theory]
        [InlineData(PrintJobOptions.NupSettings.TwoPagePerSheet, 3, 792, 612)]
        [InlineData(PrintJobOptions.NupSettings.FourPagePerSheet, 2, 612, 792)]
        public void NUpPutsSeveralPagesOnEachSheet(PrintJobOptions.NupSettings nUp, int sheets, double width, double height)
        {
            using (var pdf = new DisposableQPDF(MakePdf(5)))
            {
                // NUPDocument returns the sheet count and replaces the open document, so PageCount
                // and the size now describe the sheets.
                Assert.Equal(sheets, pdf.NUPDocument(nUp));
                Assert.Equal(sheets, pdf.PageCount);
                AssertSize(pdf, width, height);
            }
        }

        /// <summary>
        /// SetPageRanges returns how many pages remain: 1-2 keeps two of five, and odd keeps pages
        /// 1, 3 and 5.
        /// </summary>
        [Theory]
        [InlineData("1-2", 2)]
        [InlineData("odd", 3)]
        public void PageRangesKeepTheListedPages(string ranges, int pages)
        {
            using (var pdf = new DisposableQPDF(MakePdf(5)))
            {
                Assert.Equal(pages, pdf.SetPageRanges(ranges));
            }
        }

        /// <summary>
        /// Pages 7 to 9 lie beyond the five pages, and the combined odd, even list is refused too.
        /// Only an exception of exactly type Exception passes.
        /// </summary>
        [Theory]
        [InlineData("7-9")]
        [InlineData("odd, even")]
        public void InvalidPageRangesAreRefused(string ranges)
        {
            using (var pdf = new DisposableQPDF(MakePdf(5)))
            {
                Assert.Throws<Exception>(() => pdf.SetPageRanges(ranges));
            }
        }

        /// <summary>
        /// A PNG goes on the default page; a TIFF page takes the image's size from its resolution
        /// across and down (200 x 400 pixels at 100 x 200 dpi: 2 x 2 inches).
        /// </summary>
        [Theory]
        [InlineData("image.png", 612, 792)]
        [InlineData("image.tif", 144, 144)]
        public void AnImageBecomesAOnePagePdf(string name, double width, double height)
        {
            var path = Path.Combine(folder, name);
            // The file name picks the format. .tif files come from WriteTiff, which records the
            // resolution; anything else is saved as a blank 200 x 400 PNG.
            if (name.EndsWith(".tif"))
            {
                WriteTiff(path, 200, 400, 100, 200);
            }
            else
            {
                using (var bitmap = new Bitmap(200, 400))
                {
                    bitmap.Save(path, ImageFormat.Png);
                }
            }
            // The parameterless constructor starts with no document; CreateFromImage then makes
            // the one-page PDF.
            using (var pdf = new DisposableQPDF())
            {
                pdf.CreateFromImage(path);
                Assert.Equal(1, pdf.PageCount);
                AssertSize(pdf, width, height);
            }
            // The image replaces the document the instance was made from.
            using (var file = new DisposableQPDF(Write("three.pdf", MakePdf(3, 842, 595))))
            {
                file.CreateFromImage(path);
                Assert.Equal(1, file.PageCount);
                AssertSize(file, width, height);
            }
        }

        [Fact]
        public void TheCoverSheetIsOnePageTheSizeOfTheDocument()
        {
            // The cover sheet is a separate disposable instance. It takes the 842 x 595 size of
            // the document it is made from, not the default Letter size.
            using (var pdf = new DisposableQPDF(MakePdf(3, 842, 595)))
            using (var cover = pdf.GetCoversheet(CoverSheetFlags.CoverSheet, "Ann", "Report", new DateTime(2024, 5, 1), 2))
            {
                Assert.Equal(1, cover.PageCount);
                AssertSize(cover, 842, 595);
            }
        }

        /// <summary>
        /// A page that failed to render has no thumbnail (null) in the collection.
        /// </summary>
        [Fact]
        public void ThumbnailsWithAFailedPageAreDisposed()
        {
            // Dispose must step over the null entry and still release the real bitmap, leaving
            // Images null.
            var thumbs = new DisposableBitmapCollection(new[] { new Bitmap(2, 2), null });
            thumbs.Dispose();
            Assert.Null(thumbs.Images);
        }

        [Fact]
        public void DocumentAsVariantReopensWithTheSamePages()
        {
            byte[] bytes;
            using (var pdf = new DisposableQPDF(MakePdf(3, 842, 595)))
            {
                // After pages 2 and 3 are kept, DocumentAsVariant returns the current document as
                // bytes, so the range is in the output. Reopening gives two pages of the original
                // landscape size.
                pdf.SetPageRanges("2-3");
                bytes = pdf.DocumentAsVariant;
            }
            using (var reopened = new DisposableQPDF(bytes))
            {
                Assert.Equal(2, reopened.PageCount);
                AssertSize(reopened, 842, 595);
            }
        }
    }
}
