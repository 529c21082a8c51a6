/*
 * Data for one printer row: its server and domain names, cover sheet setting, billing level and
 * activity. Three members are kept out of data-contract serialization.
 * FullyQualifiedDomainServerName is built from FQName and DomainName when read.
 */
namespace PrintManager.Api.Models
{
    using System;
    using System.Runtime.Serialization;
    using PrintManager.Printing;

    public class PrinterModel : IDynamicServerNames
    {
        public int PrinterID { get; set; }
        public string PrinterName { get; set; }
        public string ServerName { get; set; }
        public string DomainName { get; set; }
        public string FQName { get; set; }
        public CoverSheetFlags CoverSheet { get; set; }
        public DateTime? LastUse { get; set; }

        public bool Active { get; set; }
        public int? PrinterBillingOptionsLevel { get; set; }

        [IgnoreDataMember]
        public bool EnforceWindowsSecurity { get; set; }

        [IgnoreDataMember]
        public int? HoldAllJobs { get; set; }

        [IgnoreDataMember]
        public string FullyQualifiedDomainServerName
        {
            get
            {
                // For example, FQName "srv1" with DomainName "example.local" gives
                // "srv1.example.local". If either part is null or empty, the getter returns null.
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
