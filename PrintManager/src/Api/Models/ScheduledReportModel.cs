/*
 * Describes a scheduled report for listing. Also holds its settings: next run, recurrence, format,
 * file name, email recipient and subject, and save location.
 */
using System;

namespace PrintManager.Api.Models
{
    public class ScheduledReportModel
    {
        public int ScheduleID { get; set; }
        public string UserName { get; set; }
        public string ReportName { get; set; }
        public string Schedule { get; set; }
        public DateTime NextRun { get; set; }
    }

    public class ScheduledReportSettings
    {
        public DateTime NextRun { get; set; }
        public int Recurr { get; set; }
        public int ReportFormat { get; set; }
        public string FileName { get; set; }
        public string EmailTo { get; set; }
        public string EmailSubject { get; set; }
        public string SaveLocation { get; set; }
    }
}
