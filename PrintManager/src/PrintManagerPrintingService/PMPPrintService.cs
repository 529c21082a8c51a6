/*
 * Defines the printer data returned by the printing service, plus the connection constants and
 * availability states that the client uses.
 */
using System.Runtime.Serialization;
using PrintManager.Printing;
using System.Printing;

namespace PrintManagerPrintingService
{
    [DataContract]
    public class PrinterInformation
    {
        [DataMember]
        public string Name;

        [DataMember]
        public int PendingJobs;

        [DataMember]
        public bool Exists;

        [DataMember]
        public PrinterOptions Capabilities;

        [DataMember]
        public PrintQueueStatus QueueStatus;

        /// <summary>
        /// DataContractSerializer does not run constructors, so on the receiving side Capabilities
        /// holds whatever was sent rather than this default.
        /// </summary>
        public PrinterInformation()
        {
            Capabilities = new PrinterOptions();
        }
    }


    public class PMPPrintService
    {
        public const int PRINTING_PORT = 48115;
        public const int PRINTING_MAX_SIZE = 105906176;
        public const int PRINTING_MAX_CONNECTIONS = 100;
        /// <summary>
        /// The client passes this as seconds to its send timeout, so sends can wait 30 minutes.
        /// </summary>
        public const int PRINTING_CLIENT_TIMEOUT = 1800;

        public enum ServiceAvailibity
        {
            Running,
            Unreachable,
            NoPermission
        }
    }
}
