/*
 * Describes one property of a PDF/A extension schema and converts it between XML and objects.
 * ParseProperties and ParseProperty read the property entries of a schema node into instances,
 * with Init matching each child node or attribute by its local name. GetXml writes a property back
 * out as a single element, and the category is encoded in a form that Init reads back the same
 * way. A separate extension value type can be attached through SetExtensionValueType, and
 * CreateFieldElements then emits one element per field of that type.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents an extension property for an extension schema.
    /// </summary>
    public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
    {
        /// <summary>
        /// Set only by the constructor, so the category cannot change after creation.
        /// </summary>
        private readonly XmpPdfAExtensionCategoryType m_category;
        /// <summary>
        /// Separate from the inherited string ValueType and never set by the constructor, so it
        /// stays null until SetExtensionValueType is called; CreateFieldElements returns nothing
        /// while it is null.
        /// </summary>
        private XmpPdfAExtensionValueType m_valueType;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionProperty"/> class.
        /// </summary>
        /// <param name="name">The name of the property.</param>
        /// <param name="value">The value for the property.</param>
        /// <param name="valueType">A free-form description of where in the XMP document the value of the property can be found.</param>
        /// <param name="category">Indicates if the property is part of the embedded or external schema.</param>
        /// <param name="description">A short definition of the property.</param>
        public XmpPdfAExtensionProperty(string name, string value, string valueType, XmpPdfAExtensionCategoryType category, string description)
            : base(name, value, valueType, description)
        {
            this.m_category = category;
        }

        /// <summary>
        /// Gets the category indicates if the property is part of the embedded or external schema.
        /// </summary>
        public XmpPdfAExtensionCategoryType Category
        {
            get { return m_category; }
        }

        internal XmpPdfAExtensionValueType GetExtensionValueType()
        {
            return this.m_valueType;
        }

        internal void SetExtensionValueType(XmpPdfAExtensionValueType value)
        {
            this.m_valueType = value;
        }

        #region Internal

        /// <summary>
        /// Returns null when the node has no children, and an empty list when the container holds
        /// no matching entries.
        /// </summary>
        internal static List<XmpPdfAExtensionProperty> ParseProperties(XmlNode xmlNode)
        {
            List<XmpPdfAExtensionProperty> properties = new List<XmpPdfAExtensionProperty>();
            // The entries are read from the node's last child, which is treated as the container
            // holding the entries, rather than from the node itself.
            xmlNode = xmlNode.LastChild;
            if (xmlNode == null)
                return null;

            foreach (XmlNode seq in xmlNode.ChildNodes)
            {
                // Only children whose local name equals XmpConstants.PdfAField are parsed; all
                // other siblings are skipped.
                if (seq.LocalName == XmpConstants.PdfAField)
                {
                    var property = ParseProperty(seq);
                    if (property != null)
                        properties.Add(property);
                }
            }
            return properties;
        }

        /// <summary>
        /// A property may be written either as child elements or as attributes on the entry node;
        /// child elements win whenever any are present.
        /// </summary>
        internal static XmpPdfAExtensionProperty ParseProperty(XmlNode xmlNode)
        {
            string name = string.Empty;
            string description = string.Empty;
            string valueType = string.Empty;
            XmpPdfAExtensionCategoryType category = XmpPdfAExtensionCategoryType.Internal;

            List<XmlNode> list = new List<XmlNode>();
            if (xmlNode.HasChildNodes)
            {
                foreach (XmlNode node in xmlNode.ChildNodes)
                    list.Add(node);
            }
            else if(xmlNode.Attributes != null)
            {
                foreach (XmlAttribute node in xmlNode.Attributes)
                    list.Add(node);
            }

            // Values that Init does not find keep their defaults: empty strings, and Internal for
            // the category.
            Init(list, ref name, ref valueType, ref category, ref description);
            // The parsed value is always empty, and an empty name, value type or description makes
            // the base constructors throw ArgumentNullException, so an incomplete entry aborts the
            // whole parse instead of being skipped.
            return new XmpPdfAExtensionProperty(name, string.Empty, valueType, category, description);
        }

        private static void Init(List<XmlNode> list, ref string name, ref string valueType, ref XmpPdfAExtensionCategoryType category, ref string description)
        {
            foreach (XmlNode node in list)
            {
                string localName = node.LocalName;
                // Nodes with any other local name fall through the switch and are ignored; if a
                // name repeats, the last occurrence wins.
                switch (localName)
                {
                    case XmpConstants.Name:
                        name = node.InnerText;
                        continue;
                    case XmpConstants.ValueType:
                        valueType = node.InnerText;
                        continue;
                    case XmpConstants.Category:
                        // Only the exact text of XmpConstants.Internal yields Internal; any other
                        // text, including an empty one, yields External.
                        category = node.InnerText == XmpConstants.Internal ? XmpPdfAExtensionCategoryType.Internal : XmpPdfAExtensionCategoryType.External;
                        continue;
                    case XmpConstants.Description:
                        description = node.InnerText;
                        continue;
                }
            }
        }
        #endregion

        /// <summary>
        /// Abstract method to constract the subXML.
        /// </summary>
        /// <param name="xmlDocument">An XML document to create element.</param>
        /// <returns>The inner XML.</returns>
        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
                throw new ArgumentNullException(XmpConstants.XmlDocument);

            List<XmlElement> elements = new List<XmlElement>();
            // The output is one element tagged with an rdf parseType attribute whose value is
            // Resource. Its children are name, value type, category and description, written in
            // that order.
            XmlElement element = xmlDocument.CreateElement(XmpConstants.PdfAProperty, XmpConstants.NamespaceUri);
            XmlAttribute parseType = xmlDocument.CreateAttribute(XmpConstants.RdfPrefix, "parseType", XmpConstants.NamespaceUri);
            parseType.Value = XmpConstants.Resource;
            element.Attributes.Append(parseType);

            XmlElement nameElement = xmlDocument.CreateElement(XmpConstants.PdfASchemaPrefix, XmpConstants.Name, XmpConstants.PdfASchemaNamepsace);
            nameElement.InnerText = Name;
            element.AppendChild(nameElement);

            XmlElement valueTypeElement = xmlDocument.CreateElement(XmpConstants.PdfASchemaPrefix, XmpConstants.ValueType, XmpConstants.PdfASchemaNamepsace);
            valueTypeElement.InnerText = ValueType;
            element.AppendChild(valueTypeElement);

            XmlElement categoryElement = xmlDocument.CreateElement(XmpConstants.PdfASchemaPrefix, XmpConstants.Category, XmpConstants.PdfASchemaNamepsace);
            // This writes the same constants that Init compares against, so parsing the output
            // restores the same category.
            categoryElement.InnerText = m_category == XmpPdfAExtensionCategoryType.External ? XmpConstants.External : XmpConstants.Internal;
            element.AppendChild(categoryElement);
            
            XmlElement descriptionElement = xmlDocument.CreateElement(XmpConstants.PdfASchemaPrefix, XmpConstants.Description, XmpConstants.PdfASchemaNamepsace);
            descriptionElement.InnerText = Description;
            element.AppendChild(descriptionElement);

            elements.Add(element);
            return elements;
        }

        #region Internal
        /// <summary>
        /// Builds the elements for the fields of the attached extension value type and returns an
        /// empty list when none is attached.
        /// </summary>
        internal List<XmlElement> CreateFieldElements(XmlDocument xmlDocument)
        {
            List<XmlElement> elements = new List<XmlElement>();

            if (GetExtensionValueType() == null)
                return elements;

            foreach (XmpPdfAExtensionField field in this.GetExtensionValueType().Fields)
            {
                // Each element name is the value type's prefix, then XmpConstants.Colon, then the
                // field name, placed in the value type's namespace. Fields created by ParseField
                // carry an empty value, so their elements have no text.
                XmlElement element = xmlDocument.CreateElement(this.GetExtensionValueType().Prefix + XmpConstants.Colon + field.Name, this.GetExtensionValueType().NamespaceUri);
                element.InnerText = field.Value;
                elements.Add(element);
            }
            return elements;
        }

        #endregion // Internal
    }
}
