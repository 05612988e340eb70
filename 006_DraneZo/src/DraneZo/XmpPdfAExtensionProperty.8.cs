/*
 * Extends the extension-schema field with a category and an optional link to an
 * XmpPdfAExtensionValueType object. ParseProperties collects the li items under a node's last
 * child, and ParseProperty reads each one, taking its settings from child elements or, when it has
 * none, from its attributes. GetParams maps those settings onto name, type, category and
 * description. GetXml writes a property back as an rdf li resource with pdfaProperty children.
 * ToXmlFields writes one element per field of the linked value type, so it produces output only
 * after SetValueType has been called with a non-null object.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// XMP Schema extension property
    /// </summary>
    public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
    {
        /// <summary>
        /// Backing up field for category
        /// </summary>
        private readonly XmpPdfAExtensionCategoryType category;

        /// <summary>
        /// Backing up field for value type
        /// </summary>
        private XmpPdfAExtensionValueType valueType;

        /// <summary>
        /// Create new XMP Schema extension property
        /// </summary>
        /// <param name="name">Property Name</param>
        /// <param name="value">Property Value</param>
        /// <param name="valueType">Property value type</param>
        /// <param name="category">Property category</param>
        /// <param name="description">Property Description</param>
        public XmpPdfAExtensionProperty(string name, string value, string valueType, XmpPdfAExtensionCategoryType category, string description)
            : base(name, value, valueType, description)
        {
            // The category is fixed here; the constructor does not set the linked value type,
            // which stays null until SetValueType is called.
            this.category = category;
        }

        /// <summary>
        /// Property category
        /// </summary>
        public XmpPdfAExtensionCategoryType Category
        {
            get { return category; }
        }

        /// <summary>
        /// Get value type
        /// </summary>
        /// <returns>Value type</returns>
        internal XmpPdfAExtensionValueType GetValueType()
        {
            // This object is separate from the ValueType string inherited from the base class;
            // this class never keeps the two in step.
            return valueType;
        }

        /// <summary>
        /// Set value type
        /// </summary>
        /// <param name="value">Value to set</param>
        internal void SetValueType(XmpPdfAExtensionValueType value)
        {
            valueType = value;
        }

        /// <summary>
        /// Get multiple XMP fields
        /// </summary>
        /// <param name="node">Root XML node</param>
        /// <returns>List of XmpPdfAExtensionProperty</returns>
        internal static List<XmpPdfAExtensionProperty> ParseProperties(XmlNode node)
        {
            List<XmpPdfAExtensionProperty> result = new List<XmpPdfAExtensionProperty>();
            node = node.LastChild;

            if (node == null)
            {
                // As in the field parser, a node without children gives null, while a last child
                // with no li items gives an empty list.
                return null;
            }

            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName == XmpSchema.LiNode)
                {
                    XmpPdfAExtensionProperty field = ParseProperty(item);

                    if (field != null)
                    {
                        result.Add(field);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Get single XMP field
        /// </summary>
        /// <param name="node">Root XML node</param>
        /// <returns>XmpPdfAExtensionProperty</returns>
        internal static XmpPdfAExtensionProperty ParseProperty(XmlNode node)
        {
            string name = string.Empty;
            string valueType = string.Empty;
            // Internal is the default when no category entry is found.
            XmpPdfAExtensionCategoryType category = XmpPdfAExtensionCategoryType.Internal;
            string description = string.Empty;
            List<XmlNode> nodes = new List<XmlNode>();

            // Any child node, even whitespace text, selects the element branch; attributes are
            // read only when the node has no children at all.
            if (node.HasChildNodes)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    nodes.Add(childNode);
                }
            }
            else if (node.Attributes != null)
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    // XmlAttribute derives from XmlNode, so attributes share the list with
                    // elements, and GetParams reads LocalName and InnerText from both alike.
                    nodes.Add(attribute);
                }
            }

            GetParams(nodes, ref name, ref valueType, ref category, ref description);
            // As with fields, the value is always empty, and an empty name, value type or
            // description makes the constructor throw.
            return new XmpPdfAExtensionProperty(name, string.Empty, valueType, category, description);
        }

        /// <summary>
        /// Get Params
        /// </summary>
        /// <param name="nodes">List of XML nodes</param>
        /// <param name="name">Property name</param>
        /// <param name="valueType">Property value type</param>
        /// <param name="category">Property category</param>
        /// <param name="description">Property description</param>
        private static void GetParams(List<XmlNode> nodes, ref string name, ref string valueType, ref XmpPdfAExtensionCategoryType category, ref string description)
        {
            // Unlike ParseField, this loop skips unknown nodes instead of ending the scan, and a
            // repeated entry overwrites the earlier one.
            foreach (XmlNode item in nodes)
            {
                string nodeName = item.LocalName;

                if (nodeName == XmpSchema.Name)
                {
                    name = item.InnerText;
                }
                else if (nodeName == XmpSchema.ValueType)
                {
                    valueType = item.InnerText;
                }
                else if (nodeName == XmpSchema.Category)
                {
                    // Only an exact match with XmpSchema.CategoryTypeInternal yields Internal; any
                    // other text, including an empty one, yields External.
                    category = item.InnerText == XmpSchema.CategoryTypeInternal ? XmpPdfAExtensionCategoryType.Internal : XmpPdfAExtensionCategoryType.External;
                }
                else if (nodeName == XmpSchema.Description)
                {
                    description = item.InnerText;
                }
            }
        }

        /// <summary>
        /// Get XML
        /// </summary>
        /// <param name="xmlDocument">XML document</param>
        /// <returns>Representation field as XML as list of XML elements</returns>
        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("xmlDocument");
            }

            List<XmlElement> result = new List<XmlElement>();
            XmlElement propertyElement = xmlDocument.CreateElement("rdf", XmpSchema.LiNode, XmpSchema.Rdf.Uri);
            XmlAttribute propertyAttribute = xmlDocument.CreateAttribute("rdf", "parseType", XmpSchema.Rdf.Uri);
            // Value is used here where the field class uses InnerText; for an attribute both set
            // the same text.
            propertyAttribute.Value = XmpSchema.ParseTypeResource;
            propertyElement.Attributes.Append(propertyAttribute);
            XmlElement nameElement = xmlDocument.CreateElement("pdfaProperty", XmpSchema.Name, "Schema/Property");
            nameElement.InnerText = Name;
            propertyElement.AppendChild(nameElement);
            XmlElement typeElement = xmlDocument.CreateElement("pdfaProperty", XmpSchema.ValueType, "Schema/Property");
            typeElement.InnerText = ValueType;
            propertyElement.AppendChild(typeElement);
            XmlElement categoryElement = xmlDocument.CreateElement("pdfaProperty", XmpSchema.Category, "Schema/Property");
            // Writing is the reverse of GetParams: External gets its own constant, and any value
            // other than External writes the internal constant.
            categoryElement.InnerText = this.category == XmpPdfAExtensionCategoryType.External ? XmpSchema.CategoryTypeExternal : XmpSchema.CategoryTypeInternal;
            propertyElement.AppendChild(categoryElement);
            XmlElement descriptionElement = xmlDocument.CreateElement("pdfaProperty", XmpSchema.Description, "Schema/Property");
            descriptionElement.InnerText = Description;
            propertyElement.AppendChild(descriptionElement);
            result.Add(propertyElement);
            return result;
        }

        /// <summary>
        /// Get market-up only for ValueType
        /// </summary>
        /// <param name="xmlDocument">XML document</param>
        /// <returns>Representation field as XML as list of XML elements</returns>
        internal List<XmlElement> ToXmlFields(XmlDocument xmlDocument)
        {
            List<XmlElement> result = new List<XmlElement>();

            // Without a linked value type there is nothing to write, so an empty list is returned
            // rather than null.
            if (GetValueType() == null)
            {
                return result;
            }

            foreach (XmpPdfAExtensionField field in GetValueType().Fields)
            {
                // The qualified name joins the value type's prefix, XmpSchema.NamespaceSeparator
                // and the field name. For prefix ex and field Size it is ex, then the separator,
                // then Size, in the value type's namespace URI.
                XmlElement fieldElement = xmlDocument.CreateElement(GetValueType().Prefix + XmpSchema.NamespaceSeparator + field.Name, GetValueType().NamespaceUri);
                // Fields built by ParseField carry an empty Value, so their elements stay empty
                // unless Value was set afterwards.
                fieldElement.InnerText = field.Value;
                result.Add(fieldElement);
            }

            return result;
        }
    }
}
