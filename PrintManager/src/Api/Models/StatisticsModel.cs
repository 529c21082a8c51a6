/*
 * Summaries for print statistics: job and page totals, top printers and top users. The
 * environmental figures are not stored; PopulateEnvironmental computes them from the summary's
 * sheet counts.
 */
using System;

namespace PrintManager.Api.Models
{
    public class JobSummaryModel
    {
        public DateTime? LastJob { get; set; }
        public int ColorPages { get; set; }
        public int BWPages { get; set; }
        public int Pages { get; set; }
        public int Jobs { get; set; }
        public double Cost { get; set; }
        public double Savings { get; set; }
        public int SheetsUsed { get; set; }
        public int SheetsSaved { get; set; }
        public JobSummaryEnvironmentalModel Environmental { get; set; }

        /// <summary>
        /// Call this after SheetsUsed and SheetsSaved are set. It replaces any earlier
        /// Environmental object rather than updating it.
        /// </summary>
        internal void PopulateEnvironmental()
        {
            this.Environmental = GetEnvironmentalData(this);
        }

        internal static JobSummaryEnvironmentalModel GetEnvironmentalData(JobSummaryModel summary)
        {
            var data = new JobSummaryEnvironmentalModel();
            var sheetsUsed = summary.SheetsUsed;
            var sheetsSaved = summary.SheetsSaved;

            // Each figure is the sheet count times a fixed factor, with the same factor for used
            // and saved. For example, 1,000 sheets used gives about 0.12 trees, 53.49 kWh and
            // 31.99 pounds of CO2. Zero sheets gives zeros.
            data.TreesUsed = sheetsUsed * 0.0001200005;
            data.TreesSaved = sheetsSaved * 0.0001200005;

            data.KilowattHoursUsed = sheetsUsed * 0.0534933006;
            data.KilowattHoursSaved = sheetsSaved * 0.0534933006;

            data.PoundsCO2Used = sheetsUsed * 0.0319925603;
            data.PoundsCO2Saved = sheetsSaved * 0.0319925603;

            return data;
        }
    }

    public class TopPrinterModel
    {
        public int PrinterID { get; set; }
        public string PrinterName { get; set; }
        public int Pages { get; set; }
        public double TotalCost { get; set; }
    }

    public class TopUserModel : PrintManager.Common.BaseUserView
    {
        public int UserID { get; set; }
        public int Pages { get; set; }
        public double TotalCost { get; set; }
    }
}
