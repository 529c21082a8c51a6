/*
 * Names a printer group and the number of printers in it.
 */
namespace PrintManager.Api.Models
{
    public class PrinterGroupModel
    {
        public int PrinterGroupID { get; set; }
        public string GroupName { get; set; }
        public int NumPrinters { get; set; }
    }
}
