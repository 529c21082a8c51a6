/*
 * Describes the licensed customer inside a license XML. The licensee type is written as an
 * attribute using its XmlEnum name, and the company, customer ID and maintenance expiration are
 * written as child elements.
 */
using System.Xml.Serialization;
using PrintManager.Common;

namespace PrintManager.Licensing
{
    public class LicensedCustomer
    {
        #region License Possiblities

        // Types for the licenses
        [System.Serializable()]
		public enum LicenseeType
        {
            /// <summary>
            /// The XML carries the XmlEnum text, not the number, so renaming an XmlEnum value makes
            /// existing license files fail to deserialize.
            /// </summary>
            [XmlEnum("Academic")]
            Academic =0,
            [XmlEnum("NonProfit")]
            NonProfit=1,
            [XmlEnum("Corporate")]
            Corporate=2,
            [XmlEnum("Not for Resale")]
            NFR = 3,
            [XmlEnum("JM_OEM")]
            OEM = 4
            
        }
        #endregion
        #region Members

        // Type of license
        [XmlAttribute("Type")]
        public LicenseeType Type
        {
            get;
            set;
        }
        [XmlElement("Company")]

        // Company this license was provided foe
        public string Company
        {
            get;
            set;
        }

        // Unique customer id
        [XmlElement("CustomerID")]
        public string CustomerID
        {
            get;
            set;
        }

        // Expiration of the maintanence plan
        [XmlElement("MaintenanceExpiration")]
        public string MaintenanceExpiration
        {
            get;
            set;
        }

        #endregion
    }
}
