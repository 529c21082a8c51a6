/*
 * Signs and verifies an XML document by means of an attribute on its root element. Both sides
 * strip every root attribute, reduce the root's XML to its ASCII letters and digits, and pass
 * those bytes with a message to the security classes. The message is the inner text of the named
 * child element, or the name itself when no such child exists. Signing uses PMPSecurity and
 * verifying uses PMPSecurityV2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using PrintManager.Crypt;

namespace PrintManager.XML
{
    class PMPXMLSign
    {
        internal static bool SignXMLDocument(string xml, string entity, out string signedXML)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            if (PMPXMLSign.SignXMLDocument(ref doc, entity))
            {
                signedXML = doc.InnerXml;
                return true;
            }
            else
            {
                signedXML = null;
                
                return false;
            }
        }

        internal static bool SignXMLDocument(ref XmlDocument doc, string entity)
        {
            // Any earlier signature and all other root attributes are dropped, so the signed bytes
            // match what verification recomputes after doing the same.
            doc.DocumentElement.RemoveAllAttributes();//Remove previous signatures          

            String outerXML = doc.DocumentElement.OuterXml;

            string msg;

            XmlElement element = doc.DocumentElement[entity];
            if (element != null)
                msg = element.InnerText;
            else
                msg = entity;

           

            byte[] relevantBytes = GetRelevantBytes(System.Text.Encoding.UTF8.GetBytes(doc.DocumentElement.OuterXml));
                
            PMPSecurity pmpsec = new PMPSecurity();
            string signature;
            if (!pmpsec.GenerateXMLSignature(relevantBytes, msg, PMPSecurity.PMP_SIGN_TYPE.Licensed, out signature))
                return false;

            // The attribute is named after the enum member, which is the name verification looks
            // up.
            doc.DocumentElement.SetAttribute(PMPSecurity.PMP_SIGN_TYPE.Licensed.ToString(), signature);
            
            return true;
        }

        internal static bool VerifyXMLDocument(string xml, string entity)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            string msg;

            XmlElement element = doc.DocumentElement[entity];
            if (element != null)
                msg = element.InnerText;
            else
                msg = entity;

           // The entity has already been resolved to its element text, so the overload below
           // receives the message itself as its entity argument.
           return  PMPXMLSign.VerifyXMLDocument(doc, msg);
            
        }

        /// <summary>
        /// Returns false when the signature attribute is missing. The document passed in is
        /// changed: its root attributes are removed before the bytes are taken.
        /// </summary>
        internal static bool VerifyXMLDocument(XmlDocument doc, string entity)
        {
            if (doc.DocumentElement.HasAttribute(PMPSecurity.PMP_SIGN_TYPE.Licensed.ToString()))
            {
                String sig = doc.DocumentElement.GetAttribute(PMPSecurity.PMP_SIGN_TYPE.Licensed.ToString());

                doc.DocumentElement.RemoveAllAttributes();//Remove previous signatures  

                Byte[] relevantBytes = GetRelevantBytes(System.Text.Encoding.UTF8.GetBytes(doc.DocumentElement.OuterXml));

                PrintManager.Net35.PMPSecurityV2 pmpsec = new PrintManager.Net35.PMPSecurityV2();
                return pmpsec.VerifyXMLSignature(relevantBytes, sig, entity, PMPSecurity.PMP_SIGN_TYPE.Licensed);
            }
            return false;
        }

        /// <summary>
        /// Keeps only ASCII letters and digits, so whitespace, markup and non-ASCII bytes do not
        /// affect the signature; for example, &lt;a b="1"&gt;x&lt;/a&gt; reduces to "ab1xa".
        /// </summary>
        private static byte[] GetRelevantBytes(byte [] utf8Bytes)
        {
            List<byte> retBytes = new List<byte>();

            foreach (byte single in utf8Bytes)
            {
                if (ReleventByte(single))
                {
                    retBytes.Add(single);
                }
            }

            return retBytes.ToArray();
        }

        private static bool ReleventByte(byte bite)
        {

            if (bite >= 48 && bite <= 57) return true;//Number
            if (bite >= 65 && bite <= 90) return true;//Capital
            if (bite >= 97 && bite <= 122) return true;//Lowercase


            return false;
        }
    }
}
