// STAND-IN for the product's Windows service (its admin IPC channel), NOT the real thing.
// Usage: mono PrintManagerService.exe [pipe name]   (Ctrl+C stops it)
using System;
using System.Threading;

namespace PrintManagerServiceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string pipeName = args.Length > 0 ? args[0] : StandInService.DefaultPipeName;
            StandInService.Start(pipeName, Console.WriteLine);
            Console.WriteLine("Stand-in service listening on pipe " + pipeName + " (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
