/*
 * Represents one field of a PDF/A extension value type and converts it between objects and XMP
 * XML. GetXml writes the field as an rdf:Description holding name, valueType and description
 * children in the PDF/A property namespace. ParseFields walks the li items of a node and
 * ParseField reads each one back using the same three child names. Value comes from the base class
 * and is neither written by GetXml nor read by the parser.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class XmpPdfAExtensionField : XmpPdfAExtensionObject
    {
        private readonly string m_name;
        private readonly string m_valueType;

        /// <summary>
        /// Requires non-empty name and valueType here. The base constructor also requires a
        /// non-empty description and a non-null value, so any of these four inputs can throw
        /// ArgumentNullException.
        /// </summary>
        public XmpPdfAExtensionField(string name, string value, string valueType, string description)
            : base(value, description)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(valueType))
            {
                throw new ArgumentNullException("valueType");
            }

            m_name = name;
            m_valueType = valueType;
        }

        public string Name
        {
            get { return m_name; }
        }

        public string ValueType
        {
            get { return m_valueType; }
        }

        /// <summary>
        /// Always returns a list with exactly one element. The list return type comes from the
        /// abstract base method.
        /// </summary>
        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("xmlDocument");
            }

            var result = new List<XmlElement>();

            var element = xmlDocument.CreateElement("rdf", "Description", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            // rdf:about is written with an empty value.
            var rdfAbout = xmlDocument.CreateAttribute("rdf", "about", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            rdfAbout.InnerText = string.Empty;
            element.Attributes.Append(rdfAbout);

            var propName = xmlDocument.CreateElement("name", "http://www.aiim.org/pdfa/ns/property#");
            propName.InnerText = m_name;
            element.AppendChild(propName);
            var valueType = xmlDocument.CreateElement("valueType", "http://www.aiim.org/pdfa/ns/property#");
            valueType.InnerText = m_valueType;
            element.AppendChild(valueType);
            var description = xmlDocument.CreateElement("description", "http://www.aiim.org/pdfa/ns/property#");
            description.InnerText = Description;
            element.AppendChild(description);

            result.Add(element);

            return result;
        }

        /// <summary>
        /// Expects node to be the property element. Its last child is taken as the container, such
        /// as an rdf:Seq, and only children named li are parsed. Returns null rather than an empty
        /// list when node has no children.
        /// </summary>
        internal static List<XmpPdfAExtensionField> ParseFields(XmlNode node)
        {
            var result = new List<XmpPdfAExtensionField>();

            node = node.LastChild;
            if (node == null)
                return null;

            foreach (var child in node.ChildNodes)
            {
                if (((XmlNode)child).LocalName != "li")
                {
                    continue;
                }

                var field = ParseField((XmlNode)child);
                if (field != null)
                {
                    result.Add(field);
                }
            }

            return result;
        }

        /// <summary>
        /// Reads children by local name, and a later duplicate overwrites an earlier one. A name,
        /// valueType or description that is missing stays empty, so the constructor throws instead
        /// of returning null.
        /// </summary>
        internal static XmpPdfAExtensionField ParseField(XmlNode node)
        {
            string name = string.Empty;
            string valueType = string.Empty;
            string description = string.Empty;

            foreach (XmlNode child in node.ChildNodes)
            {
                if ("name" == child.LocalName)
                {
                    name = child.InnerText;
                }
                else if ("valueType" == child.LocalName)
                {
                    valueType = child.InnerText;
                }
                else if ("description" == child.LocalName)
                {
                    description = child.InnerText;
                }
                else
                {
                    // Scanning stops at the first child with any other name, so known children
                    // that follow it are ignored.
                    break;
                }
            }

            // An empty value is passed because the base constructor rejects null.
            return new XmpPdfAExtensionField(name, string.Empty, valueType, description);
        }
    }
}
