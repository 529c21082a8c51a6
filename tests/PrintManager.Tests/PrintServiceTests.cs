/*
 * Drives the print-service client code against a print service that each test instance starts in
 * this process and stops in Dispose. Tests submit jobs either through PMPPrintServicesClient
 * directly or through JobPrinting's web-print calls. They then inspect what the service recorded:
 * Jobs holds the submitted jobs and Received the calls in arrival order. The collection attribute
 * puts these tests in one xUnit collection, which runs them one after another, so only one service
 * holds the port at a time.
 */
using System;
using System.Linq;
using PrintManager.Api.Models;
using PrintManager.Net35.Services;
using PrintManager.Printing;
using PrintManagerPrintingService;
using PrintServiceStandIn;
using Xunit;

namespace PrintManager.Tests
{
    /// <summary>
    /// The print-service client against the stand-in print service (stubs/PrintService), run in this
    /// process on this machine's print-service port.
    /// </summary>
    [Collection("PrintServicePort")]
    public class PrintServiceTests : IDisposable
    {
        /// <summary>
        /// Started as a field initializer, so each test gets its own running service, which Dispose
        /// stops.
        /// </summary>
        private readonly StandInPrintService service = StandInPrintService.Start();
        private readonly PrinterModel printer = new PrinterModel { PrinterName = "Office", ServerName = "localhost" };

        public void Dispose()
        {
            service.Dispose();
        }

        private WebPrintResult Submit(byte[] pdf)
        {
            // Submits one PDF with fixed settings: no cover sheet, one copy, colour, simplex, -1
            // for the tray, no range and no N-up.
            return JobPrinting.SubmitWebPrint(12, "Ann Smith", printer, CoverSheetFlags.None, 1, PrintJobOptions.ColorSetting.Color,
                PrintJobOptions.DuplexSetting.Simplex, -1, null, PrintJobOptions.NupSettings.None, new PrintDocument { PDFDocumentBytes = pdf });
        }

        [Fact]
        public void ClientSaysHelloAndSubmitsAJob()
        {
            // Hello reports Running while the service is up. The three bytes are not a PDF, and
            // the submission still returns Success.
            var client = new PMPPrintServicesClient("localhost");
            Assert.Equal(PMPPrintService.ServiceAvailibity.Running, client.Hello());
            var result = client.SubmitPrintJob(new PrintJob { UserID = 12, PrinterName = "Office", Document = new PrintDocument { PDFDocumentBytes = new byte[] { 1, 2, 3 } } });
            Assert.Equal(PrintError.Success, result.Error);
            client.Close();
        }

        [Fact]
        public void ReleaseHoldAndCancelCommitTheHeldJobs()
        {
            // The two submissions are recorded first in Received, which is why the check skips two
            // entries. The test relies on them becoming jobs 1 and 2.
            Submit(new byte[] { 1 });
            Submit(new byte[] { 2 });

            // Hold, release and cancel all reach the service as CommitWebPrint with job id, new
            // state, project, billing flag and quoted note. The release passes 3, recorded as the
            // project, and false, recorded as NonBillable.
            Assert.Equal(WebCommitResult.Success, JobPrinting.HoldWebPrint(printer, 1));
            Assert.Equal(WebCommitResult.Success, JobPrinting.ReleaseWebPrint(printer, 1, 3, false, "for the board"));
            Assert.Equal(WebCommitResult.Success, JobPrinting.CancelWebPrint(printer, 2));

            Assert.Equal(new[] { "CommitWebPrint 1 HoldForWebRelease project 0 Billable \"\"",
                "CommitWebPrint 1 Printed project 3 NonBillable \"for the board\"",
                "CommitWebPrint 2 Deleted project 0 Billable \"\"" }, service.Received.Skip(2));
        }

        [Fact]
        public void SubmitWebPrintSendsEveryOptionToThePrintersServer()
        {
            var document = new PrintDocument { PDFDocumentBytes = new byte[] { 37, 80, 68, 70 } };
            var result = JobPrinting.SubmitWebPrint(12, "Ann Smith", printer, CoverSheetFlags.CoverSheet, 2,
                PrintJobOptions.ColorSetting.Grayscale, PrintJobOptions.DuplexSetting.HorizontalBinding, 4, null, PrintJobOptions.NupSettings.None, document);

            Assert.Equal(PrintError.Success, result.Error);
            // Jobs[0] is the only job in this test. Every value passed to SubmitWebPrint must
            // arrive unchanged, down to the document bytes.
            var job = service.Jobs[0];
            Assert.Equal(new object[] { 12, "Ann Smith", "Office", CoverSheetFlags.CoverSheet },
                new object[] { job.UserID, job.DisplayUserName, job.PrinterName, job.CoverSheet });
            Assert.Equal(new object[] { 2, PrintJobOptions.ColorSetting.Grayscale, PrintJobOptions.DuplexSetting.HorizontalBinding, 4 },
                new object[] { job.Options.Copies, job.Options.Color, job.Options.Duplex, job.Options.PaperTray });
            Assert.Equal(document.PDFDocumentBytes, job.Document.PDFDocumentBytes);
        }

        /// <summary>
        /// The range names pages of the document as sent; N-up then puts them on sheets.
        /// </summary>
        [Theory]
        [InlineData(2, "2", PrintJobOptions.NupSettings.None, 1)]
        [InlineData(4, "1-2", PrintJobOptions.NupSettings.TwoPagePerSheet, 1)]
        [InlineData(4, "", PrintJobOptions.NupSettings.TwoPagePerSheet, 2)]
        public void SubmitWebPrintRewritesAProtectedPdfToItsPagesAndSheets(int pages, string range, PrintJobOptions.NupSettings nup, int sheets)
        {
            // Builds a PDF of blank pages that opens only with the user password "open".
            var pdf = new PdfSharp.Pdf.PdfDocument();
            for (var page = 0; page < pages; page++)
                pdf.AddPage();
            pdf.SecuritySettings.UserPassword = "open";
            var stream = new System.IO.MemoryStream();
            pdf.Save(stream);

            // SubmitWebPrint rewrites the PDF through the PDF component, so the component is
            // unlocked for the call and locked again in finally.
            DebenuPDFLibraryDLL1016.PDFLibrary.SetUnlockedForTests(true);
            try
            {
                // With the password attached, the document can be opened and cut to the range. The
                // cases are: range 2 of two pages gives one sheet; 1-2 of four at two per sheet
                // gives one; an empty range keeps all four, giving two sheets.
                var document = new PrintDocument { PDFDocumentBytes = stream.ToArray(), PDFPassword = "open" };
                JobPrinting.SubmitWebPrint(12, "Ann Smith", printer, CoverSheetFlags.None, 1,
                    PrintJobOptions.ColorSetting.Color, PrintJobOptions.DuplexSetting.Simplex, -1, range, nup, document);
            }
            finally
            {
                DebenuPDFLibraryDLL1016.PDFLibrary.SetUnlockedForTests(false);
            }

            // The service gets the rewritten document, which opens without its password.
            var sent = PdfSharp.Pdf.IO.PdfReader.Open(new System.IO.MemoryStream(service.Jobs[0].Document.PDFDocumentBytes), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            // The count of the sent document equals the expected sheets, not the original page
            // count.
            Assert.Equal(sheets, sent.PageCount);
            Assert.Null(service.Jobs[0].Document.PDFPassword);
        }
    }
}
