/*
 * Describes one field of an extension-schema value type: a name and a value-type string on top of
 * the value and description kept by the base class. GetXml writes the field out as an rdf li
 * resource holding pdfaField name, valueType and description elements. ParseFields and ParseField
 * read the same layout back: ParseFields picks out the li items and ParseField reads each item's
 * children. Parsed fields always get an empty value, which the base class accepts because it
 * rejects only null.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// XMP Schema extension field
    /// </summary>
    public class XmpPdfAExtensionField : XmpPdfAExtensionObject
    {
        /// <summary>
        /// Backing up field for field name
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Backing up field for field value type
        /// </summary>
        private readonly string valueType;

        /// <summary>
        /// Create new XMP Schema extension field
        /// </summary>
        /// <param name="name">Property Name</param>
        /// <param name="value">Property value</param>
        /// <param name="valueType">Property value type</param>
        /// <param name="description">Property description</param>
        public XmpPdfAExtensionField(string name, string value, string valueType, string description)
            : base(value, description)
        {
            // The base constructor runs first, so an empty description is reported before an empty
            // name. Null and empty strings are both rejected here, with ArgumentNullException in
            // each case.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(valueType))
            {
                throw new ArgumentNullException("valueType");
            }

            this.name = name;
            this.valueType = valueType;
        }

        /// <summary>
        /// Property name
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Property value type
        /// </summary>
        public string ValueType
        {
            get { return valueType; }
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

            // The list holds only the li element; name, type and description are appended as its
            // children, not as extra list items.
            List<XmlElement> result = new List<XmlElement>();
            XmlElement fieldElement = xmlDocument.CreateElement("rdf", XmpSchema.LiNode, XmpSchema.Rdf.Uri);
            XmlAttribute fieldAttribute = xmlDocument.CreateAttribute("rdf", "parseType", XmpSchema.Rdf.Uri);
            // InnerText on an attribute sets its value, so the attribute reads rdf:parseType with
            // the XmpSchema.ParseTypeResource text.
            fieldAttribute.InnerText = XmpSchema.ParseTypeResource;
            fieldElement.Attributes.Append(fieldAttribute);
            result.Add(fieldElement);

            XmlElement nameElement = xmlDocument.CreateElement("pdfaField", XmpSchema.Name, "Schema/Property/ValueType/Field");
            XmlElement typeElement = xmlDocument.CreateElement("pdfaField", XmpSchema.ValueType, "Schema/Property/ValueType/Field");
            XmlElement descriptionElement = xmlDocument.CreateElement("pdfaField", XmpSchema.Description, "Schema/Property/ValueType/Field");

            nameElement.InnerText = this.name;
            fieldElement.AppendChild(nameElement);

            typeElement.InnerText = this.valueType;
            fieldElement.AppendChild(typeElement);

            descriptionElement.InnerText = this.Description;
            fieldElement.AppendChild(descriptionElement);
            return result;
        }

        /// <summary>
        /// Get multiple XMP fields
        /// </summary>
        /// <param name="node">Root XML node</param>
        /// <returns>List of XmpPdfAExtensionField</returns>
        internal static List<XmpPdfAExtensionField> ParseFields(XmlNode node)
        {
            List<XmpPdfAExtensionField> result = new List<XmpPdfAExtensionField>();
            // The parameter is moved to its last child, which is expected to be the container
            // whose li children are the fields. A node with no children at all yields null rather
            // than an empty list.
            node = node.LastChild;

            if (node == null)
            {
                return null;
            }

            foreach (XmlNode item in node.ChildNodes)
            {
                // Children with any other local name, such as whitespace text, are skipped rather
                // than parsed.
                if (item.LocalName == XmpSchema.LiNode)
                {
                    XmpPdfAExtensionField field = ParseField(item);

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
        /// <returns>XmpPdfAExtensionField</returns>
        internal static XmpPdfAExtensionField ParseField(XmlNode node)
        {
            string name = string.Empty;
            string valueType = string.Empty;
            string description = string.Empty;

            // A later duplicate of a child overwrites the earlier one. The scan stops at the first
            // child that is none of the three, so anything after it is ignored.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName == XmpSchema.Name)
                {
                    name = item.InnerText;
                }
                else if (item.LocalName == XmpSchema.ValueType)
                {
                    valueType = item.InnerText;
                }
                else if (item.LocalName == XmpSchema.Description)
                {
                    description = item.InnerText;
                }
                else
                {
                    break;
                }
            }
            // If the name, value type or description is still empty here, the constructor throws
            // ArgumentNullException instead of returning a field.
            return new XmpPdfAExtensionField(name, string.Empty, valueType, description);
        }
    }
}
