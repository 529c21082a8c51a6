/*
 * Print-queue collection whose LookupItem fills PrinterID in place, choosing the repository query
 * by whether the queue is a real queue or a profile.
 */
using System;
using PrintManager.Repositories;

namespace PrintManager.Net35.PMP8Import
{
	public class ImportPrintQueues : ImportCollection<PM80PrintQueue>
    {
		public ImportPrintQueues(ImportRepository repo)
			: base(repo)
		{
		}

		protected override PM80PrintQueue LookupItem(PM80PrintQueue printer)
		{
			if (!printer.IsProfile)
			{
				// Goes through the shared PrintServers collection, so each server is resolved once
				// and Service is set before InsertGetItem builds the queue's secondary keys from
				// it.
				printer.Service = Repository.PrintServers
					.InsertGetItem(new PM80Server { ServerName = printer.ServerName });

				if (printer.Service.DatabaseID == 0)
				{
					throw new Exception(
						string.Format(
							"Printer {0} cannot be added because Server {1} could not be added.",
							printer.Identifier,
							printer.Service.Identifier
						)
					);
				}

				printer.PrinterID = Repository.GetPrintQueueID(printer);
			}
			else if (printer.IsDefaultCostProfile)
			{
				printer.PrinterID = Repository.GetDefaultForPrinterType(PrintManager.Common.PrinterType.PullPrint);
			}
			else
			{
				printer.PrinterID = Repository.GetInstalledPrinterID(0, printer.PrinterName, PrintManager.Common.PrinterType.PullPrint);
			}
			return printer;
		}
    }
}
