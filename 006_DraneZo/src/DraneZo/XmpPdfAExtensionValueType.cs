/*
 * Describes a structured value type: its type name, namespace URI, prefix and description, plus an
 * ordered list of fields. GetXml writes the definition as one element with those four children and
 * a container of field XML. ReadValueTypes and ReadValueType parse the same layout back. Clone
 * makes an independent copy, whose fields XmpPdfAExtensionSchema.ReadFieldValues can fill without
 * touching the schema's stored definition.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Specifies the schema value type.
    /// </summary>
    public sealed class XmpPdfAExtensionValueType : XmpPdfAExtensionObject
    {
        private readonly string type;

        private readonly string namespaceUri;

        private readonly string prefix;

        /// <summary>
        /// Insertion order matters, because ReadFieldValues assigns child node values to fields by
        /// position.
        /// </summary>
        private readonly List<XmpPdfAExtensionField> fields = new List<XmpPdfAExtensionField>();

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionValueType"/> class.
        /// </summary>
        /// <param name="type">Value type.</param>
        /// <param name="namespaceUri">Namespace URI for types.</param>
        /// <param name="prefix">Prefix for types.</param>
        /// <param name="description">Description.</param>
        public XmpPdfAExtensionValueType(string type, string namespaceUri, string prefix, string description)
            : base(string.Empty, description)
        {
            // A null or empty type, namespace URI or prefix throws ArgumentNullException, even for
            // empty strings. Parsing a node that lacks any of the three therefore fails here.
            if (string.IsNullOrEmpty(type))
            {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844420351));
            }

            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844420330));
            }

            if (string.IsNullOrEmpty(prefix))
            {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844420325));
            }

            this.type = type;
            this.namespaceUri = namespaceUri;
            this.prefix = prefix;
        }

        /// <summary>
        /// Gets the value type.
        /// </summary>
        public string Type => type;

        /// <summary>
        /// Gets the namespace URI.
        /// </summary>
        public string NamespaceUri => namespaceUri;

        /// <summary>
        /// Gets the type prefix.
        /// </summary>
        public string Prefix => prefix;

        /// <summary>
        /// Gets fileds collection.
        /// </summary>
        public IList<XmpPdfAExtensionField> Fields => fields;

        /// <summary>
        /// Add new field.
        /// </summary>
        /// <param name="field">Field.</param>
        public void Add(XmpPdfAExtensionField field)
        {
            // Adding a field that is already present does nothing. Fields returns this list
            // itself, so callers that add through it, as ReadValueType does, skip this check.
            if (!fields.Contains(field))
            {
                fields.Add(field);
            }
        }

        /// <summary>
        /// Add new fields.
        /// </summary>
        /// <param name="fields">Fields.</param>
        public void AddRange(XmpPdfAExtensionField[] fields)
        {
            // Only the array itself is null-checked. Each element goes through the same duplicate
            // test as Add, so a field repeated within the array is added once.
            if (fields == null)
            {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844420320));
            }

            foreach (XmpPdfAExtensionField xmpPdfAExtensionField in fields)
            {
                if (!this.fields.Contains(xmpPdfAExtensionField))
                {
                    this.fields.Add(xmpPdfAExtensionField);
                }
            }
        }

        /// <summary>
        /// Remove field.
        /// </summary>
        /// <param name="field">Field.</param>
        public void Remove(XmpPdfAExtensionField field)
        {
            if (fields.Contains(field))
            {
                fields.Remove(field);
            }
        }

        /// <summary>
        /// Remove all fields.
        /// </summary>
        public void Clear()
        {
            fields.Clear();
        }

        /// <summary>
        /// Gets xml representation of object.
        /// </summary>
        /// <param name="xmlDocument">Document for creating xml.</param>
        /// <returns>List of XmlElements.</returns>
        public override List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844420299));
            }

            List<XmlElement> list = new List<XmlElement>();
            // The outer element and its attribute use the same lookups as the schema element in
            // XmpPdfAExtensionSchema.GetSchemaXml. The four value children below share one
            // namespace lookup, which CreateSchemaRootElement also uses as an attribute value.
            XmlElement xmlElement = xmlDocument.CreateElement(StringTable5.Lookup(-845085719), StringTable5.Lookup(-844225082));
            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable5.Lookup(-844421067), StringTable5.Lookup(-844225082));
            xmlAttribute.Value = StringTable5.Lookup(-844224748);
            xmlElement.Attributes.Append(xmlAttribute);
            XmlElement xmlElement2 = xmlDocument.CreateElement(StringTable5.Lookup(-844420294), StringTable5.Lookup(-844420405));
            xmlElement2.InnerText = type;
            xmlElement.AppendChild(xmlElement2);
            XmlElement xmlElement3 = xmlDocument.CreateElement(StringTable5.Lookup(-844420138), StringTable5.Lookup(-844420405));
            xmlElement3.InnerText = namespaceUri;
            xmlElement.AppendChild(xmlElement3);
            XmlElement xmlElement4 = xmlDocument.CreateElement(StringTable5.Lookup(-844420118), StringTable5.Lookup(-844420405));
            xmlElement4.InnerText = prefix;
            xmlElement.AppendChild(xmlElement4);
            XmlElement xmlElement5 = xmlDocument.CreateElement(StringTable5.Lookup(-844420220), StringTable5.Lookup(-844420405));
            // Description comes from the base class and is written as an element even when empty.
            xmlElement5.InnerText = Description;
            xmlElement.AppendChild(xmlElement5);
            // The fields container and its inner element are always emitted, even when there are
            // no fields, unlike the schema's property and value-type containers.
            XmlElement xmlElement6 = xmlDocument.CreateElement(StringTable5.Lookup(-844420199), StringTable5.Lookup(-844420405));
            XmlElement xmlElement7 = xmlDocument.CreateElement(StringTable5.Lookup(-845085807), StringTable5.Lookup(-844225082));
            foreach (XmpPdfAExtensionField item in fields)
            {
                foreach (XmlElement xml in item.GetXml(xmlDocument))
                {
                    xmlElement7.AppendChild(xml);
                }
            }
            xmlElement6.AppendChild(xmlElement7);
            xmlElement.AppendChild(xmlElement6);
            list.Add(xmlElement);
            return list;
        }

        /// <summary>
        /// Same layout as XmpPdfAExtensionSchema.ReadSchemas: the container's last child holds the
        /// entries, and only children with the matched local name are parsed. A container with no
        /// children returns null.
        /// </summary>
        internal static List<XmpPdfAExtensionValueType> ReadValueTypes(XmlNode node)
        {
            List<XmpPdfAExtensionValueType> list = new List<XmpPdfAExtensionValueType>();
            node = node.LastChild;
            if (node == null)
            {
                return null;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName == StringTable5.Lookup(-844686993))
                {
                    XmpPdfAExtensionValueType xmpPdfAExtensionValueType = ReadValueType(childNode);
                    if (xmpPdfAExtensionValueType != null)
                    {
                        list.Add(xmpPdfAExtensionValueType);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// The first loop reads leading children in order and stops at the first unrecognized one.
        /// The type, namespace, prefix and description entries must come before any other child to
        /// be read.
        /// </summary>
        internal static XmpPdfAExtensionValueType ReadValueType(XmlNode node)
        {
            string namespaceUri = string.Empty;
            string type = string.Empty;
            string prefix = string.Empty;
            string description = string.Empty;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName == StringTable5.Lookup(-844747364))
                {
                    type = childNode.InnerText;
                    continue;
                }

                if (childNode.LocalName == StringTable5.Lookup(-845013577))
                {
                    namespaceUri = childNode.InnerText;
                    continue;
                }

                if (childNode.LocalName == StringTable5.Lookup(-845011092))
                {
                    prefix = childNode.InnerText;
                    continue;
                }

                if (childNode.LocalName == StringTable5.Lookup(-844710474))
                {
                    description = childNode.InnerText;
                    continue;
                }

                break;
            }

            // Throws from the constructor when the type, namespace URI or prefix was not found in
            // the leading children.
            XmpPdfAExtensionValueType xmpPdfAExtensionValueType = new XmpPdfAExtensionValueType(type, namespaceUri, prefix, description);
            // A second pass over all children finds field containers anywhere, including after the
            // early break above, and adds their fields straight to the list.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName != StringTable5.Lookup(-844176840))
                {
                    continue;
                }

                foreach (XmpPdfAExtensionField item in XmpPdfAExtensionField.ParseFields(childNode))
                {
                    xmpPdfAExtensionValueType.Fields.Add(item);
                }
            }

            return xmpPdfAExtensionValueType;
        }

        /// <summary>
        /// Copies each field into a new XmpPdfAExtensionField with the same name, value, value type
        /// and description. Setting a field's Value on the clone leaves this instance unchanged.
        /// </summary>
        internal XmpPdfAExtensionValueType Clone()
        {
            XmpPdfAExtensionValueType xmpPdfAExtensionValueType = new XmpPdfAExtensionValueType(Type, NamespaceUri, Prefix, Description);
            foreach (XmpPdfAExtensionField field in Fields)
            {
                xmpPdfAExtensionValueType.Add(new XmpPdfAExtensionField(field.Name, field.Value, field.ValueType, field.Description));
            }

            return xmpPdfAExtensionValueType;
        }
    }
}
