/*
 * Extends an extension field with an internal or external category and an optional value kind
 * whose fields can be written as XMP elements. ReadProperties walks the li items under a node's
 * last child. ReadProperty collects either each item's child nodes or, when it has none, its
 * attributes, and passes them to ReadNodeValues to fill in name, value type, category and
 * description. GetXml writes the property's schema description, while GetFieldsXml writes the
 * field values of the value kind, which must first be set through SetValueKind.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
    {
        private readonly XmpPdfAExtensionCategoryType category;
        /// <summary>
        /// Null until SetValueKind is called; while it is null, GetFieldsXml returns an empty list.
        /// </summary>
        private XmpPdfAExtensionValueType valueKind;

        public XmpPdfAExtensionProperty(string name, string value, string valueType, XmpPdfAExtensionCategoryType category, string description) : base(name, value, valueType, description)
        {
            this.category = category;
        }

        public XmpPdfAExtensionCategoryType Category { get => category; }

        internal XmpPdfAExtensionValueType GetValueKind()
        {
            return valueKind;
        }

        internal void SetValueKind(XmpPdfAExtensionValueType kind)
        {
            valueKind = kind;
        }

        internal static List<XmpPdfAExtensionProperty> ReadProperties(XmlNode node)
        {
            List<XmpPdfAExtensionProperty> list = new List<XmpPdfAExtensionProperty>();
            // Same layout as ReadFields: only the li items under the last child are read,
            // and a node without children yields null.
            node = node.LastChild;
            if (node == null)
            {
                return null;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName == "li")
                {
                    var xmpPdfAExtensionProperty = ReadProperty(childNode);
                    if (xmpPdfAExtensionProperty != null)
                    {
                        list.Add(xmpPdfAExtensionProperty);
                    }
                }
            }

            return list;
        }

        internal static XmpPdfAExtensionProperty ReadProperty(XmlNode node)
        {
            string name = string.Empty;
            string valueType = string.Empty;
            var category = XmpPdfAExtensionCategoryType.Internal;
            string description = string.Empty;
            List<XmlNode> list = new List<XmlNode>();
            // Child nodes take precedence over attributes. An item with both has only its children
            // read, so the parts can come as child elements or as attributes, but not mixed.
            if (node.HasChildNodes)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    list.Add(childNode);
                }
            }
            else if (node.Attributes != null)
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    list.Add(attribute);
                }
            }

            ReadNodeValues(list, ref name, ref valueType, ref category, ref description);
            // Parts missing from the item stay empty and make the base constructors throw
            // ArgumentNullException; the value is always empty.
            return new XmpPdfAExtensionProperty(name, string.Empty, valueType, category, description);
        }

        private static void ReadNodeValues(List<XmlNode> nodes, ref string name, ref string valueType, ref XmpPdfAExtensionCategoryType category, ref string description)
        {
            // Unlike ReadField, unknown local names are skipped rather than ending the scan. A
            // repeated name overwrites the earlier one, so the last occurrence wins.
            foreach (XmlNode item in nodes)
            {
                XmlNode xmlNode = item;
                string localName = xmlNode.LocalName;
                if (localName == "name")
                {
                    name = xmlNode.InnerText;
                }
                else if (localName == "valueType")
                {
                    valueType = xmlNode.InnerText;
                }
                else if (localName == "category")
                {
                    // Only the exact text internal maps to Internal. Any other text, such as
                    // Internal or an empty string, maps to External, while a missing category
                    // keeps the Internal default.
                    category = ((xmlNode.InnerText == "internal") ? XmpPdfAExtensionCategoryType.Internal : XmpPdfAExtensionCategoryType.External);
                }
                else if (localName == "description")
                {
                    description = xmlNode.InnerText;
                }
            }
        }

        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("xmlDocument");
            }

            List<XmlElement> list = new List<XmlElement>();
            // Same rdf:li layout as the base GetXml, with a category element inserted between
            // valueType and description.
            XmlElement xmlElement = xmlDocument.CreateElement("rdf:li", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("rdf:parseType", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            xmlAttribute.Value = "Resource";
            xmlElement.Attributes.Append(xmlAttribute);
            XmlElement xmlElement2 = xmlDocument.CreateElement("pdfaProperty:name", "http://www.aiim.org/pdfa/ns/property#");
            xmlElement2.InnerText = Name;
            xmlElement.AppendChild(xmlElement2);
            XmlElement xmlElement3 = xmlDocument.CreateElement("pdfaProperty:valueType", "http://www.aiim.org/pdfa/ns/property#");
            xmlElement3.InnerText = ValueType;
            xmlElement.AppendChild(xmlElement3);
            XmlElement xmlElement4 = xmlDocument.CreateElement("pdfaProperty:category", "http://www.aiim.org/pdfa/ns/property#");
            // Any category other than External is written as internal, which matches the reader's
            // default.
            xmlElement4.InnerText = ((category != XmpPdfAExtensionCategoryType.External) ? "internal" : "external");
            xmlElement.AppendChild(xmlElement4);
            XmlElement xmlElement5 = xmlDocument.CreateElement("pdfaProperty:description", "http://www.aiim.org/pdfa/ns/property#");
            xmlElement5.InnerText = Description;
            xmlElement.AppendChild(xmlElement5);
            list.Add(xmlElement);
            return list;
        }

        internal List<XmlElement> GetFieldsXml(XmlDocument xmlDocument)
        {
            List<XmlElement> list = new List<XmlElement>();
            if (GetValueKind() == null)
            {
                return list;
            }

            foreach (XmpPdfAExtensionField field in GetValueKind().Fields)
            {
                // Each field becomes Prefix:Name in the value kind's namespace, with the field's
                // value as text: prefix ex, field size and value 5 give <ex:size>5</ex:size>. The
                // elements are not inserted into the document.
                XmlElement xmlElement = xmlDocument.CreateElement(GetValueKind().Prefix + ":" + field.Name, GetValueKind().NamespaceUri);
                xmlElement.InnerText = field.Value;
                list.Add(xmlElement);
            }

            return list;
        }
    }
}
