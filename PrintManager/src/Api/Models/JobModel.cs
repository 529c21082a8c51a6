/*
 * Data for a print job: who sent it, where it printed, and its page, cost and size figures, plus
 * the environmental totals that job summaries compute. Several read-only members are aliases over
 * stored properties. The fully qualified server name is built from two stored parts when read and
 * is left out of data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace PrintManager.Api.Models
{
    /// <summary>
    /// JobSummaryModel.GetEnvironmentalData fills this, and each value is a sheet count times a
    /// fixed factor.
    /// </summary>
    public class JobSummaryEnvironmentalModel
    {
        public double TreesSaved { get; set; }
        public double TreesUsed { get; set; }
        public double KilowattHoursUsed { get; set; }
        public double KilowattHoursSaved { get; set; }
        public double PoundsCO2Used { get; set; }
        public double PoundsCO2Saved { get; set; }
    }

    public class JobModel : IDynamicServerNames
    {
        public int JobID { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string DocumentName { get; set; }
        public string SourceHost { get; set; }
        public string ServerName { get; set; }
        public string FQName { get; set; }
        /// <summary>
        /// NetBIOSName, PageSizeName and ColorPages have no storage of their own and return
        /// ServerName, PaperSizeName and Color, so setting the stored property changes both names.
        /// </summary>
        public string NetBIOSName { get { return this.ServerName; } }
        public string PrinterName { get; set; }
        public DateTime TimeSubmitted { get; set; }
        public string PaperSizeName { get; set; }
        public string PageSizeName { get { return this.PaperSizeName; } }
        public bool Color { get; set; }
        public bool ColorPages { get { return this.Color; } }
        public bool Duplex { get; set; }
        public int TotalPages { get; set; }
        public double TotalCost { get; set; }
        public double JobCost { get; set; }
        public int WinJobID { get; set; }
        public bool AllowEndUserRelease { get; set; }
        public int? BillingID { get; set; }
        public int Sheets { get; set; }
        public int TotalColorPages { get; set; }
        public int TotalMonoPages { get; set; }
        public bool Billable { get; set; }
        public string DepartmentName { get; set; }
        public string DomainName { get; set; }
        public int ByteSize { get; set; }
        public string FullName { get; set; }
        public string Comments { get; set; }
        public string JobLanguage { get; set; }
        public string MainProject { get; set; }
        public string SubProject { get; set; }
        public string OrganizationalUnit { get; set; }
        public string UserGroup { get; set; }
        public string ShareName { get; set; }
        public int Copies { get; set; }
        public bool MonoPages { get; set; }

        public double Width { get; set; }
        public double Height { get; set; }
        public double Area { get; set; }
        public DocumentType DocumentType { get; set; }

        /// <summary>
        /// Joins FQName and DomainName with a dot, so "print01" and "corp.local" give
        /// "print01.corp.local". It returns null when either part is null or empty.
        /// </summary>
        [IgnoreDataMember]
        public string FullyQualifiedDomainServerName
        {
            get
            {
                if (
                    !string.IsNullOrEmpty(this.DomainName) &&
                    !string.IsNullOrEmpty(this.FQName)
                )
                {
                    return string.Format("{0}.{1}", this.FQName, this.DomainName);
                }
                else return null;
            }
        }
    }
}
