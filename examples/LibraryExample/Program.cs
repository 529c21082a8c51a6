using System;
using System.Linq;
using PrintManager;
using PrintManager.Common;
using PrintManager.Printing;

namespace LibraryExample
{
    /// <summary>
    /// Shows a print result's localized text, converts database values, takes one page of a list
    /// and builds the column/parameter pairs of an UPDATE.
    ///
    ///     mono LibraryExample.exe [page]
    /// </summary>
    internal static class Program
    {
        private const int PageSize = 10;

        private static int Main(string[] args)
        {
            var pageNumber = args.Length > 0 ? Converter.Convert<int>(args[0]) : 1;

            // Enum values carry a localized description for display.
            foreach (var error in new[] { PrintError.Success, PrintError.PrinterNotExist, PrintError.NoPrintPermission })
            {
                Console.WriteLine("{0,-18} {1}", error, error.GetDescription());
            }

            // Values as they come from a database row: names or numbers for enums, DBNull for none.
            var tls = Converter.Convert<EmailTLSOption>("require");
            var copies = Converter.Convert<int?>(DBNull.Value);
            Console.WriteLine("TLS option: {0}; copies: {1}", tls, copies.HasValue ? copies.ToString() : "not set");

            // One page of a list (pages count from 1).
            var printers = Enumerable.Range(1, 25).Select(i => "Printer " + i).ToList();
            var page = printers.Page(PageSize, pageNumber).ToList();
            Console.WriteLine("Page {0} of {1}: {2}", pageNumber, (printers.Count + PageSize - 1) / PageSize,
                page.Count > 0 ? string.Join(", ", page) : "(empty)");

            // SQL that takes its values as parameters.
            Console.WriteLine("UPDATE [Printers] SET {0} WHERE {1}", "Name".AsDatabaseUpdate(), "PrinterID".AsDatabaseUpdate());
            return 0;
        }
    }
}
