/*
 * Turns XML text into objects and back with XmlSerializer. Both public Deserialize overloads build
 * a serializer, one with a replacement root element, and share a single private reader.
 * SerializeMinimal covers the other direction.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace PrintManager.XML
{
    /// <summary>
    /// XmlSerializer round trips for the IPC messages and the licence file.
    /// </summary>
    public static class XmlHelper
    {
        public static T Deserialize<T>(string xml)
        {
            return Deserialize<T>(new XmlSerializer(typeof(T)), xml);
        }

        public static T Deserialize<T>(XmlRootAttribute root, string xml)
        {
            return Deserialize<T>(new XmlSerializer(typeof(T), root), xml);
        }

        private static T Deserialize<T>(XmlSerializer serializer, string xml)
        {
            using (var reader = new StringReader(xml))
            {
                // Malformed XML makes Deserialize throw InvalidOperationException.
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Serializes without the XML declaration and without the xsi/xsd namespace declarations.
        /// </summary>
        public static string SerializeMinimal(Type runtimeType, object value)
        {
            var namespaces = new XmlSerializerNamespaces();
            // This single empty mapping replaces the serializer's default namespace list.
            namespaces.Add("", "");
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(runtimeType).Serialize(writer, value, namespaces);
            }
            // The writer is disposed before this read, which flushes its buffered output into the
            // builder.
            return builder.ToString();
        }
    }
}
