/*
 * Extends the field model with a category and an optional value-type definition attached through
 * SetValueKind. ParseProperties and ParseProperty read properties from XML written either as child
 * elements or as attributes, funnelling both forms into SetPropertyProperties. GetXml writes the
 * property's own description element. GetFieldXml writes one element per field of the attached
 * value type, and yields nothing until SetValueKind has been called.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Defines a property.
    /// </summary>
    public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
    {
        /// <summary>
        /// Fixed at construction; parsing defaults it to Internal when no category item is found.
        /// </summary>
        private readonly XmpPdfAExtensionCategoryType category;

        /// <summary>
        /// Null until SetValueKind is called; GetFieldXml treats null as having no fields.
        /// </summary>
        private XmpPdfAExtensionValueType xmpPdfAExtensionValueType;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionProperty"/> class.
        /// </summary>
        /// <param name="name">Name of the property.</param>
        /// <param name="value">Value of the property.</param>
        /// <param name="valueType">Type of value.</param>
        /// <param name="category">Category of the property.</param>
        /// <param name="description">Description of the property.</param>
        public XmpPdfAExtensionProperty(string name, string value, string valueType, XmpPdfAExtensionCategoryType category, string description)
            : base(name, value, valueType, description)
        {
            this.category = category;
        }

        /// <summary>
        /// Gets category of the property.
        /// </summary>
        public XmpPdfAExtensionCategoryType Category
        {
            get { return this.category; }
        }

        internal XmpPdfAExtensionValueType GetValueKind()
        {
            return this.xmpPdfAExtensionValueType;
        }

        internal void SetValueKind(XmpPdfAExtensionValueType value)
        {
            this.xmpPdfAExtensionValueType = value;
        }

        /// <summary>
        /// Works like ParseFields: it reads the children of the given node's last child and returns
        /// null when there is none. It keeps only children whose local name equals the same field
        /// element name ParseFields looks for.
        /// </summary>
        internal static List<XmpPdfAExtensionProperty> ParseProperties(XmlNode valueType)
        {
            List<XmpPdfAExtensionProperty> result = new List<XmpPdfAExtensionProperty>();
            valueType = valueType.LastChild;
            if (valueType == null)
            {
                return null;
            }

            foreach (XmlNode infoNode in valueType.ChildNodes)
            {
                if (infoNode.LocalName == Resource.PdfaSchemaFieldElementName)
                {
                    XmpPdfAExtensionProperty propertyField = ParseProperty(infoNode);
                    if (propertyField != null)
                    {
                        result.Add(propertyField);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Starts from Internal and empty strings, gathers the node's data into one list and hands
        /// it to SetPropertyProperties through ref parameters.
        /// </summary>
        internal static XmpPdfAExtensionProperty ParseProperty(XmlNode property)
        {
            string name = string.Empty;
            string type = string.Empty;
            XmpPdfAExtensionCategoryType category = XmpPdfAExtensionCategoryType.Internal;
            string description = string.Empty;
            List<XmlNode> mixedNodes = new List<XmlNode>();

            // Child nodes win over attributes: a node with any child, even a lone text child, has
            // its attributes ignored. XmlAttribute derives from XmlNode, so both kinds fit one
            // list and expose LocalName and InnerText.
            if (property.HasChildNodes)
            {
                foreach (XmlNode ownNode in property.ChildNodes)
                {
                    mixedNodes.Add(ownNode);
                }
            }
            else if (property.Attributes != null)
            {
                foreach (XmlAttribute ownAttrubite in property.Attributes)
                {
                    mixedNodes.Add(ownAttrubite);
                }
            }

            SetPropertyProperties(mixedNodes, ref name, ref type, ref category, ref description);

            // The value is always empty; an empty name, type or description makes the constructors
            // throw.
            return new XmpPdfAExtensionProperty(name, string.Empty, type, category, description);
        }

        /// <summary>
        /// Unlike ParseField, unknown items are skipped instead of ending the loop. A repeated item
        /// overwrites the earlier one.
        /// </summary>
        private static void SetPropertyProperties(List<XmlNode> mixedNodes, ref string propertyName, ref string type, ref XmpPdfAExtensionCategoryType category, ref string description)
        {
            foreach (XmlNode node in mixedNodes)
            {
                string attributeName = node.LocalName;
                if (attributeName == Resource.PdfaSchemaPropertyNameAttributeName)
                {
                    propertyName = node.InnerText;
                }
                else if (attributeName == Resource.PdfaSchemaPropertyTypeAttributeName)
                {
                    type = node.InnerText;
                }
                else if (attributeName == Resource.PdfaSchemaPropertyCategoryAttributeName)
                {
                    // Only text equal to the internal category value yields Internal; any other
                    // text, including an empty string, yields External. An absent category item
                    // leaves the caller's default.
                    category = node.InnerText == Resource.PdfaSchemaPropertyCategoryAttributeValue ? XmpPdfAExtensionCategoryType.Internal : XmpPdfAExtensionCategoryType.External;
                }
                else if (attributeName == Resource.PdfaSchemaPropertyDescriptionAttributeName)
                {
                    description = node.InnerText;
                }
            }
        }

        /// <summary>
        /// Gets  XmlElement of property.
        /// </summary>
        /// <param name="xmlDocument">Xml root element.</param>
        /// <returns>List of <see cref="XmlElement"/>.</returns>
        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("Document");
            }

            List<XmlElement> result = new List<XmlElement>();

            // Same shape as the field's element, but the children use the property namespace and a
            // category element sits between value type and description.
            XmlElement descriptionElement = xmlDocument.CreateElement(Resource.RdfDescriptionQualifiedName, Resource.RdfNamespaceUri);
            XmlAttribute abouAttribute = xmlDocument.CreateAttribute(Resource.AboutElementName, Resource.RdfNamespaceUri);
            abouAttribute.Value = string.Empty;
            descriptionElement.Attributes.Append(abouAttribute);

            XmlElement nameElement = xmlDocument.CreateElement(Resource.PdfaPropertyNameQualifiedName, Resource.PdfaPropertyNamespaceUri);
            nameElement.InnerText = this.Name;
            descriptionElement.AppendChild(nameElement);

            XmlElement valueTypeElement = xmlDocument.CreateElement(Resource.PdfaPropertyValueTypeQualifiedName, Resource.PdfaPropertyNamespaceUri);
            valueTypeElement.InnerText = this.ValueType;
            descriptionElement.AppendChild(valueTypeElement);

            XmlElement categoryElement = xmlDocument.CreateElement(Resource.PdfaPropertyCategoryQualifiedName, Resource.PdfaPropertyNamespaceUri);
            // Internal is written as the internal category value, which SetPropertyProperties maps
            // back to Internal when the XML is read again.
            categoryElement.InnerText = this.category == XmpPdfAExtensionCategoryType.External ? Resource.PdfaSchemaExternalCategoryType : Resource.PdfaSchemaPropertyCategoryAttributeValue;
            descriptionElement.AppendChild(categoryElement);

            XmlElement descriptionvalueElement = xmlDocument.CreateElement(Resource.PdfaPropertyDescriptionQualifiedName, Resource.PdfaPropertyNamespaceUri);
            descriptionvalueElement.InnerText = this.Description;
            descriptionElement.AppendChild(descriptionvalueElement);

            result.Add(descriptionElement);

            return result;
        }

        /// <summary>
        /// Builds one element per field of the attached value type, in the order Fields yields
        /// them. Each element's qualified name is the value type's prefix, a resource separator and
        /// the field name, in the value type's namespace, with the field's value as text. Returns
        /// an empty list when no value type is attached.
        /// </summary>
        internal List<XmlElement> GetFieldXml(XmlDocument xmlDocument)
        {
            List<XmlElement> resultElements = new List<XmlElement>();
            if (this.GetValueKind() == null)
            {
                return resultElements;
            }

            foreach (XmpPdfAExtensionField field in this.GetValueKind().Fields)
            {
                XmlElement element = xmlDocument.CreateElement(this.GetValueKind().Prefix + Resource.XMPSchemaPunctuation + field.Name, this.GetValueKind().NamespaceUri);
                element.InnerText = field.Value;
                resultElements.Add(element);
            }

            return resultElements;
        }
    }
}
