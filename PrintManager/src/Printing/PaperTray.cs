using System.Runtime.Serialization;

namespace PrintManager.Printing
{
    /// <summary>
    /// A paper source of a printer: the id the printer knows it by and its name.
    /// </summary>
    [DataContract]
    public class PaperTray
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
