using System.Runtime.Serialization;

namespace PrintManager.Printing
{
    /// <summary>
    /// The outcome of submitting or processing a web print.
    /// </summary>
    [DataContract]
    public class WebPrintResult
    {
        [DataMember]
        public PrintError Error { get; set; }
    }
}
