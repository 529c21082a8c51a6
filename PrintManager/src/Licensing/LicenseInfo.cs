/*
 * Describes a product license as an XML-serializable object graph and loads one from XML only
 * after its signature verifies. PMPLicense holds the customer and product parts, and
 * ProductLicense carries the level plus the device, server and workstation counts. LoadLicense
 * checks the LicenseID-keyed signature through PMPXMLSign before deserializing with XmlHelper.
 */
using System;
using System.Xml.Serialization;
using Dapper;
using PrintManager.Common;

namespace PrintManager.Licensing
{
    public class LicenseCount
    {
        public LicenseCount()
        {
            Unlimited = BoolEnum.False;
        }

        /// <summary>
        /// The flag is written as an attribute and the count as the element's text, so each count
        /// element holds its number with Unlimited beside it.
        /// </summary>
        [XmlAttribute("Unlimited")]
        public BoolEnum Unlimited { get; set; }
        [XmlText()]
        public int Count { get; set; }
    }

    [XmlRoot("ProductLicense")]
    public class ProductLicense
    {
        [Serializable()]
        public enum ProductType
        {
            [XmlEnum("Print Manager Plus")]
            PrintManagerPlus

           

        }

        public ProductLicense()
        {
            Name = ProductType.PrintManagerPlus;
        }



        [XmlAttribute("Name")]
        public ProductType Name
        {
           get;
            set;
        }


        [XmlElement("Level")]
       public LicenseLevel LicenseLevel
       {
           get; set;
       }

        [XmlElement("Devices")]
        public LicenseCount Devices { get; set; }
        [XmlElement("Servers")]
       public LicenseCount Servers { get; set; }
        [XmlElement("Workstations")]
       public LicenseCount Workstations { get; set; }
    }

    [XmlRoot("PrintManagerPlusLicense")]
    public class PMPLicense
    {
        public PMPLicense()
        {
            Customer = new LicensedCustomer();
            Product = new ProductLicense();
            // Each new instance gets a fresh GUID; when XmlSerializer builds a license it runs
            // this constructor and then overwrites the ID with the value from the XML.
            LicenseID = Guid.NewGuid().ToString();
        }

        public LicensedCustomer Customer { get; set; }
        public ProductLicense Product { get; set; }
        public string LicenseID { get; set; }
        [XmlElement("RunsUntil")]
        public string RunsUntil { get; set; }

        /// <summary>
        /// OEM customers get a different prefix and the .xml extension; all others get "Print
        /// Manager Plus - &lt;Company&gt; - &lt;today as yyyy-MM-dd&gt;.pmplic". Company is
        /// inserted as is.
        /// </summary>
        public string GetDefaultFileName()
        {
            if (Customer.Type == LicensedCustomer.LicenseeType.OEM)
            {
                return string.Format("Track-ValnoZo - {0} - {1}.xml", Customer.Company, DateTime.Now.ToString("yyyy-MM-dd"));
            }

                return string.Format("Print Manager Plus - {0} - {1}.pmplic", Customer.Company, DateTime.Now.ToString("yyyy-MM-dd"));
           
        }

        /// <summary>
        /// Returns null for null or empty input and for a signature that fails to verify; malformed
        /// XML throws from the XmlDocument parse inside the verifier instead.
        /// </summary>
        public static PMPLicense LoadLicense(string licensexml)
        {
            PMPLicense license = null;
            if(!String.IsNullOrEmpty(licensexml))
            {
                if (PrintManager.XML.PMPXMLSign.VerifyXMLDocument(licensexml, "LicenseID"))//Parent license is verified
                {
                    license = PrintManager.XML.XmlHelper.Deserialize<PMPLicense>(new XmlRootAttribute("PrintManagerPlusLicense") { IsNullable = true }, licensexml);
                }         
                else//No license
                {
                    license = null;
                }
              
            }
         
            
            return license;
            
        }        
    }
}
