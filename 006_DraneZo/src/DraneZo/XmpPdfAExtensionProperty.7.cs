/*
 * Adds a category and an optional value kind to an extension-schema field, and writes and parses
 * it as an XML property description. ParseProperties finds matching entries under a node's last
 * child. ParseProperty gathers either an entry's child elements or, if it has none, its
 * attributes, and ReadProperties fills in the name, type, category and description from them.
 * GetXml writes those four values as children of one container. GetFieldXml emits one element per
 * field of the value kind, which must be set through SetValueKind first or nothing is produced.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents an XMP extension field used for adding to XMP meta schema.
    /// </summary>
    public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
    {
        #region Fields

        /// <summary>
        /// Fixed at construction. GetXml writes it as one of two decoded strings.
        /// </summary>
        private readonly XmpPdfAExtensionCategoryType myCategory;
        /// <summary>
        /// Unset until SetValueKind is called. While it is null, GetFieldXml returns an empty list.
        /// </summary>
        private XmpPdfAExtensionValueType valueKind;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionProperty"/> class.
        /// </summary>
        /// <param name="name">Property name.</param>
        /// <param name="value">Property value.</param>
        /// <param name="valueType">Property value type.</param>
        /// <param name="category">Property category.</param>
        /// <param name="description">Property description.</param>
        /// <exception cref="ArgumentNullException">
        /// Name, description or value type is empty.
        /// </exception>
        public XmpPdfAExtensionProperty(string name, string value, string valueType, XmpPdfAExtensionCategoryType category, string description)
            : base(name, value, valueType, description)
        {
            // The base constructors have already checked the name, value type, description and
            // value before this line runs.
            myCategory = category;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets property category.
        /// </summary>
        public XmpPdfAExtensionCategoryType Category
        {
            get { return myCategory; }
        }

        internal XmpPdfAExtensionValueType GetValueKind()
        {
            return valueKind;
        }

        internal void SetValueKind(XmpPdfAExtensionValueType value)
        {
            valueKind = value;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns null when the element has no children, and otherwise a list that may be empty.
        /// Only the children of the last child that carry the matching local name are parsed.
        /// </summary>
        internal static List<XmpPdfAExtensionProperty> ParseProperties(XmlNode element)
        {
            var properties = new List<XmpPdfAExtensionProperty>();
            element = element.LastChild;
            if (element == null)
            {
                return null;
            }
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.LocalName == Utils.Decode("EAQdGxcEWQ=="))
                {
                    XmpPdfAExtensionProperty property = ParseProperty(node);
                    if (property != null)
                    {
                        properties.Add(property);
                    }
                }
            }
            return properties;
        }

        internal static XmpPdfAExtensionProperty ParseProperty(XmlNode element)
        {
            string name = string.Empty;
            string type = string.Empty;
            // Stays Internal when no category node is present.
            XmpPdfAExtensionCategoryType category = XmpPdfAExtensionCategoryType.Internal;
            string description = string.Empty;
            var nodes = new List<XmlNode>();
            // Child nodes take priority. Attributes are read only when the element has no
            // children, so an element with both uses only its children. XmlAttribute derives from
            // XmlNode, which lets both kinds share one list.
            if (element.HasChildNodes)
            {
                foreach (XmlNode node in element.ChildNodes)
                {
                    nodes.Add(node);
                }
            }
            else if (element.Attributes != null)
            {
                foreach (XmlAttribute attr in element.Attributes)
                {
                    nodes.Add(attr);
                }
            }
            ReadProperties(nodes, ref name, ref type, ref category, ref description);
            // The value is always empty. A missing or empty name, type or description makes the
            // constructor throw ArgumentNullException.
            return new XmpPdfAExtensionProperty(name, string.Empty, type, category, description);
        }

        /// <summary>
        /// Unlike ParseField, unrecognised nodes are skipped instead of ending the scan. A later
        /// node with the same local name overwrites an earlier one.
        /// </summary>
        static void ReadProperties(List<XmlNode> children, ref string name, ref string type, ref XmpPdfAExtensionCategoryType category, ref string description)
        {
            foreach (XmlNode node in children)
            {
                var localName = node.LocalName;
                if (localName == Utils.Decode("Cg0TGxcE"))
                {
                    name = node.InnerText;
                    continue;
                }
                if (localName == Utils.Decode("EgcIFAIPAg=="))
                {
                    type = node.InnerText;
                    continue;
                }
                if (localName == Utils.Decode("FhcIAxMEMgENBxw="))
                {
                    // Only one exact text gives Internal, and any other text, including an empty
                    // one, gives External. GetXml writes Internal as that same text, so an
                    // Internal category keeps its value through a write and a parse.
                    category = node.InnerText == Utils.Decode("1a7avA==") ? XmpPdfAExtensionCategoryType.Internal : XmpPdfAExtensionCategoryType.External;
                    continue;
                }
                if (localName == Utils.Decode("FhcIAxMEOAUGGg=="))
                {
                    description = node.InnerText;
                }
            }
        }

        /// <summary>
        /// Returns the XmlDocuments of the xpa:extensionProperty element.
        /// </summary>
        /// <param name="xmlDocument">XML document.</param>
        /// <returns>XML elements.</returns>
        /// <exception cref="ArgumentNullException">xmlDocument is null.</exception>
        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException(Utils.Decode("HggMHxcBRwIGDQYXBEcNHQYORxkcFxwIGw=="));
            }
            var elements = new List<XmlElement>();
            // Produces exactly one container element. Its attribute matches the field version but
            // is set through Value instead of InnerText. It has four children in the order name,
            // value type, category, description.
            XmlElement element = xmlDocument.CreateElement(Utils.Decode("EBMdCBkNHw=="), Utils.Decode("a2h0dHA6Ly93d3cudzMub3JnLzE5OTkveGh0bWw="));
            XmlAttribute attribute = xmlDocument.CreateAttribute(Utils.Decode("AAESCU0T"), Utils.Decode("a2h0dHA6Ly93d3cudzMub3JnLzE5OTkveGh0bWw="));
            attribute.Value = Utils.Decode("eHBhOmV4dGVuc2lvblNjaGVtYQ==");
            element.Attributes.Append(attribute);
            XmlElement nameElement = xmlDocument.CreateElement(Utils.Decode("EgkIEBMSGzg1MiU3"), Utils.Decode("YWJhYmFiYWJhYmFiYWJhYmFiYWJhMzEyMzEy"));
            nameElement.InnerText = Name;
            element.AppendChild(nameElement);
            XmlElement valueTypeElement = xmlDocument.CreateElement(Utils.Decode("GhcIFAIPAjg1MiU3"), Utils.Decode("YWJhYmFiYWJhYmFiYWJhYmFiYWJhMzEyMzEy"));
            valueTypeElement.InnerText = ValueType;
            element.AppendChild(valueTypeElement);
            XmlElement categoryElement = xmlDocument.CreateElement(Utils.Decode("FhcIAxMEMgENBxwlNyU="), Utils.Decode("YWJhYmFiYWJhYmFiYWJhYmFiYWJhMzEyMzEy"));
            categoryElement.InnerText = myCategory == XmpPdfAExtensionCategoryType.External ? Utils.Decode("SA==") : Utils.Decode("1a7avA==");
            element.AppendChild(categoryElement);
            XmlElement descriptionElement = xmlDocument.CreateElement(Utils.Decode("FRwPDgERGzg1MiU3"), Utils.Decode("YWJhYmFiYWJhYmFiYWJhYmFiYWJhMzEyMzEy"));
            descriptionElement.InnerText = Description;
            element.AppendChild(descriptionElement);
            elements.Add(element);
            return elements;
        }

        internal List<XmlElement> GetFieldXml(XmlDocument document)
        {
            var elements = new List<XmlElement>();
            // With no value kind there are no fields to emit, so an empty list is returned rather
            // than null.
            if (GetValueKind() == null)
            {
                return elements;
            }
            foreach (var field in GetValueKind().Fields)
            {
                // The qualified name is the value kind's prefix, a decoded separator and the field
                // name, in the value kind's namespace. Each element holds the field's value as
                // text, in the order of the Fields collection.
                var fieldElement = document.CreateElement(GetValueKind().Prefix + Utils.Decode("cw==") + field.Name, GetValueKind().NamespaceUri);
                fieldElement.InnerText = field.Value;
                elements.Add(fieldElement);
            }
            return elements;
        }

        #endregion Methods
    }
}
