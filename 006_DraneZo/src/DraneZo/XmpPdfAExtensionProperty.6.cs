/*
 * Extends an extension field with a category and an optional value type. The property can be read
 * from an li node, written back as an rdf:Description through GetXml, and expanded into one
 * element per field of its value type through GetFieldsXml. Category text round-trips because
 * GetXml writes the same lowercase "internal" and "external" strings that the parser tests for.
 * The value type is only set through SetValueType after construction, and until then GetFieldsXml
 * produces nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
    {
        private readonly XmpPdfAExtensionCategoryType m_category;
        /// <summary>
        /// Null until SetValueType is called.
        /// </summary>
        private XmpPdfAExtensionValueType m_valueClass;

        public XmpPdfAExtensionProperty(string name, string value, string valueType, XmpPdfAExtensionCategoryType category, string description) : base(name, value, valueType, description)
        {
            m_category = category;
        }

        public XmpPdfAExtensionCategoryType Category
        {
            get { return m_category; }
        }

        internal XmpPdfAExtensionValueType GetValueType()
        {
            return m_valueClass;
        }

        internal void SetValueType(XmpPdfAExtensionValueType value)
        {
            m_valueClass = value;
        }

        /// <summary>
        /// Follows the same rules as ParseFields: it uses the last child as the container, keeps
        /// only li items, and returns null when node has no children.
        /// </summary>
        internal static List<XmpPdfAExtensionProperty> ParseProperties(XmlNode node)
        {
            List<XmpPdfAExtensionProperty> result = new List<XmpPdfAExtensionProperty>();

            node = node.LastChild;
            if (node == null)
                return null;

            foreach (var child in node.ChildNodes)
            {
                if (((XmlNode)child).LocalName != "li")
                {
                    continue;
                }

                XmpPdfAExtensionProperty field = ParseProperty((XmlNode)child);
                if (field != null)
                {
                    result.Add(field);
                }
            }

            return result;
        }

        /// <summary>
        /// Supports two layouts of an li item: child elements, or, when the item has no children,
        /// attributes that carry the same names. Category defaults to Internal when no category
        /// entry exists.
        /// </summary>
        internal static XmpPdfAExtensionProperty ParseProperty(XmlNode node)
        {
            string name = string.Empty;
            string valueType = string.Empty;
            string description = string.Empty;
            XmpPdfAExtensionCategoryType category = XmpPdfAExtensionCategoryType.Internal;

            var children = new List<XmlNode>();

            // Attributes are read only when there are no child nodes. A whitespace text child
            // counts as a child, so any attributes are then ignored.
            if (node.HasChildNodes)
            {
                foreach (var childNode in node.ChildNodes)
                {
                    children.Add((XmlNode)childNode);
                }
            }
            else if (node.Attributes != null)
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    children.Add((XmlNode)attribute);
                }

            ParseAttributes(children, ref name, ref valueType, ref category, ref description);

            // A missing name, valueType or description throws in the base constructors.
            return new XmpPdfAExtensionProperty(name, string.Empty, valueType, category, description);
        }

        /// <summary>
        /// Unlike ParseField, entries with unknown names are skipped rather than ending the scan,
        /// and a later duplicate replaces an earlier value.
        /// </summary>
        private static void ParseAttributes(List<XmlNode> children, ref string name, ref string valueType,
            ref XmpPdfAExtensionCategoryType category, ref string description)
        {
            foreach (var child in children)
            {
                string localName = child.LocalName;
                if ("name" == localName)
                {
                    name = ((XmlNode)child).InnerText;
                }
                else if ("valueType" == localName)
                {
                    valueType = ((XmlNode)child).InnerText;
                }
                else if ("category" == localName)
                {
                    // Only the exact text "internal" gives Internal. Any other text, such as
                    // "Internal", "" or "external", gives External.
                    category = ((XmlNode)child).InnerText == "internal" ? XmpPdfAExtensionCategoryType.Internal : XmpPdfAExtensionCategoryType.External;
                }
                else if ("description" == localName)
                {
                    description = ((XmlNode)child).InnerText;
                }
            }
        }

        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("xmlDocument");
            }

            var result = new List<XmlElement>();

            var element = xmlDocument.CreateElement("rdf", "Description", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            var rdfAbout = xmlDocument.CreateAttribute("rdf", "about", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
            rdfAbout.Value = string.Empty;
            element.Attributes.Append(rdfAbout);

            var propName = xmlDocument.CreateElement("name", "http://www.aiim.org/pdfa/ns/property#");
            propName.InnerText = Name;
            element.AppendChild(propName);
            var valueType = xmlDocument.CreateElement("valueType", "http://www.aiim.org/pdfa/ns/property#");
            valueType.InnerText = ValueType;
            element.AppendChild(valueType);
            var category = xmlDocument.CreateElement("category", "http://www.aiim.org/pdfa/ns/property#");

            // Only External is written as "external". Every other category value is written as
            // "internal".
            category.InnerText = Category == XmpPdfAExtensionCategoryType.External ? "external" : "internal";

            element.AppendChild(category);
            var description = xmlDocument.CreateElement("description", "http://www.aiim.org/pdfa/ns/property#");
            description.InnerText = Description;
            element.AppendChild(description);

            result.Add(element);


            return result;
        }

        /// <summary>
        /// Creates one element per field of the value type. The element name is the value type's
        /// prefix and the field name joined by a colon, in the value type's namespace, and its text
        /// is the field's Value. For example, prefix "ex" and field "Count" give an element named
        /// ex:Count.
        /// </summary>
        internal List<XmlElement> GetFieldsXml(XmlDocument xmlDocument)
        {
            var result = new List<XmlElement>();

            // Returns an empty list, not null, when no value type has been set, so callers can
            // append the result without checking.
            if (GetValueType() == null)
                return result;

            foreach (XmpPdfAExtensionField field in GetValueType().Fields)
            {
                XmlElement element = xmlDocument.CreateElement(this.GetValueType().Prefix + ":" + field.Name, this.GetValueType().NamespaceUri);
                element.InnerText = field.Value;
                result.Add(element);
            }

            return result;
        }
    }
}
