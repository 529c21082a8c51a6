/*
 * Describes one printer for display and turns a PrintQueueStatus flag set into text and a severity
 * level. The constructor turns color on and sets vertical-binding duplex as the defaults.
 * GetPrinterStatusDescription adds one localized text from the Common resources for each set flag,
 * and each later check overwrites the level. Because the checks run from informational to warning
 * to error, the most severe level found is the one left.
 */
namespace PrintManager.Api.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Printing;
    using PrintManager.Printing;
    using PrintManager.Properties;
    using static PrintManager.Printing.PrintJobOptions;

    public class PrinterDetailsModel
    {
        public string Description { get; set; }
        public int NumberOfJobs { get; set; }
        public string Status { get; set; }
        public PaperTray[] PaperTrays { get; set; }
        public bool Color { get; set; }
        public bool Duplex { get; set; }
        public bool DefaultColor { get; set; }
        public DuplexSetting DefaultDuplex { set; get; }
        /// <summary>
        /// These defaults apply before any property is assigned, so a caller that never sets
        /// DefaultColor or DefaultDuplex gets true and VerticalBinding.
        /// </summary>
        public PrinterDetailsModel()
        {
            this.DefaultColor = true;
            this.DefaultDuplex = DuplexSetting.VerticalBinding;
        }


        /// <summary>
        /// The four level strings returned through statusLevel: OK for an idle queue, then info,
        /// warning and error in rising severity.
        /// </summary>
        private const string StatusLevel_OK = "success";
        private const string StatusLevel_Error = "danger";
        private const string StatusLevel_Warning = "warning";
        private const string StatusLevel_Info = "info";

        /// <summary>
        /// Utility function to convert the PrintQueueStatus enumeration flags to a friendly string
        /// </summary>
        /// <param name="status"></param>
        /// <param name="statusLevel"></param>
        /// <returns></returns>
        public static string GetPrinterStatusDescription(PrintQueueStatus status, out string statusLevel)
        {
            // With no flags set, none of the checks below would match, which would leave an empty
            // string and a null level. None therefore returns its own text with the OK level.
            if (status == PrintQueueStatus.None)
            {
                statusLevel = StatusLevel_OK;
                return Common.PrintQueueStatus_None;
            }

            var descList = new List<string>();
            // statusLevel stays null only if status has bits set that none of the checks below
            // tests.
            statusLevel = null;

            // Informational flags come first, so any warning or error flag tested later replaces
            // their level.
            if (status.HasFlag(PrintQueueStatus.Busy))
            {
                descList.Add(Common.PrintQueueStatus_Busy);
                statusLevel = StatusLevel_Info;
            }
            if (status.HasFlag(PrintQueueStatus.Printing))
            {
                descList.Add(Common.PrintQueueStatus_Printing);
                statusLevel = StatusLevel_Info;
            }
            if (status.HasFlag(PrintQueueStatus.Waiting))
            {
                descList.Add(Common.PrintQueueStatus_Waiting);
                statusLevel = StatusLevel_Info;
            }
            if (status.HasFlag(PrintQueueStatus.Processing))
            {
                descList.Add(Common.PrintQueueStatus_Processing);
                statusLevel = StatusLevel_Info;
            }
            if (status.HasFlag(PrintQueueStatus.Initializing))
            {
                descList.Add(Common.PrintQueueStatus_Initializing);
                statusLevel = StatusLevel_Info;
            }
            if (status.HasFlag(PrintQueueStatus.WarmingUp))
            {
                descList.Add(Common.PrintQueueStatus_WarmingUp);
                statusLevel = StatusLevel_Info;
            }
            if (status.HasFlag(PrintQueueStatus.PendingDeletion))
            {
                descList.Add(Common.PrintQueueStatus_PendingDeletion);
                statusLevel = StatusLevel_Info;
            }
            if (status.HasFlag(PrintQueueStatus.IOActive))
            {
                descList.Add(Common.PrintQueueStatus_IOActive);
                statusLevel = StatusLevel_Info;
            }
            if (status.HasFlag(PrintQueueStatus.PowerSave))
            {
                descList.Add(Common.PrintQueueStatus_PowerSave);
                statusLevel = StatusLevel_Info;
            }
            // Warning flags follow the informational ones. For example, Printing | TonerLow gives
            // both texts joined by "; " and the warning level.
            if (status.HasFlag(PrintQueueStatus.Paused))
            {
                descList.Add(Common.PrintQueueStatus_Paused);
                statusLevel = StatusLevel_Warning;
            }
            if (status.HasFlag(PrintQueueStatus.PagePunt))
            {
                descList.Add(Common.PrintQueueStatus_PagePunt);
                statusLevel = StatusLevel_Warning;
            }
            if (status.HasFlag(PrintQueueStatus.TonerLow))
            {
                descList.Add(Common.PrintQueueStatus_TonerLow);
                statusLevel = StatusLevel_Warning;
            }
            // Error flags are tested last, so any one of them sets the level to error whatever
            // else is set. Printing | TonerLow | PaperJam ends as error.
            if (status.HasFlag(PrintQueueStatus.UserIntervention))
            {
                descList.Add(Common.PrintQueueStatus_UserIntervention);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.Error))
            {
                descList.Add(Common.PrintQueueStatus_Error);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.Offline))
            {
                descList.Add(Common.PrintQueueStatus_Offline);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.NotAvailable))
            {
                descList.Add(Common.PrintQueueStatus_NotAvailable);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.ServerUnknown))
            {
                descList.Add(Common.PrintQueueStatus_ServerUnknown);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.PaperProblem))
            {
                descList.Add(Common.PrintQueueStatus_PaperProblem);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.PaperJam))
            {
                descList.Add(Common.PrintQueueStatus_PaperJam);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.PaperOut))
            {
                descList.Add(Common.PrintQueueStatus_PaperOut);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.ManualFeed))
            {
                descList.Add(Common.PrintQueueStatus_ManualFeed);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.OutputBinFull))
            {
                descList.Add(Common.PrintQueueStatus_OutputBinFull);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.NoToner))
            {
                descList.Add(Common.PrintQueueStatus_NoToner);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.OutOfMemory))
            {
                descList.Add(Common.PrintQueueStatus_OutOfMemory);
                statusLevel = StatusLevel_Error;
            }
            if (status.HasFlag(PrintQueueStatus.DoorOpen))
            {
                descList.Add(Common.PrintQueueStatus_DoorOpen);
                statusLevel = StatusLevel_Error;
            }

            // Texts appear in the order of the checks, not by severity, separated by "; ".
            return string.Join("; ", descList.ToArray());
        }
    }
}
