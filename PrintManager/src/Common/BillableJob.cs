/*
 * XML stores digits; NonBillable is 0, so it is default(BillableJob).
 */
using System.Xml.Serialization;

namespace PrintManager.Common
{
    public enum BillableJob
    {
        [XmlEnum("1")]
        Billable = 1,
        [XmlEnum("0")]
        NonBillable = 0,
    }
}
