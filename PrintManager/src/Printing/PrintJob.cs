using System.Runtime.Serialization;

namespace PrintManager.Printing
{
    /// <summary>
    /// A web print as it is handed to the print service.
    /// </summary>
    [DataContract]
    public class PrintJob
    {
        [DataMember]
        public int UserID { get; set; }
        [DataMember]
        public string DisplayUserName { get; set; }
        [DataMember]
        public string PrinterName { get; set; }
        [DataMember]
        public CoverSheetFlags CoverSheet { get; set; }
        [DataMember]
        public PrintDocument Document { get; set; }
        [DataMember]
        public PrintJobOptions Options { get; set; }
    }
}
