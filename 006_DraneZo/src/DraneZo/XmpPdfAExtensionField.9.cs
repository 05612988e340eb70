using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents extension field for extension schema.
    /// </summary>
    public class XmpPdfAExtensionField : XmpPdfAExtensionObject
    {
        private readonly string m_name;
        private readonly string m_valueType;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionField"/> class.
        /// </summary>
        /// <param name="name">The field name.</param>
        /// <param name="value">The field value.</param>
        /// <param name="valueType">A description of where in the XMP document the value of the field can be found.</param>
        /// <param name="description">The definition of the field.</param>
        public XmpPdfAExtensionField(string name, string value, string valueType, string description)
            : base(value, description)
        {
            // The base constructor runs first, so description and value are checked before name
            // and value type. Value may be empty but not null.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(XmpConstants.Name);

            if (string.IsNullOrEmpty(valueType))
                throw new ArgumentNullException(XmpConstants.ValueType);

            this.m_name = name;
            this.m_valueType = valueType;
        }

        /// <summary>
        /// Gets the field name.
        /// </summary>
        public string Name 
        {
            get { return m_name; }
        }
        
        /// <summary>
        /// Gets a description of where in the XMP document the value of the field can be found.
        /// </summary>
        public string ValueType
        {
            get { return m_valueType; }
        }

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
            XmlElement element = xmlDocument.CreateElement(XmpConstants.PdfAField, XmpConstants.NamespaceUri);
            XmlAttribute parseType = xmlDocument.CreateAttribute(XmpConstants.RdfPrefix, "parseType", XmpConstants.NamespaceUri);
            parseType.InnerText = XmpConstants.Resource;
            element.Attributes.Append(parseType);

            // Children are appended in the order name, value type, description.
            XmlElement nameElement = xmlDocument.CreateElement(XmpConstants.PdfASchemaPrefix, XmpConstants.Name, XmpConstants.PdfASchemaNamepsace);
            nameElement.InnerText = Name;
            element.AppendChild(nameElement);

            XmlElement valueTypeElement = xmlDocument.CreateElement(XmpConstants.PdfASchemaPrefix, XmpConstants.ValueType, XmpConstants.PdfASchemaNamepsace);
            valueTypeElement.InnerText = ValueType;
            element.AppendChild(valueTypeElement);

            XmlElement descriptionElement = xmlDocument.CreateElement(XmpConstants.PdfASchemaPrefix, XmpConstants.Description, XmpConstants.PdfASchemaNamepsace);
            // This is never empty, because the constructor rejects an empty description.
            descriptionElement.InnerText = Description;
            element.AppendChild(descriptionElement);

            elements.Add(element);
            return elements;
        }

        #region Internal

        internal static List<XmpPdfAExtensionField> ParseFields(XmlNode xmlNode)
        {
            List<XmpPdfAExtensionField> fields = new List<XmpPdfAExtensionField>();
            // Only the last child is scanned for entries. A node with no children yields null
            // rather than an empty list.
            xmlNode = xmlNode.LastChild;
            if (xmlNode == null)
                return null;

            foreach (XmlNode seq in xmlNode.ChildNodes)
            {
                if (seq.LocalName == XmpConstants.PdfAField)
                {
                    var field = ParseField(seq);
                    // A missing name, value type or description throws ArgumentNullException from
                    // the constructor and aborts the whole list.
                    if (field != null)
                        fields.Add(field);
                }
            }
            return fields;
        }

        internal static XmpPdfAExtensionField ParseField(XmlNode xmlNode)
        {
            string name = string.Empty;
            string description = string.Empty;
            string valueType = string.Empty;

            // Scanning stops at the first child that is not name, value type or description. Any
            // other node, including a text or whitespace node, ends it, and later children are
            // ignored.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                if (node.LocalName == XmpConstants.Name)
                    name = node.InnerText;
                else if (node.LocalName == XmpConstants.ValueType)
                    valueType = node.InnerText;
                else if (node.LocalName == XmpConstants.Description)
                    description = node.InnerText;
                else
                    break;
            }

            // The value is not read from XML and is always empty.
            return new XmpPdfAExtensionField(name, string.Empty, valueType, description);
        }

        #endregion // Internal
    }
}
