/*
 * Models one field of an extension schema: a name and a value type, plus the value and description
 * kept by the base class. The constructor lets the base check the value and description first,
 * then rejects an empty name or value type. GetXml writes the field out as one description
 * element. ParseFields and ParseField read fields back from XML. A parsed field always gets an
 * empty value, so a parsed node without description text makes the base constructor throw.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    /// <summary>
    /// Represents field model of extension.
    /// </summary>
    public class XmpPdfAExtensionField : XmpPdfAExtensionObject
    {
        private readonly string name;

        private readonly string valueType;

        /// <summary>
        /// Initializes a new instance of the <see cref='XmpPdfAExtensionField'/> class.
        /// </summary>
        /// <param name="name">Name of the field.</param>
        /// <param name="value">Value of the field.</param>
        /// <param name="valueType">Type of value. Related tables can be found in Appendix B at https://www.pdfa.org/wp-content/uploads/2017/10/PDF-A_Unicode_2Mandate_Final3.pdf.</param>
        /// <param name="description">Description of the field.</param>
        public XmpPdfAExtensionField(string name, string value, string valueType, string description)
            : base(value, description)
        {
            // The base constructor runs first, so new XmpPdfAExtensionField("", "v", "T", "")
            // fails on the description, not the name.
            if (string.IsNullOrEmpty(name))
            {
                // An empty string is rejected too, with ArgumentNullException and the message
                // passed as the parameter name.
                throw new ArgumentNullException("Name (PDF/A extended field)");
            }

            if (string.IsNullOrEmpty(valueType))
            {
                throw new ArgumentNullException("Value type (PDF/A extended field)");
            }

            this.name = name;
            this.valueType = valueType;
        }

        /// <summary>
        /// Gets name of field.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets type of field.
        /// </summary>
        public string ValueType
        {
            get { return this.valueType; }
        }

        /// <summary>
        /// Serializes data to xml element.
        /// </summary>
        /// <param name="xmlDocument">Xml root element.</param>
        /// <returns>List of <See cref="XmlElement"/>.</returns>
        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("Document");
            }

            List<XmlElement> result = new List<XmlElement>();

            // Wraps the output in one element whose about attribute has empty text. Its children
            // follow in the order name, value type, description; the base class value is not
            // written.
            XmlElement descriptionElement = xmlDocument.CreateElement(Resource.RdfDescriptionQualifiedName, Resource.RdfNamespaceUri);
            XmlAttribute abouAttribute = xmlDocument.CreateAttribute(Resource.AboutElementName, Resource.RdfNamespaceUri);
            abouAttribute.InnerText = string.Empty;
            descriptionElement.Attributes.Append(abouAttribute);

            XmlElement nameElement = xmlDocument.CreateElement(Resource.PdfaFieldNameQualifiedName, Resource.PdfaExtensionNamespaceUri);
            nameElement.InnerText = this.name;
            descriptionElement.AppendChild(nameElement);

            XmlElement valueTypeElement = xmlDocument.CreateElement(Resource.PdfaFieldValueTypeQualifiedName, Resource.PdfaExtensionNamespaceUri);
            valueTypeElement.InnerText = this.valueType;
            descriptionElement.AppendChild(valueTypeElement);

            XmlElement descriptionValueElement = xmlDocument.CreateElement(Resource.PdfaFieldDescriptionQualifiedName, Resource.PdfaExtensionNamespaceUri);
            descriptionValueElement.InnerText = this.Description;
            descriptionElement.AppendChild(descriptionValueElement);

            // The returned list always holds exactly this one element.
            result.Add(descriptionElement);

            return result;
        }

        /// <summary>
        /// Looks one level down: it reads the children of the given node's last child, not the
        /// node's own children. It returns null when the node has no children. Children whose local
        /// name differs from the field element name are skipped.
        /// </summary>
        internal static List<XmpPdfAExtensionField> ParseFields(XmlNode valueType)
        {
            List<XmpPdfAExtensionField> result = new List<XmpPdfAExtensionField>();
            valueType = valueType.LastChild;
            if (valueType == null)
            {
                return null;
            }

            foreach (XmlNode infoNode in valueType.ChildNodes)
            {
                if (infoNode.LocalName == Resource.PdfaSchemaFieldElementName)
                {
                    XmpPdfAExtensionField propertyField = ParseField(infoNode);
                    if (propertyField != null)
                    {
                        result.Add(propertyField);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Collects name, value type and description from child elements by case-sensitive local
        /// name. A repeated child overwrites the earlier one, and the first child with any other
        /// local name ends the scan. For children name, other, valueType, the type stays empty and
        /// the constructor throws.
        /// </summary>
        internal static XmpPdfAExtensionField ParseField(XmlNode node)
        {
            string name = string.Empty;
            string valueType = string.Empty;
            string description = string.Empty;

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName == Resource.PdfaSchemaPropertyNameAttributeName)
                {
                    name = child.InnerText;
                }
                else if (child.LocalName == Resource.PdfaSchemaPropertyTypeAttributeName)
                {
                    valueType = child.InnerText;
                }
                else if (child.LocalName == Resource.PdfaSchemaPropertyDescriptionAttributeName)
                {
                    description = child.InnerText;
                }
                else
                {
                    break;
                }
            }

            // The value is always empty here. A missing or empty name, type or description reaches
            // the constructor checks and throws instead of returning null.
            return new XmpPdfAExtensionField(name, string.Empty, valueType, description);
        }
    }
}
