using System.Runtime.Serialization;

namespace PrintManager.Printing
{
    /// <summary>
    /// The PDF of a web print and the password that opens it.
    /// </summary>
    [DataContract]
    public class PrintDocument
    {
        [DataMember]
        public string PDFPassword { get; set; }
        [DataMember]
        public byte[] PDFDocumentBytes { get; set; }
    }
}
