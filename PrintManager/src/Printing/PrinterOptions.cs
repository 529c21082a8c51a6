using System.Runtime.Serialization;

namespace PrintManager.Printing
{
    /// <summary>
    /// What a printer can do, as the print service reports it.
    /// </summary>
    [DataContract]
    public class PrinterOptions
    {
        [DataMember]
        public PaperTray[] PaperTrays { get; set; }
        [DataMember]
        public bool CanPrintColor { get; set; }
        [DataMember]
        public bool CanPrintDuplex { get; set; }
        [DataMember]
        public bool DefaultColor { get; set; }
        [DataMember]
        public PrintJobOptions.DuplexSetting DefaultDuplex { get; set; }
    }
}
