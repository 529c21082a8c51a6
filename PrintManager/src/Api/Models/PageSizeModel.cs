/*
 * Describes a named page size with its width, height and active flag.
 */
namespace PrintManager.Api.Models
{
    public class PageSizeModel
    {
        public int PageSizeID { get; set; }
        public string PageSizeName { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public bool Active { get; set; }
    }
}
