// STAND-IN for the product's print service, NOT the real thing.
// Usage: mono PrintService.exe   (Ctrl+C stops it)
using System;
using System.Threading;

namespace PrintServiceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            StandInPrintService.Start(Console.WriteLine);
            Console.WriteLine("Stand-in print service listening on " + StandInPrintService.Address + " (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
