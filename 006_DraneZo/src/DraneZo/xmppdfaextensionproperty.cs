/*
 * Extends the field model with a category and an optional link to a value type object, for the
 * properties of a PDF/A extension schema. ParseProperties takes the node's last child and passes
 * each matching child to ParseProperty. ParseProperty accepts the entries either as child elements
 * or, when there are none, as attributes, and sends both forms through one fill routine. GetXml
 * writes the property as an rdf:Description in the pdfaProperty namespace with a category element
 * added. GetFieldsXml writes one element per field of the linked value type, each holding that
 * field's value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents XMP pdfaExtension:schemas:schema:property in XMP pdfaExtension:schemas:schema:property:category:valueType:field
    /// </summary>
    public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
    {
        private readonly XmpPdfAExtensionCategoryType _category;
        /// <summary>
        /// This is a separate, settable value type object, distinct from the inherited ValueType
        /// string. It starts null and is filled only through SetValueType, and GetFieldsXml relies
        /// on it.
        /// </summary>
        private XmpPdfAExtensionValueType _valueType;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionProperty"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="category">The category.</param>
        public XmpPdfAExtensionProperty(string name,
            string value,
            string valueType,
            XmpPdfAExtensionCategoryType category,
            string description)
            : base(name, value, valueType, description)
        {
            _category = category;
        }

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>The category.</value>
        public XmpPdfAExtensionCategoryType Category
        {
            get { return _category; }
        }

        internal XmpPdfAExtensionValueType GetValueType()
        {
            return _valueType;
        }

        /// <summary>
        /// Attaches or replaces the value type whose fields GetFieldsXml emits; passing null makes
        /// GetFieldsXml return an empty list.
        /// </summary>
        internal void SetValueType(XmpPdfAExtensionValueType storage)
        {
            _valueType = storage;
        }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <param name="xmlNode">The XML node.</param>
        /// <returns></returns>
        internal static List<XmpPdfAExtensionProperty> ParseProperties(XmlNode xmlNode)
        {
            var result = new List<XmpPdfAExtensionProperty>();

            // As in the field parser, only the last child is searched, and a childless node gives
            // null rather than an empty list.
            XmlNode schemaFieldNode = xmlNode.LastChild;
            if (schemaFieldNode == null)
            {
                return null;
            }

            foreach (XmlNode node in schemaFieldNode.ChildNodes)
            {
                if (node.LocalName == XmpConstants.NodeDescription)
                {
                    XmpPdfAExtensionProperty field = ParseProperty(node);
                    if (field != null)
                    {
                        result.Add(field);
                    }
                }
            }

            return result;
        }

        internal static XmpPdfAExtensionProperty ParseProperty(XmlNode xmlNode)
        {
            string name = string.Empty;
            string valueType = string.Empty;
            XmpPdfAExtensionCategoryType category = XmpPdfAExtensionCategoryType.Internal;
            string description = string.Empty;

            var nodes = new List<XmlNode>();
            // The element form takes precedence. If the description has any child nodes, its
            // attributes are never read, even when none of the children carry the expected names.
            if (xmlNode.HasChildNodes)
            {
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    nodes.Add(node);
                }
            }
            else if (xmlNode.Attributes != null)
            {
                // Attributes are XmlNode instances too, so they go into the same list and are
                // matched by LocalName and InnerText just like elements; for an attribute,
                // InnerText is its value.
                foreach (XmlAttribute attribute in xmlNode.Attributes)
                {
                    nodes.Add(attribute);
                }
            }

            // The ref parameters let one routine update all four locals. Any entry that is not
            // found keeps the default set above: an empty string, or Internal for the category.
            FillPdfAExtensionProperty(nodes, ref name, ref valueType, ref category, ref description);

            // Value is empty and no value type object is attached. An empty name, valueType or
            // description makes the constructor chain throw.
            return new XmpPdfAExtensionProperty(name, string.Empty, valueType, category, description);
        }

        private static void FillPdfAExtensionProperty(
            List<XmlNode> xmlNodes, ref string name, ref string valueType, ref XmpPdfAExtensionCategoryType category,
            ref string description)
        {
            foreach (XmlNode xmlNode in xmlNodes)
            {
                string localName = xmlNode.LocalName;
                // Unlike the field parser, this loop ignores unknown local names and keeps
                // scanning. A repeated name overwrites the earlier one.
                switch (localName)
                {
                    case XmpConstants.NodeName:
                        name = xmlNode.InnerText;
                        break;
                    case XmpConstants.NodeValueType:
                        valueType = xmlNode.InnerText;
                        break;
                    case XmpConstants.NodeCategory:
                        // Only text exactly equal to the internal constant gives Internal. Any
                        // other text, including empty or differently cased text, gives External,
                        // while a missing category element leaves the Internal default.
                        category = (xmlNode.InnerText == XmpConstants.ValueCategoryInternal
                            ? XmpPdfAExtensionCategoryType.Internal
                            : XmpPdfAExtensionCategoryType.External);
                        break;
                    case XmpConstants.NodeDescription:
                        description = xmlNode.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the XML representation.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">xmlDocument</exception>
        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("xmlDocument");
            }

            var result = new List<XmlElement>();

            // rdf:Description
            // http://www.aiim.org/pdfa/ns/extension/ part="3"
            var descriptionElement = xmlDocument.CreateElement(XmpConstants.DescriptionNode,
                XmpNamespaceConstants.RdfSyntaxNamespaceUri);
            XmlAttribute aboutAttribute = xmlDocument.CreateAttribute(XmpNamespaceConstants.RdfSyntaxNamespacePrefix,
                XmpConstants.NodeAbout,
                XmpNamespaceConstants.RdfSyntaxNamespaceUri);
            aboutAttribute.Value = string.Empty;
            descriptionElement.Attributes.Append(aboutAttribute);

            // <pdfaProperty:name>
            var nameElement = xmlDocument.CreateElement(XmpNamespaceConstants.PdfaPropertyNamespacePrefix,
                XmpConstants.NodeName,
                XmpNamespaceConstants.PdfaPropertyNamespaceNoScheme);
            // Unlike the field's output, these children use the pdfaProperty prefix with the
            // namespace named PdfaPropertyNamespaceNoScheme. Name and ValueType come from the
            // inherited properties.
            nameElement.InnerText = Name;
            descriptionElement.AppendChild(nameElement);

            // <pdfaProperty:valueType>
            var valueTypeElement = xmlDocument.CreateElement(XmpNamespaceConstants.PdfaPropertyNamespacePrefix,
                XmpConstants.NodeValueType,
                XmpNamespaceConstants.PdfaPropertyNamespaceNoScheme);
            valueTypeElement.InnerText = ValueType;
            descriptionElement.AppendChild(valueTypeElement);

            // <pdfaProperty:category>
            var categoryElement = xmlDocument.CreateElement(XmpNamespaceConstants.PdfaPropertyNamespacePrefix,
                XmpConstants.NodeCategory,
                XmpNamespaceConstants.PdfaPropertyNamespaceNoScheme);
            // This mirrors the parser: External writes the external constant, and every other
            // category value writes the internal one.
            categoryElement.InnerText = _category == XmpPdfAExtensionCategoryType.External
                ? XmpConstants.ValueCategoryExternal
                : XmpConstants.ValueCategoryInternal;
            descriptionElement.AppendChild(categoryElement);

            // <pdfaProperty:description>
            var descriptionValueElement = xmlDocument.CreateElement(XmpNamespaceConstants.PdfaPropertyNamespacePrefix,
                XmpConstants.NodeDescription,
                XmpNamespaceConstants.PdfaPropertyNamespaceNoScheme);
            descriptionValueElement.InnerText = Description;
            descriptionElement.AppendChild(descriptionValueElement);

            result.Add(descriptionElement);

            return result;
        }

        internal List<XmlElement> GetFieldsXml(XmlDocument xmlDocument)
        {
            var result = new List<XmlElement>();

            // With no value type attached there are no fields to write, so an empty list is
            // returned rather than null.
            if (GetValueType() == null)
            {
                return result;
            }

            foreach (XmpPdfAExtensionField field in GetValueType().Fields)
            {
                // Each element's qualified name is the value type's Prefix, then the namespace
                // delimiter, then the field's Name, and the element is created in the value type's
                // NamespaceUri.
                XmlElement fieldElement = xmlDocument.CreateElement(
                    GetValueType().Prefix + XmpConstants.NamespaceDelimiter + field.Name,
                    GetValueType().NamespaceUri);
                // The text is the field's Value, which is empty for fields built by ParseField
                // unless it was set afterwards.
                fieldElement.InnerText = field.Value;
                result.Add(fieldElement);
            }

            return result;
        }
    }
}
