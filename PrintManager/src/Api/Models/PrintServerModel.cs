/*
 * Describes a print server: its ID, name, last use if known, printer count and active flag.
 */
namespace PrintManager.Api.Models
{
    using System;


    public class PrintServerModel
    {
        public int ServiceID { get; set; }
        public string ServerName { get; set; }
        public DateTime? LastUse { get; set; }
        public int NumPrinters { get; set; }
        public bool Active { get; set; }
    }
}
