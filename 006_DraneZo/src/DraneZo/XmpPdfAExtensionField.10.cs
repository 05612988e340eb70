/*
 * Describes one field of a PDF/A extension schema by name, value type and description. It checks
 * these at construction, writes them as an rdf:li resource and reads them back from XMP XML.
 * ReadFields walks the li items under a node's last child and hands each one to ReadField, which
 * picks up the name, valueType and description children by local name. The value read back is
 * always empty, and GetXml does not write it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    public class XmpPdfAExtensionField : XmpPdfAExtensionObject
    {
        private readonly string name;
        private readonly string valueType;

        /// <summary>
        /// A null or empty name or valueType throws ArgumentNullException; the base constructor
        /// checks description and value.
        /// </summary>
        public XmpPdfAExtensionField(string name, string value, string valueType, string description) : base(value, description)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(valueType))
            {
                throw new ArgumentNullException("valueType");
            }

            this.name = name;
            this.valueType = valueType;
        }

        public string Name => name;

        public string ValueType => valueType;

        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("xmlDocument");
            }

            List<XmlElement> list = new List<XmlElement>();
            // The returned element is created by the document but not inserted into it; the caller
            // must append it.
            XmlElement xmlElement = xmlDocument.CreateElement("rdf:li", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("rdf:parseType", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            xmlAttribute.InnerText = "Resource";
            xmlElement.Attributes.Append(xmlAttribute);
            XmlElement xmlElement3 = xmlDocument.CreateElement("pdfaProperty:name", "http://www.aiim.org/pdfa/ns/property#");
            xmlElement3.InnerText = name;
            xmlElement.AppendChild(xmlElement3);
            XmlElement xmlElement4 = xmlDocument.CreateElement("pdfaProperty:valueType", "http://www.aiim.org/pdfa/ns/property#");
            xmlElement4.InnerText = valueType;
            xmlElement.AppendChild(xmlElement4);
            XmlElement xmlElement5 = xmlDocument.CreateElement("pdfaProperty:description", "http://www.aiim.org/pdfa/ns/property#");
            xmlElement5.InnerText = Description;
            xmlElement.AppendChild(xmlElement5);
            list.Add(xmlElement);
            return list;
        }

        internal static List<XmpPdfAExtensionField> ReadFields(XmlNode node)
        {
            List<XmpPdfAExtensionField> list = new List<XmpPdfAExtensionField>();
            // The last child of node is taken as the list container. A node with no children gives
            // null, and a container with no li items gives an empty list.
            node = node.LastChild;
            if (node == null)
            {
                return null;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                // List items whose local name is not li are skipped.
                if (childNode.LocalName == "li")
                {
                    var xmpPdfAExtensionField = ReadField(childNode);
                    if (xmpPdfAExtensionField != null)
                    {
                        list.Add(xmpPdfAExtensionField);
                    }
                }
            }

            return list;
        }

        internal static XmpPdfAExtensionField ReadField(XmlNode node)
        {
            string name = string.Empty;
            string valueType = string.Empty;
            string description = string.Empty;
            // Children are matched by local name, so prefix and namespace are ignored. The scan
            // stops at the first child with any other local name, including a text node, and any
            // part not seen before that point stays empty.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName == "name")
                {
                    name = childNode.InnerText;
                }
                else if (childNode.LocalName == "valueType")
                {
                    valueType = childNode.InnerText;
                }
                else
                {
                    if (!(childNode.LocalName == "description"))
                    {
                        break;
                    }

                    description = childNode.InnerText;
                }
            }

            // An empty name, valueType or description makes the constructors throw
            // ArgumentNullException, so an incomplete item raises an exception rather than
            // returning null.
            return new XmpPdfAExtensionField(name, string.Empty, valueType, description);
        }
    }
}
