/*
 * Describes one extension-schema field by its name, value type and description, and converts it to
 * and from XML. The constructor checks the name and value type, and the base class checks the
 * value and description. GetXml builds one element that holds the three values as children.
 * ParseFields walks the last child of a schema node and calls ParseField on each matching entry,
 * and ParseField reads the same three values back.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents an XMP extension field used for adding to XMP meta schema.
    /// </summary>
    public class XmpPdfAExtensionField : XmpPdfAExtensionObject
    {
        #region Fields

        /// <summary>
        /// Set only in the constructor and never null or empty after it, the same as valueType.
        /// </summary>
        private readonly string myName;
        /// <summary>
        /// Stores the value type definition for this XmpField.
        /// </summary>
        private readonly string valueType;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionField"/> class.
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <param name="value">Field value.</param>
        /// <param name="valueType">Field value type.</param>
        /// <param name="description">Field description.</param>
        /// <exception cref="ArgumentNullException">Name or value type is null.</exception>
        public XmpPdfAExtensionField(string name, string value, string valueType, string description)
            : base(value, description)
        {
            // This check runs after the base constructor, so an empty description throws before an
            // empty name is reported.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(Utils.Decode("HggMHxcBRwYLFEAPGQ0VA1kfEjESBEg="));
            }
            if (string.IsNullOrEmpty(valueType))
            {
                throw new ArgumentNullException(Utils.Decode("HggMHxcBRwYLFEAPGQ0VA1kfEkcJBh4="));
            }
            myName = name;
            this.valueType = valueType;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        public string Name
        {
            get { return myName; }
        }

        /// <summary>
        /// Gets the value type of the field.
        /// </summary>
        public string ValueType
        {
            get { return valueType; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the XmlDocuments of the xpa:extensionSchema element.
        /// </summary>
        /// <param name="xmlDocument">XML document.</param>
        /// <returns>XML elements.</returns>
        /// <exception cref="ArgumentNullException">xmlDocument is null.</exception>
        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException(Utils.Decode("HggMHxcBRwIGDQYXBEc4DA0PRx8XDBNHNgAaDQ=="));
            }
            // The returned list always holds exactly one element, the container built below with
            // its attribute and three children.
            var elements = new List<XmlElement>();
            XmlElement element = xmlDocument.CreateElement(Utils.Decode("EBMdCBkNHw=="), Utils.Decode("a2h0dHA6Ly93d3cudzMub3JnLzE5OTkveGh0bWw="));
            XmlAttribute attribute = xmlDocument.CreateAttribute(Utils.Decode("AAESCU0T"), Utils.Decode("a2h0dHA6Ly93d3cudzMub3JnLzE5OTkveGh0bWw="));
            attribute.InnerText = Utils.Decode("eHBhOmV4dGVuc2lvblNjaGVtYQ==");
            element.Attributes.Append(attribute);
            // Children are appended in a fixed order: name, value type, description. All three
            // share one namespace.
            XmlElement nameElement = xmlDocument.CreateElement(Utils.Decode("EgkIEBMSGyUSDA=="), Utils.Decode("YWJjYWJjYWJjYWJjYWJjYWJjYWJjMzEyMzEy"));
            nameElement.InnerText = myName;
            element.AppendChild(nameElement);
            XmlElement valueTypeElement = xmlDocument.CreateElement(Utils.Decode("GhcIFAIPAiUSDA=="), Utils.Decode("YWJjYWJjYWJjYWJjYWJjYWJjYWJjMzEyMzEy"));
            valueTypeElement.InnerText = valueType;
            element.AppendChild(valueTypeElement);
            XmlElement descriptionElement = xmlDocument.CreateElement(Utils.Decode("DBsRDx0RGwIlEgw="), Utils.Decode("YWJjYWJjYWJjYWJjYWJjYWJjYWJjMzEyMzEy"));
            // Description comes from the base class and is never empty here, because the base
            // constructor rejects an empty one.
            descriptionElement.InnerText = Description;
            element.AppendChild(descriptionElement);
            elements.Add(element);
            return elements;
        }

        /// <summary>
        /// Returns null, not an empty list, when the node has no children. Otherwise it returns a
        /// list that may be empty. Only the children of the node's last child are examined.
        /// </summary>
        internal static List<XmpPdfAExtensionField> ParseFields(XmlNode node)
        {
            var fields = new List<XmpPdfAExtensionField>();
            // The parameter is reassigned, so the loop below reads the last child's children and
            // not the node that was passed in.
            node = node.LastChild;
            if (node == null)
            {
                return null;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                // Children with any other local name are skipped.
                if (child.LocalName == Utils.Decode("EAQdGxcEWQ=="))
                {
                    XmpPdfAExtensionField field = ParseField(child);
                    if (field != null)
                    {
                        fields.Add(field);
                    }
                }
            }
            return fields;
        }

        /// <summary>
        /// Each recognised child overwrites the earlier value, so with duplicates the last one
        /// wins. Scanning stops at the first unrecognised child, and everything after it is
        /// ignored.
        /// </summary>
        internal static XmpPdfAExtensionField ParseField(XmlNode fieldNode)
        {
            var name = string.Empty;
            var type = string.Empty;
            var description = string.Empty;
            foreach (XmlNode node in fieldNode.ChildNodes)
            {
                if (node.LocalName == Utils.Decode("Cg0TGxcE"))
                {
                    name = node.InnerText;
                }
                else if (node.LocalName == Utils.Decode("EgcIFAIPAg=="))
                {
                    type = node.InnerText;
                }
                else if (node.LocalName == Utils.Decode("FhcIAxMEOAUGGg=="))
                {
                    description = node.InnerText;
                }
                else
                {
                    break;
                }
            }
            // The value is always empty. If the name, type or description child was missing or
            // empty, the constructors throw ArgumentNullException instead of returning.
            return new XmpPdfAExtensionField(name, string.Empty, type, description);
        }

        #endregion Methods
    }
}
