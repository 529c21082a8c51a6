using System.Collections.Generic;
using System.Linq;

namespace PrintManager.Common
{
    /// <summary>
    /// A named page size with its per-page costs, as the PageSizes table holds it. Width and
    /// Height are in inches.
    /// </summary>
    public class PageSize
    {
        public string Name { get; set; }
        public PageSizeType Type { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double MonoCostPerPage { get; set; }
        public double ColorCostPerPage { get; set; }

        public PageSize(string name, double width, double height, double monoCostPerPage, double colorCostPerPage)
        {
            Name = name;
            Width = width;
            Height = height;
            MonoCostPerPage = monoCostPerPage;
            ColorCostPerPage = colorCostPerPage;
            Type = PageSizeType.BuiltIn;
        }

        /// <summary>
        /// The sizes an installation starts with.
        /// </summary>
        public static IEnumerable<PageSize> PrintManagerPageSizes => new[]
        {
            new PageSize("Letter", 8.5, 11, 0.05, 0.1),
            new PageSize("Legal", 8.5, 14, 0.05, 0.1),
            new PageSize("Executive", 7.25, 10.5, 0.05, 0.1),
            new PageSize("Tabloid", 11, 17, 0.1, 0.2),
            new PageSize("A5", 5.83, 8.27, 0.05, 0.1),
            new PageSize("A4", 8.27, 11.69, 0.05, 0.1),
            new PageSize("A3", 11.69, 16.54, 0.1, 0.2),
            new PageSize("B5", 6.93, 9.84, 0.05, 0.1),
            new PageSize("B4", 9.84, 13.9, 0.1, 0.2),
        };

        /// <summary>
        /// The OEM build adds the large formats of its wide-format printers.
        /// </summary>
        public static IEnumerable<PageSize> LorrobexPageSizes => PrintManagerPageSizes.Concat(new[]
        {
            new PageSize("A2", 16.54, 23.39, 0.2, 0.4),
            new PageSize("A1", 23.39, 33.11, 0.4, 0.8),
            new PageSize("A0", 33.11, 46.81, 0.8, 1.6),
        });
    }
}
