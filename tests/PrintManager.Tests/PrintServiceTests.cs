using System;
using System.Collections.Generic;
using System.ServiceModel;
using PrintManager.Api.Models;
using PrintManager.Common;
using PrintManager.Net35.Services;
using PrintManager.Printing;
using PrintManagerPrintingService;
using Xunit;

namespace PrintManager.Tests
{
    /// <summary>
    /// The print-service client against a WCF service hosted by the test on this machine's
    /// print-service port.
    /// </summary>
    [Collection("PrintServicePort")]
    public class PrintServiceTests : IDisposable
    {
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        private class RecordingService : IPMPPrintServices
        {
            public readonly List<object[]> Commits = new List<object[]>();
            public PrintJob Submitted;

            public PMPPrintService.ServiceAvailibity Hello() => PMPPrintService.ServiceAvailibity.Running;
            public PrinterInformation GetPrinterInformation(string queueName) => throw new NotSupportedException();

            public WebPrintResult SubmitPrintJob(PrintJob job)
            {
                Submitted = job;
                return new WebPrintResult { Error = PrintError.SuccessWithWarnings };
            }

            public WebCommitResult CommitWebPrint(int JobLogID, JobState State, int ProjectID, string Comments, BillableOption option)
            {
                Commits.Add(new object[] { JobLogID, State, ProjectID, Comments, option });
                return WebCommitResult.Success;
            }
        }

        private readonly RecordingService service = new RecordingService();
        private readonly ServiceHost host;
        private readonly PrinterModel printer = new PrinterModel { PrinterName = "Office", ServerName = "localhost" };

        public PrintServiceTests()
        {
            host = new ServiceHost(service);
            host.AddServiceEndpoint(typeof(IPMPPrintServices), new NetTcpBinding(), $"net.tcp://localhost:{PMPPrintService.PRINTING_PORT}/PMPPrint");
            host.Open();
        }

        public void Dispose()
        {
            host.Close();
        }

        [Fact]
        public void ClientSaysHelloAndSubmitsAJob()
        {
            var client = new PMPPrintServicesClient("localhost");
            Assert.Equal(PMPPrintService.ServiceAvailibity.Running, client.Hello());
            var result = client.SubmitPrintJob(new PrintJob { PrinterName = "Office", Document = new PrintDocument { PDFDocumentBytes = new byte[] { 1, 2, 3 } } });
            Assert.Equal(PrintError.SuccessWithWarnings, result.Error);
            client.Close();
        }

        [Fact]
        public void ReleaseHoldAndCancelCommitTheHeldJob()
        {
            Assert.Equal(WebCommitResult.Success, JobPrinting.ReleaseWebPrint(printer, 7, 3, true, "for the board"));
            JobPrinting.HoldWebPrint(printer, 8);
            JobPrinting.CancelWebPrint(printer, 9);

            Assert.Equal(new object[] { 7, JobState.Printed, 3, "for the board", BillableOption.Billable }, service.Commits[0]);
            Assert.Equal(new object[] { 8, JobState.HoldForWebRelease, 0, "", BillableOption.Billable }, service.Commits[1]);
            Assert.Equal(new object[] { 9, JobState.Deleted, 0, "", BillableOption.Billable }, service.Commits[2]);
        }

        [Fact]
        public void SubmitWebPrintSendsEveryOptionToThePrintersServer()
        {
            var document = new PrintDocument { PDFDocumentBytes = new byte[] { 37, 80, 68, 70 } };
            var result = JobPrinting.SubmitWebPrint(12, "Ann Smith", printer, CoverSheetFlags.CoverSheet, 2,
                PrintJobOptions.ColorSetting.Grayscale, PrintJobOptions.DuplexSetting.HorizontalBinding, 4, null, PrintJobOptions.NupSettings.None, document);

            Assert.Equal(PrintError.SuccessWithWarnings, result.Error);
            var job = service.Submitted;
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
            var pdf = new PdfSharp.Pdf.PdfDocument();
            for (var page = 0; page < pages; page++)
                pdf.AddPage();
            pdf.SecuritySettings.UserPassword = "open";
            var stream = new System.IO.MemoryStream();
            pdf.Save(stream);

            DebenuPDFLibraryDLL1016.PDFLibrary.SetUnlockedForTests(true);
            try
            {
                var document = new PrintDocument { PDFDocumentBytes = stream.ToArray(), PDFPassword = "open" };
                JobPrinting.SubmitWebPrint(12, "Ann Smith", printer, CoverSheetFlags.None, 1,
                    PrintJobOptions.ColorSetting.Color, PrintJobOptions.DuplexSetting.Simplex, -1, range, nup, document);
            }
            finally
            {
                DebenuPDFLibraryDLL1016.PDFLibrary.SetUnlockedForTests(false);
            }

            // The service gets the rewritten document, which opens without its password.
            var sent = PdfSharp.Pdf.IO.PdfReader.Open(new System.IO.MemoryStream(service.Submitted.Document.PDFDocumentBytes), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            Assert.Equal(sheets, sent.PageCount);
            Assert.Null(service.Submitted.Document.PDFPassword);
        }
    }
}
