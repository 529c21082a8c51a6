// STAND-IN for the product's print service, NOT the real thing.
// Hosts IPMPPrintServices on net.tcp://localhost:<PRINTING_PORT>/PMPPrint, where JobPrinting and
// PMPPrintServicesClient call it, keeps each request it gets and answers from the request. No printer is
// used: a job it takes is held under a job log id it issues (1, 2, ... in the order taken) until a
// commit releases (Printed) or deletes it.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using PrintManager.Common;
using PrintManager.Printing;
using PrintManagerPrintingService;

namespace PrintServiceStandIn
{
    // Mono's WCF hands a FaultException's message to the caller only with exception details included.
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
    public class StandInPrintService : IPMPPrintServices, IDisposable
    {
        public static readonly string Address = $"net.tcp://localhost:{PMPPrintService.PRINTING_PORT}/PMPPrint";

        private readonly Action<string> log;
        private readonly HashSet<int> held = new HashSet<int>();
        private int lastJobLogId;
        private ServiceHost host;

        /// <summary>
        /// The requests got so far, in order, as printed.
        /// </summary>
        public List<string> Received { get; } = new List<string>();

        /// <summary>
        /// The jobs submitted so far, in order, taken or refused.
        /// </summary>
        public List<PrintJob> Jobs { get; } = new List<PrintJob>();

        private StandInPrintService(Action<string> log)
        {
            this.log = log ?? (s => { });
        }

        /// <summary>
        /// Starts hosting; the port listens when this returns.
        /// </summary>
        public static StandInPrintService Start(Action<string> log = null)
        {
            var service = new StandInPrintService(log);
            service.host = new ServiceHost(service);
            // A job carries its whole PDF, so messages and arrays up to the print service's size are taken.
            var binding = new NetTcpBinding { MaxReceivedMessageSize = PMPPrintService.PRINTING_MAX_SIZE };
            binding.ReaderQuotas.MaxArrayLength = PMPPrintService.PRINTING_MAX_SIZE;
            service.host.AddServiceEndpoint(typeof(IPMPPrintServices), binding, Address);
            service.host.Open();
            return service;
        }

        private void Request(string request)
        {
            lock (Received)
            {
                Received.Add(request);
            }
            log("<- " + request);
        }

        private T Reply<T>(T reply, string note = "")
        {
            log("-> " + reply + note);
            return reply;
        }

        public PMPPrintService.ServiceAvailibity Hello()
        {
            Request("Hello");
            return Reply(PMPPrintService.ServiceAvailibity.Running);
        }

        public PrinterInformation GetPrinterInformation(string queueName)
        {
            Request("GetPrinterInformation " + queueName);
            const string message = "The stand-in print service cannot answer GetPrinterInformation: its result carries a print queue status of WPF's System.Printing, which mono does not have.";
            log("-> fault: " + message);
            throw new FaultException(message);
        }

        public WebPrintResult SubmitPrintJob(PrintJob job)
        {
            var options = job.Options;
            var bytes = job.Document?.PDFDocumentBytes;
            Request($"SubmitPrintJob user {job.UserID} ({job.DisplayUserName}) on {job.PrinterName}: " +
                (options == null ? "no options" : $"{options.Copies} copies, {options.Color}, {options.Duplex}, tray {options.PaperTray}") +
                $", cover sheet {job.CoverSheet}, {bytes?.Length ?? 0} bytes of PDF");
            lock (held)
            {
                Jobs.Add(job);
                if (job.UserID <= 0)
                {
                    return new WebPrintResult { Error = Reply(PrintError.MissingOrUnknownUserID) };
                }
                if (bytes == null || bytes.Length == 0)
                {
                    return new WebPrintResult { Error = Reply(PrintError.PrintingEngineError, ": no document") };
                }
                held.Add(++lastJobLogId);
                return new WebPrintResult { Error = Reply(PrintError.Success, ", held as job " + lastJobLogId) };
            }
        }

        /// <summary>
        /// Printed and Deleted end a held job, HoldForWebRelease keeps it; an id not held is not found.
        /// </summary>
        public WebCommitResult CommitWebPrint(int JobLogID, JobState State, int ProjectID, string Comments, BillableOption option)
        {
            Request($"CommitWebPrint {JobLogID} {State} project {ProjectID} {option} \"{Comments}\"");
            lock (held)
            {
                if (!held.Contains(JobLogID))
                {
                    return Reply(WebCommitResult.JobNotFound);
                }
                switch (State)
                {
                    case JobState.HoldForWebRelease:
                        return Reply(WebCommitResult.Success, ", still held");
                    case JobState.Printed:
                    case JobState.Deleted:
                        held.Remove(JobLogID);
                        return Reply(WebCommitResult.Success);
                    default:
                        return Reply(WebCommitResult.UnknownError, ": not a state a held job is committed to");
                }
            }
        }

        public void Dispose()
        {
            host.Close();
        }
    }
}
