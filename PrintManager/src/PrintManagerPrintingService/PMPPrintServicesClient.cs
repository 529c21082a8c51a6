/*
 * Calls the remote printing service over net.tcp through one WCF channel that is created in the
 * constructor and reused by every call. Each method forwards to the channel and turns WCF timeout
 * and communication failures into either plain exceptions or error results. Only Hello replaces
 * the channel after a failure, and Close shuts the factory, after which no further calls can be
 * made.
 */
using System;
using System.ServiceModel;
using PrintManager.Printing;
using PrintManager.Common;

namespace PrintManagerPrintingService
{
    public class PMPPrintServicesClient:IPMPPrintServices
    {
        IPMPPrintServices _proxy;
        ChannelFactory<IPMPPrintServices> _tcpFactory = null;
        string _host;

        public PMPPrintServicesClient(string host = "LocalHost")
        {
            _host = host;
            _tcpFactory = new ChannelFactory<IPMPPrintServices>(
                new NetTcpBinding()
                {
                    SendTimeout = new TimeSpan(0, 0, PMPPrintService.PRINTING_CLIENT_TIMEOUT)
                   
                },
                    new EndpointAddress(new Uri(string.Format("net.tcp://{0}:{1}/PMPPrint",host, PMPPrintService.PRINTING_PORT))));
            _proxy = _tcpFactory.CreateChannel();           
        }

        /// <summary>
        /// A second call does nothing; after the first call _proxy is null, so every service method
        /// throws NullReferenceException.
        /// </summary>
        public void Close()
        {
            if (_tcpFactory != null)
            {
                _tcpFactory.Close();
                _proxy = null;
                _tcpFactory = null;
            }
        }

        public string Host
        {
            get { return _host; }
        }
        /// <summary>
        /// Only EndpointNotFoundException maps to Unreachable; timeouts and other communication
        /// errors propagate to the caller.
        /// </summary>
        public PMPPrintService.ServiceAvailibity Hello()
        {
            try
            {
                return _proxy.Hello();
            }
            catch (EndpointNotFoundException)
            {
                // The failed call leaves the channel faulted; a new one lets the next call reach the service.
                ((ICommunicationObject)_proxy).Abort();
                _proxy = _tcpFactory.CreateChannel();
                return PMPPrintService.ServiceAvailibity.Unreachable;
            }
        }

        public PrinterInformation GetPrinterInformation(string queueName)
        {
            if (String.IsNullOrEmpty(queueName))
                throw new Exception("Cannot obtain printer information, no queue name specified");

            PrinterInformation info = null;
          

            // EndpointNotFoundException derives from CommunicationException, so an absent service
            // ends in the "unavailable" message; the WCF exception is not attached as an inner
            // exception.
            try
            {
                
                info = _proxy.GetPrinterInformation(queueName);
            }
            catch (TimeoutException)
            {
                throw new Exception("Printing Service Timed out getting Printer Information");
            }
            catch (CommunicationException)
            {
                throw new Exception("Printing service unavailable");
            }

            return info;
        }

        /// <summary>
        /// Unlike the other calls, failures come back as a WebPrintResult with Error set rather
        /// than as exceptions; job and job.Document must not be null.
        /// </summary>
        public WebPrintResult SubmitPrintJob(PrintJob job)
        {
            if (String.IsNullOrEmpty(job.PrinterName))
                throw new Exception("Cannot submit print job, no queue name specified");

            if (job.Document.PDFDocumentBytes == null || job.Document.PDFDocumentBytes.Length == 0)
                throw new Exception("Cannot submit print job, no document included");

            WebPrintResult result = null;
         
            try
            {
             
                result = _proxy.SubmitPrintJob(job);
            }
            catch (TimeoutException)
            {
                result = new WebPrintResult() { Error = PrintError.ServiceTimeout };
            }
            catch (CommunicationException)
            {
                result = new WebPrintResult() { Error = PrintError.PrintServiceUnreachable };
            }

            return result;
        }

        /// <summary>
        /// Maps failures to the same exceptions and messages as GetPrinterInformation.
        /// </summary>
        public WebCommitResult CommitWebPrint(Int32 JobLogID, JobState State, int ProjectID, string Comments, BillableOption option)
        {
       

            try
            {
                return _proxy.CommitWebPrint(JobLogID, State, ProjectID, Comments, option);
            }
            catch (TimeoutException)
            {
                throw new Exception("Printing Service Timed out getting Printer Information");
            }
            catch (CommunicationException)
            {
                throw new Exception("Printing service unavailable");
            }
        
        }
    }
}
