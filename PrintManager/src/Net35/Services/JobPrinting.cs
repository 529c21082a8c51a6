/*
 * Client for the print service over WCF net.tcp. Each static method builds a JobPrinting instance,
 * which resolves the host and creates a channel factory and proxy, makes one service call through
 * Proxy, and disposes the instance in a using block. SubmitWebPrint first rewrites the PDF through
 * DisposableQPDF when a password, page ranges or N-up are requested, then submits the job;
 * releasing, holding and cancelling all go through CommitWebPrint with a different job state.
 */
using System;
using System.ServiceModel;
using System.Linq;
using PrintManager.Api.Models;
using PrintManager.Printing;
using PrintManager.PDF;

namespace PrintManager.Net35.Services
{
	/// <summary>
	/// Provides accessibility to the Printing Service
	/// </summary>
	public class JobPrinting : IDisposable
	{

		/// <summary>
		/// Get the printer information
		/// </summary>
		/// <param name="server"></param>
		/// <param name="printer"></param>
		/// <returns></returns>
		public static PrinterDetailsModel GetPrinterDetails(IDynamicServerNames server, string printer)
		{
			// Any failure here, including the null-result exception raised below, is caught and
			// rethrown as a PMException carrying the original as inner exception.
			try
			{
				PrintManagerPrintingService.PrinterInformation result;
				// The proxy is disposed before mapping, so the factory is closed as soon as the
				// one call returns.
				using (var proxy = new JobPrinting(server))
				{
					result = proxy.Proxy.GetPrinterInformation(printer);
				}

				if (result != null)
				{
					string status;

					// GetPrinterStatusDescription returns the description and sets status through
					// its out parameter.
					var details = new PrinterDetailsModel
					{
						Description = PrinterDetailsModel.GetPrinterStatusDescription(result.QueueStatus, out status),
						Status = status,
						NumberOfJobs = result.PendingJobs

					};

					// With no capabilities, trays, color and duplex keep the model's default
					// values.
					if (result.Capabilities != null)
					{
						details.PaperTrays = result.Capabilities.PaperTrays;
						details.Color = result.Capabilities.CanPrintColor;
						details.Duplex = result.Capabilities.CanPrintDuplex;

						details.DefaultColor = result.Capabilities.DefaultColor;
						details.DefaultDuplex = result.Capabilities.DefaultDuplex;
						details.Color = result.Capabilities.CanPrintColor;
					}


					return details;
				}

				throw new PMException(null, $"The printing service returned a null result for printing information for {server}\\{printer}.");
			}
			catch (Exception e)
			{
				throw new PMException(null, $"The printing service failed to retieve information from {server}\\{printer}", "The printing service failed to retrieve printer information.", e);
			}

		}

		/// <summary>
		/// Submit a print job to the printing service
		/// </summary>
		/// <param name="UserID"></param>
		/// <param name="DisplayUserName"></param>
		/// <param name="Printer"></param>
		/// <param name="CoverSheet"></param>
		/// <param name="CopiesRequested"></param>
		/// <param name="ColorRequested"></param>
		/// <param name="DuplexRequested"></param>
		/// <param name="TrayRequested"></param>
		/// <param name="PageSets"></param>
		/// <param name="Nup"></param>
		/// <param name="Document"></param>
		/// <returns></returns>
		public static WebPrintResult SubmitWebPrint(
			int UserID,
			string DisplayUserName,
			PrinterModel Printer,
			CoverSheetFlags CoverSheet,
			int CopiesRequested,
			PrintJobOptions.ColorSetting ColorRequested,
			PrintJobOptions.DuplexSetting DuplexRequested,
			int TrayRequested,
			string PageSets,
			PrintJobOptions.NupSettings Nup,
			PrintDocument Document)
		{
			var job = new PrintJob()
			{
				UserID = UserID,
				DisplayUserName = DisplayUserName,
				PrinterName = Printer.PrinterName,
				CoverSheet = CoverSheet,
				Document = Document
			};
			job.Options = new PrintJobOptions()
			{
				Copies = CopiesRequested,
				Color = ColorRequested,
				Duplex = DuplexRequested,
				PaperTray = TrayRequested
			};




			// Manipulate the document
			if (!string.IsNullOrEmpty(Document.PDFPassword) || !string.IsNullOrEmpty(PageSets) || Nup != PrintJobOptions.NupSettings.None)
			{
				// The password lets qpdf open an encrypted PDF; the rewritten bytes replace the
				// originals and the password is cleared afterwards.
				using (var qpdf = new DisposableQPDF(Document.PDFDocumentBytes, Document.PDFPassword))
				{
					// The ranges name pages of the document as sent, so they are kept before N-up.
					qpdf.SetPageRanges(PageSets);
					// This step is also reached when only a password or ranges are given, so Nup
					// may still be None here.
					qpdf.NUPDocument(Nup);

					Document.PDFDocumentBytes = qpdf.DocumentAsVariant;
					Document.PDFPassword = null;
				}
			}


			PrintManager.Printing.WebPrintResult result;

			// Printer serves as the server-name source, so the job goes to the service on the
			// printer's host.
			using (var printService = new JobPrinting(Printer))
			{
				result = printService.Proxy.SubmitPrintJob(job);
			}

			return result;
		}

		public static WebCommitResult ReleaseWebPrint(
			IDynamicServerNames Server,
			int JobId,
			int ProjectId = 0,
			bool Billable = false,
			string Comments = "")
		{
			using (var proxy = new JobPrinting(Server))
			{
				// Release marks the job Printed, maps the bool to Billable or NonBillable, and
				// sends ProjectId 0 and empty comments unless given.
				return proxy.Proxy.CommitWebPrint(JobId, Common.JobState.Printed, ProjectId, Comments,
					Billable ? Common.BillableOption.Billable : Common.BillableOption.NonBillable);

			}

		}

		public static WebCommitResult HoldWebPrint(IDynamicServerNames Server, int JobId)
		{
			using (var proxy = new JobPrinting(Server))
			{
				// Hold and cancel send a fixed project 0, empty comment and Billable option; only
				// the job state differs.
				return proxy.Proxy.CommitWebPrint(JobId, Common.JobState.HoldForWebRelease,
					0, string.Empty, Common.BillableOption.Billable);
			}
		}

		public static WebCommitResult CancelWebPrint(IDynamicServerNames Server, int JobId)
		{
			using (var proxy = new JobPrinting(Server))
			{
				return proxy.Proxy.CommitWebPrint(JobId, Common.JobState.Deleted,
					0, string.Empty, Common.BillableOption.Billable);
			}
		}


	    /// <summary>
	    /// Client is the factory that Dispose closes; Proxy is the channel created from it.
	    /// </summary>
	    protected System.ServiceModel.ChannelFactory<PrintManagerPrintingService.IPMPPrintServices> Client { get; private set; }
	    protected PrintManagerPrintingService.IPMPPrintServices Proxy { get; private set; }


		public JobPrinting(IDynamicServerNames serverNames)
		{
			// A null or empty FQDN falls back to ServerName; with neither, this machine's name is used.
			var server = string.IsNullOrEmpty(serverNames.FullyQualifiedDomainServerName) ? serverNames.ServerName : serverNames.FullyQualifiedDomainServerName;
			if(string.IsNullOrEmpty(server))
			{
				server = Environment.MachineName;
			}

			Client = GenerateNewClient(server);
			Proxy = Client.CreateChannel();
		}

		public void Dispose()
		{
			try
			{
				// Close is tried only when the factory is not faulted; a faulted factory, or one
				// whose Close throws, is torn down by Abort instead.
				if (Client != null && Client.State != CommunicationState.Faulted)
				{
					Client.Close();
				}
				else if (Client != null)
				{
					Client.Abort();
				}
			}
			catch (Exception)
			{
				if (Client != null)
				{
					Client.Abort();
				}
			}

			// Clearing Client makes a second Dispose do nothing.
			Client = null;
		}

		private static System.ServiceModel.ChannelFactory<PrintManagerPrintingService.IPMPPrintServices> GenerateNewClient(string server)
		{
			// Send timeout is 30 minutes; the endpoint is net.tcp on PRINTING_PORT at path
			// PMPPrint.
			return new ChannelFactory<
					PrintManagerPrintingService.IPMPPrintServices>(new NetTcpBinding() {
						SendTimeout = new TimeSpan(0, 30, 0),    // 30 minutes
					},
					new EndpointAddress(new Uri($"net.tcp://{server}:{PrintManagerPrintingService.PMPPrintService.PRINTING_PORT}/PMPPrint")));

		}


	}
}
