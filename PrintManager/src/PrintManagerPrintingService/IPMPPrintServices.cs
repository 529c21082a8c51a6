using System.ServiceModel;
using PrintManager.Common;
using PrintManager.Printing;

namespace PrintManagerPrintingService
{
    /// <summary>
    /// The print service's WCF contract (net.tcp, port PMPPrintService.PRINTING_PORT, /PMPPrint):
    /// its availability, a printer's status and capabilities, submitting a web print and
    /// committing a held one.
    /// </summary>
    [ServiceContract]
    public interface IPMPPrintServices
    {
        [OperationContract]
        PMPPrintService.ServiceAvailibity Hello();

        [OperationContract]
        PrinterInformation GetPrinterInformation(string queueName);

        [OperationContract]
        WebPrintResult SubmitPrintJob(PrintJob job);

        [OperationContract]
        WebCommitResult CommitWebPrint(int JobLogID, JobState State, int ProjectID, string Comments, BillableOption option);
    }
}
