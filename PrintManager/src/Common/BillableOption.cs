/*
 * Here Billable is 0, the reverse of BillableJob; UserChoice is 2.
 */
using System.Xml.Serialization;

namespace PrintManager.Common
{
    public enum BillableOption
    {
        [XmlEnum("0")]
        Billable = 0,
        [XmlEnum("1")]
        NonBillable = 1,
        [XmlEnum("2")]
        UserChoice = 2,
    }
}
