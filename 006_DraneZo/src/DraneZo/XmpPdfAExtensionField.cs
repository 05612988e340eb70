/*
 * Models one field of a PDF/A extension value type in XMP metadata and converts it in both
 * directions. GetXml writes the field as an rdf:Description element with name, valueType and
 * description children. ParseFields walks the last child of a given node and hands each matching
 * child to ParseField. ParseField collects the three texts and builds a field with an empty value.
 * Construction goes through the base class first, so an empty description is rejected before the
 * name and valueType checks run.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Represents XMP pdfaExtension:schemas:schema:property:valueType:field
    /// </summary>
    public class XmpPdfAExtensionField : XmpPdfAExtensionObject
    {
        private readonly string _name;
        private readonly string _valueType;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionField"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="valueType">Type of the value.</param>
        /// <param name="description">The description.</param>
        /// <exception cref="System.ArgumentNullException">
        /// name
        /// or
        /// valueType
        /// </exception>
        public XmpPdfAExtensionField(string name,
            string value,
            string valueType,
            string description)
            : base(value, description)
        {
            // Null and empty are both refused. ParseField defaults any missing entry to
            // string.Empty, so a parsed field without a name element throws here rather than
            // producing an unnamed field.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (string.IsNullOrEmpty(valueType))
            {
                throw new ArgumentNullException("valueType");
            }

            _name = name;
            _valueType = valueType;
        }

        /// <summary>
        /// Gets name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets type of the value.
        /// </summary>
        /// <value>The type of the value.</value>
        public string ValueType
        {
            get { return _valueType; }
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

            // The list always ends up with exactly one element; the List shape matches the return
            // type the base class declares for GetXml.
            var result = new List<XmlElement>();

            // rdf:Description
            // http://www.aiim.org/pdfa/ns/extension/ part="3"
            var descriptionElement = xmlDocument.CreateElement(XmpConstants.DescriptionNode,
                XmpNamespaceConstants.RdfSyntaxNamespaceUri);
            // Every description gets an rdf:about attribute with empty text. The field's Value is
            // not written anywhere in this element: only name, valueType and description are.
            XmlAttribute aboutAttribute = xmlDocument.CreateAttribute(XmpNamespaceConstants.RdfSyntaxNamespacePrefix,
                XmpConstants.NodeAbout,
                XmpNamespaceConstants.RdfSyntaxNamespaceUri);
            aboutAttribute.InnerText = string.Empty;
            descriptionElement.Attributes.Append(aboutAttribute);

            // <pdfaExtension:name>
            var nameElement = xmlDocument.CreateElement(XmpNamespaceConstants.PdfaExtensionNamespacePrefix,
                XmpConstants.NodeName,
                XmpNamespaceConstants.PdfaExtensionNamespaceUri);
            nameElement.InnerText = _name;
            descriptionElement.AppendChild(nameElement);

            // <pdfaExtension:valueType>
            var valueTypeElement = xmlDocument.CreateElement(XmpNamespaceConstants.PdfaExtensionNamespacePrefix,
                XmpConstants.NodeValueType,
                XmpNamespaceConstants.PdfaExtensionNamespaceUri);
            valueTypeElement.InnerText = _valueType;
            descriptionElement.AppendChild(valueTypeElement);

            // <pdfaExtension:description>
            var descriptionValueElement = xmlDocument.CreateElement(XmpNamespaceConstants.PdfaExtensionNamespacePrefix,
                XmpConstants.NodeDescription,
                XmpNamespaceConstants.PdfaExtensionNamespaceUri);
            descriptionValueElement.InnerText = Description;
            descriptionElement.AppendChild(descriptionValueElement);

            result.Add(descriptionElement);

            return result;
        }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <param name="xmlNode">The XML element.</param>
        /// <returns></returns>
        internal static List<XmpPdfAExtensionField> ParseFields(XmlNode xmlNode)
        {
            var result = new List<XmpPdfAExtensionField>();

            // Only the node's last child is searched, and earlier children are ignored. Field
            // entries must be direct children of that last child.
            XmlNode schemaFieldNode = xmlNode.LastChild;
            if (schemaFieldNode == null)
            {
                // A node with no children yields null, not an empty list. A last child that has no
                // matching children yields an empty list instead.
                return null;
            }

            foreach (XmlNode node in schemaFieldNode.ChildNodes)
            {
                // Children with other local names are skipped, including text nodes, whose
                // LocalName is #text.
                if (node.LocalName == XmpConstants.NodeDescription)
                {
                    XmpPdfAExtensionField field = ParseField(node);
                    if (field != null)
                    {
                        result.Add(field);
                    }
                }
            }

            return result;
        }

        internal static XmpPdfAExtensionField ParseField(XmlNode xmlNode)
        {
            string name = string.Empty;
            string valueType = string.Empty;
            string description = string.Empty;
            // Children are read in document order, and a later duplicate overwrites an earlier
            // one; for example, two name elements leave the second one's text.
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                if (node.LocalName == XmpConstants.NodeName)
                {
                    name = node.InnerText;
                }
                else if (node.LocalName == XmpConstants.NodeValueType)
                {
                    valueType = node.InnerText;
                }
                else if (node.LocalName == XmpConstants.NodeDescription)
                {
                    description = node.InnerText;
                }
                else
                {
                    // The first child with an unrecognised local name ends the scan, and that
                    // includes whitespace text nodes if the document keeps them. Entries after it
                    // keep their empty defaults. For example, name, then an unknown element, then
                    // valueType leaves valueType empty, so the constructor throws.
                    break;
                }
            }

            // Value is set to string.Empty, which passes the base class's null check; it can be
            // assigned later through the inherited Value property.
            return new XmpPdfAExtensionField(name, string.Empty, valueType, description);
        }
    }
}
