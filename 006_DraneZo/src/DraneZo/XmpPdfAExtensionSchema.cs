/*
 * Holds one PDF/A extension schema: a description (prefix, namespace URI, text) and a single
 * ordered list of extension objects, which are properties and value types. GetSchemaXml writes the
 * schema definition. Description elements come first, then a container of property definitions,
 * then a container of value types; each container appears only when it has members. GetValuesXml
 * writes the actual property values onto a root element supplied by the caller. The static readers
 * work the other way: ReadSchemas finds schema nodes, ReadSchema builds a description and fills
 * the object list from the containers, and ReadPropertyValue later matches a value node to a
 * property by local name.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Schemas describe New XMP Value Types and Properties or why properties annotated with
    /// &lt;pdfaProperty:category&gt;external&lt;/pdfaProperty:category&gt; and
    /// &lt;pdfaProperty:category&gt;internal&lt;/pdfaProperty:category&gt;.
    /// </summary>
    public class XmpPdfAExtensionSchema
    {
        /// <summary>
        /// Prefix for the PDF/A extension.
        /// </summary>
        public const string DefaultExtensionNamespacePrefix = "pdfaExtension";

        /// <summary>
        /// The namespace URI for the PDF/A extension.
        /// </summary>
        public const string DefaultExtensionNamespaceUri = "http://www.aiim.org/pdfa/ns/extension/";

        /// <summary>
        /// Prefix for the PDF/A schema.
        /// </summary>
        public const string DefaultSchemaNamespacePrefix = "pdfaSchema";

        /// <summary>
        /// The namespace URI for the PDF/A schema.
        /// </summary>
        public const string DefaultSchemaNamespaceUri = "http://www.aiim.org/pdfa/ns/schema#";

        /// <summary>
        /// Prefix for the Property.
        /// </summary>
        public const string DefaultPropertyNamespacePrefix = "pdfaProperty";

        /// <summary>
        /// The namespace URI for the Property.
        /// </summary>
        public const string DefaultPropertyNamespaceUri = "http://www.aiim.org/pdfa/ns/property#";

        /// <summary>
        /// Prefix for the Schema Value Type.
        /// </summary>
        public const string DefaultValueTypeNamespacePrefix = "pdfaType";

        /// <summary>
        /// The Schema Value Type namespace URI.
        /// </summary>
        public const string DefaultValueNamespaceUri = "http://www.aiim.org/pdfa/ns/type#";

        /// <summary>
        /// Prefix for the Schema Value Type Field.
        /// </summary>
        public const string DefaultFieldNamespacePrefix = "pdfaField";

        /// <summary>
        /// The Schema Value Type Field namespace URI.
        /// </summary>
        public const string DefaultFieldNamespaceUri = "http://www.aiim.org/pdfa/ns/field#";

        /// <summary>
        /// The namespace prefix for the RDF namespace.
        /// </summary>
        public const string RdfPrefix = "rdf";

        /// <summary>
        /// The namespace URI for the RDF syntax.
        /// </summary>
        public const string RdfNamespaceURI = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";

        /// <summary>
        /// Set once by the constructor. It supplies the prefix and namespace URI that GetValuesXml
        /// uses for every value element, and the key that ReadSchemas files the schema under.
        /// </summary>
        private readonly XmpPdfAExtensionSchemaDescription description;

        /// <summary>
        /// Properties and value types share this one list in insertion order. The writers and
        /// lookups filter it by runtime type, so each kind keeps its relative order in the output.
        /// </summary>
        private readonly List<XmpPdfAExtensionObject> objects = new List<XmpPdfAExtensionObject>();

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionSchema"/> class.
        /// </summary>
        /// <param name="description">Schema info.</param>
        public XmpPdfAExtensionSchema(XmpPdfAExtensionSchemaDescription description) => this.description = description;

        /// <summary>
        /// Gets schema description.
        /// </summary>
        public XmpPdfAExtensionSchemaDescription Description => description;

        /// <summary>
        /// Gets list of objects in schema.
        /// </summary>
        public List<XmpPdfAExtensionObject> Objects => objects;

        /// <summary>
        /// Add new object.
        /// </summary>
        /// <param name="obj">The object.</param>
        public void Add(XmpPdfAExtensionObject obj)
        {
            // Null is ignored, and an object already present (by List.Contains equality) is not
            // added twice, so repeated Add calls leave one entry.
            if (obj != null && !objects.Contains(obj))
            {
                objects.Add(obj);
            }
        }

        /// <summary>
        /// Indicates whether schema contains <paramref name="obj"/> object.
        /// </summary>
        /// <returns>True if schema contains the object.</returns>
        public bool Contains(XmpPdfAExtensionObject obj)
        {
            if (obj != null)
            {
                return objects.Contains(obj);
            }

            return false;
        }

        /// <summary>
        /// Removes object <paramref name="obj"/> from schema.
        /// </summary>
        public void Remove(XmpPdfAExtensionObject obj)
        {
            if (obj != null)
            {
                objects.Remove(obj);
            }
        }

        /// <summary>
        /// Gets schema document.
        /// </summary>
        /// <param name="xmlDocument">Xml document for element creation.</param>
        /// <returns>XmlElement element.</returns>
        public XmlElement GetSchemaXml(XmlDocument xmlDocument)
        {
            // Fails before any element is created, so nothing is built for a null document.
            if (xmlDocument == null)
            {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844420609));
            }

            // The outer element's namespace lookup is the same one used below for the nested
            // container elements. The attribute value set on the next lines is the same one
            // GetValuesXml and XmpPdfAExtensionValueType.GetXml put on their structured elements.
            XmlElement newChild =
                xmlDocument.CreateElement(StringTable5.Lookup(-845085719), StringTable5.Lookup(-844225082));
            XmlAttribute attribute = xmlDocument.CreateAttribute(StringTable5.Lookup(-844421067), StringTable5.Lookup(-844225082));
            attribute.Value = StringTable5.Lookup(-844224748);
            newChild.Attributes.Append(attribute);
            // Description children are appended first, so the output order is description
            // elements, then properties, then value types.
            foreach (XmlElement item in description.GetXml(xmlDocument))
            {
                newChild.AppendChild(item);
            }

            // Each helper returns without appending anything when the schema has no object of its
            // kind, so a schema with no objects yields only the description children.
            AppendPropertiesElement(xmlDocument, newChild);
            AppendValueTypesElement(xmlDocument, newChild);
            return newChild;
        }

        private void AppendPropertiesElement(XmlDocument document, XmlNode parent)
        {
            // Properties are collected first so the emptiness check can run before any container
            // element is created.
            List<XmpPdfAExtensionProperty> list = new List<XmpPdfAExtensionProperty>();
            foreach (XmpPdfAExtensionObject item2 in objects)
            {
                XmpPdfAExtensionProperty property = item2 as XmpPdfAExtensionProperty;
                if (property != null)
                {
                    list.Add(property);
                }
            }

            if (list.Count == 0)
            {
                return;
            }

            // The outer name uses the same lookup that ReadSchemaContent matches by Name, so this
            // container is recognized when the XML is read back. The inner element collects every
            // property's XML in list order.
            XmlElement xmlElement = document.CreateElement(StringTable5.Lookup(-844420732), StringTable5.Lookup(-844358065));
            XmlElement xmlElement2 = document.CreateElement(StringTable5.Lookup(-845085807), StringTable5.Lookup(-844225082));
            foreach (XmpPdfAExtensionProperty item in list)
            {
                foreach (XmlElement xml in item.GetXml(document))
                {
                    xmlElement2.AppendChild(xml);
                }
            }
            // The inner element is attached before the outer one goes onto the parent, which nests
            // property XML two levels below the schema element.
            xmlElement.AppendChild(xmlElement2);
            parent.AppendChild(xmlElement);
        }

        /// <summary>
        /// Same shape as AppendPropertiesElement but for value types. Its outer name is the lookup
        /// that ReadSchemaContent matches for value-type containers.
        /// </summary>
        private void AppendValueTypesElement(XmlDocument document, XmlNode parent)
        {
            List<XmpPdfAExtensionValueType> list = new List<XmpPdfAExtensionValueType>();
            foreach (XmpPdfAExtensionObject item2 in objects)
            {
                XmpPdfAExtensionValueType valueType = item2 as XmpPdfAExtensionValueType;
                if (valueType != null)
                {
                    list.Add(valueType);
                }
            }

            if (list.Count == 0)
            {
                return;
            }

            XmlElement xmlElement = document.CreateElement(StringTable5.Lookup(-844420710), StringTable5.Lookup(-844358065));
            XmlElement xmlElement2 = document.CreateElement(StringTable5.Lookup(-845085807), StringTable5.Lookup(-844225082));
            foreach (XmpPdfAExtensionValueType item in list)
            {
                foreach (XmlElement xml in item.GetXml(document))
                {
                    xmlElement2.AppendChild(xml);
                }
            }
            xmlElement.AppendChild(xmlElement2);
            parent.AppendChild(xmlElement);
        }

        /// <summary>
        /// Gets xml values of properties.
        /// </summary>
        /// <param name="xmlDocument">Document for creating elements.</param>
        /// <param name="rootElement">Root element.</param>
        public void GetValuesXml(XmlDocument xmlDocument, XmlElement rootElement)
        {
            if (xmlDocument == null)
            {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844420673));
            }

            if (rootElement == null)
            {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844420540));
            }

            // One pass over all objects. Every iteration appends the schema's namespace attribute
            // to the root, but only property objects go on to produce an element; value types add
            // just that attribute.
            foreach (XmpPdfAExtensionObject item in objects)
            {
                // The attribute name is a fixed lookup joined to the schema prefix, and its value
                // is the namespace URI. Appending an attribute whose name is already present
                // replaces it, so the root ends with one such attribute per schema prefix.
                XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable5.Lookup(-845110166) + description.Prefix);
                xmlAttribute.Value = description.NamespaceURI;
                rootElement.Attributes.Append(xmlAttribute);
                XmpPdfAExtensionProperty xmpPdfAExtensionProperty = item as XmpPdfAExtensionProperty;
                if (xmpPdfAExtensionProperty == null)
                {
                    continue;
                }

                // The element name is the prefix, a looked-up separator, then the property name,
                // in the schema's namespace.
                XmlElement xmlElement = xmlDocument.CreateElement(description.Prefix + StringTable5.Lookup(-844756051) + xmpPdfAExtensionProperty.Name, description.NamespaceURI);
                // A property with a value kind (set by ReadPropertyValue from a cloned value type,
                // or by other callers) is written as structured field elements. Otherwise its
                // Value string becomes plain text.
                if (xmpPdfAExtensionProperty.GetValueKind() != null)
                {
                    XmlAttribute xmlAttribute2 = xmlDocument.CreateAttribute(StringTable5.Lookup(-844421067), StringTable5.Lookup(-844225082));
                    xmlAttribute2.Value = StringTable5.Lookup(-844224748);
                    xmlElement.Attributes.Append(xmlAttribute2);
                    foreach (XmlElement current2 in xmpPdfAExtensionProperty.CreateFieldElements(xmlDocument))
                    {
                        xmlElement.AppendChild(current2);
                    }
                }
                else
                {
                    xmlElement.InnerText = xmpPdfAExtensionProperty.Value;
                }

                rootElement.AppendChild(xmlElement);
            }
        }

        /// <summary>
        /// Linear scan that returns the index of the first property whose Name equals name by
        /// ordinal string comparison, or -1 when none matches. Value types at earlier indices are
        /// skipped.
        /// </summary>
        internal int FindPropertyIndex(string name)
        {
            int result = -1;
            for (int i = 0; i < Objects.Count; i++)
            {
                if (Objects[i] is XmpPdfAExtensionProperty && (Objects[i] as XmpPdfAExtensionProperty).Name == name)
                {
                    result = i;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets extension property.
        /// </summary>
        /// <param name="name">Extension property name.</param>
        /// <returns>XmpPdfAExtensionProperty object.</returns>
        public XmpPdfAExtensionProperty GetProperty(string name)
        {
            // Reuses FindPropertyIndex, so both agree on which property wins among duplicate
            // names: the first in list order.
            int num = FindPropertyIndex(name);
            if (num != -1)
            {
                return Objects[num] as XmpPdfAExtensionProperty;
            }

            return null;
        }

        /// <summary>
        /// Null or empty prefixes are never reserved. Otherwise the prefix is reserved exactly when
        /// it equals one of five looked-up strings, compared case-sensitively.
        /// </summary>
        internal static bool IsReservedPrefix(string prefix)
        {
            if (string.IsNullOrEmpty(prefix))
            {
                return false;
            }

            if (prefix != StringTable5.Lookup(-844358236) && prefix != StringTable5.Lookup(-844358224) && prefix != StringTable5.Lookup(-844358027) && prefix != StringTable5.Lookup(-844420535))
            {
                return prefix == StringTable5.Lookup(-844420518);
            }

            return true;
        }

        /// <summary>
        /// The returned dictionary is keyed by each schema's prefix.
        /// </summary>
        internal static SchemaDictionary<string, XmpPdfAExtensionSchema> ReadSchemas(XmlNode node)
        {
            SchemaDictionary<string, XmpPdfAExtensionSchema> obj = new SchemaDictionary<string, XmpPdfAExtensionSchema>();
            // Descends into the node's last child and reads only that child's children. A node
            // with no children makes the method return null rather than an empty dictionary.
            node = node.LastChild;
            if (node == null)
            {
                return null;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                // Only children with this local name are read as schemas; any other child is
                // skipped. When nothing matches, the result is an empty dictionary.
                if (childNode.LocalName == StringTable5.Lookup(-844686993))
                {
                    XmpPdfAExtensionSchema xmpPdfAExtensionSchema = ReadSchema(childNode);
                    if (xmpPdfAExtensionSchema != null)
                    {
                        obj.Add(xmpPdfAExtensionSchema.Description.Prefix, xmpPdfAExtensionSchema);
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Fills a single property from a value node. The first property whose Name equals the
        /// node's local name is used, and a node that matches no property changes nothing.
        /// </summary>
        internal static void ReadPropertyValue(XmlNode node, XmpPdfAExtensionSchema schema)
        {
            foreach (XmpPdfAExtensionObject item2 in schema.Objects)
            {
                XmpPdfAExtensionProperty xmpPdfAExtensionProperty = item2 as XmpPdfAExtensionProperty;
                if (xmpPdfAExtensionProperty == null)
                {
                    continue;
                }

                if (xmpPdfAExtensionProperty.Name == node.LocalName)
                {
                    // The structured value type is looked up by the property's ValueType string
                    // among this schema's own value types only.
                    if (TryFindValueType(xmpPdfAExtensionProperty.ValueType, schema, out XmpPdfAExtensionValueType xmpPdfAExtensionValueType) && xmpPdfAExtensionValueType != null)
                    {
                        // The property gets a clone so that writing field values does not change
                        // the value type stored in the schema, which other properties may also
                        // reference.
                        xmpPdfAExtensionProperty.SetValueKind(xmpPdfAExtensionValueType.Clone());
                        ReadFieldValues(node, xmpPdfAExtensionProperty);
                    }

                    // Value is set to the node's whole inner text in both cases, so for a
                    // structured property it holds the joined text of all its field nodes.
                    xmpPdfAExtensionProperty.Value = node.InnerText;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the first value type in list order whose Type equals type. On a miss, valueType
        /// is null and the result is false.
        /// </summary>
        private static bool TryFindValueType(string type, XmpPdfAExtensionSchema schema, out XmpPdfAExtensionValueType valueType)
        {
            foreach (XmpPdfAExtensionObject item in schema.Objects)
            {
                XmpPdfAExtensionValueType xmpPdfAExtensionValueType = item as XmpPdfAExtensionValueType;
                if (xmpPdfAExtensionValueType == null)
                {
                    continue;
                }

                if (xmpPdfAExtensionValueType.Type == type)
                {
                    valueType = xmpPdfAExtensionValueType;
                    return true;
                }
            }

            valueType = null;
            return false;
        }

        /// <summary>
        /// Pairs fields with child nodes by position, not by name: the first field takes the first
        /// child's text, the second field the next sibling's, and so on. With three fields and two
        /// child nodes, the first two fields are filled and the third keeps its cloned value. Child
        /// nodes beyond the field count are ignored.
        /// </summary>
        private static void ReadFieldValues(XmlNode node, XmpPdfAExtensionProperty property)
        {
            XmlNode firstChild = node.FirstChild;
            foreach (XmpPdfAExtensionField field in property.GetValueKind().Fields)
            {
                if (firstChild == null)
                {
                    break;
                }

                field.Value = firstChild.InnerText;
                firstChild = firstChild.NextSibling;
            }
        }

        /// <summary>
        /// ParseDescription throws through the description constructor when the prefix or namespace
        /// URI is missing. A malformed schema node therefore raises an exception here instead of
        /// returning null.
        /// </summary>
        private static XmpPdfAExtensionSchema ReadSchema(XmlNode node)
        {
            XmpPdfAExtensionSchemaDescription xmpPdfAExtensionSchemaDescription = XmpPdfAExtensionSchemaDescription.ParseDescription(node);
            if (xmpPdfAExtensionSchemaDescription != null)
            {
                XmpPdfAExtensionSchema xmpPdfAExtensionSchema = new XmpPdfAExtensionSchema(xmpPdfAExtensionSchemaDescription);
                ReadSchemaContent(node, xmpPdfAExtensionSchema);
                return xmpPdfAExtensionSchema;
            }

            return null;
        }

        /// <summary>
        /// Scans the schema node's children by qualified Name for the property and value-type
        /// containers that AppendPropertiesElement and AppendValueTypesElement write. Their objects
        /// are added through Add, so duplicates are dropped.
        /// </summary>
        private static void ReadSchemaContent(XmlNode node, XmpPdfAExtensionSchema schema)
        {
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.Name == StringTable5.Lookup(-844420732))
                {
                    foreach (XmpPdfAExtensionObject item2 in XmpPdfAExtensionProperty.ParseProperties(item))
                    {
                        schema.Add(item2);
                    }

                    continue;
                }

                if (item.Name == StringTable5.Lookup(-844420710))
                {
                    foreach (XmpPdfAExtensionObject item3 in XmpPdfAExtensionValueType.ReadValueTypes(item))
                    {
                        schema.Add(item3);
                    }

                    // Scanning continues after the value types element, so siblings after it,
                    // including a properties element, are still read.
                    continue;
                }

                // A child with this looked-up prefix and local name is treated as a wrapper and
                // scanned recursively into the same schema. This lets the containers sit one or
                // more levels deeper.
                if (item.Prefix == StringTable5.Lookup(-844225232) && item.LocalName == StringTable5.Lookup(-844764663))
                {
                    ReadSchemaContent(item, schema);
                }
            }
        }

        /// <summary>
        /// Builds an element from a looked-up prefix, local name and namespace. One attribute in
        /// that namespace is appended without its value being set; callers add further attributes.
        /// </summary>
        internal static XmlElement CreateRdfDescriptionElement(XmlDocument document)
        {
            XmlElement xmlElement = document.CreateElement(StringTable5.Lookup(-844225232), StringTable5.Lookup(-844764663), StringTable5.Lookup(-844225082));
            XmlAttribute xmlAttribute = document.CreateAttribute(StringTable5.Lookup(-844225232), StringTable5.Lookup(-844939767), StringTable5.Lookup(-844225082));
            xmlElement.Attributes.Append(xmlAttribute);
            return xmlElement;
        }

        /// <summary>
        /// Starts from CreateRdfDescriptionElement and adds five unprefixed attributes with
        /// looked-up names and values. Two of the values are the same lookups used as namespace
        /// URIs for the schema-description elements and for the value-type child elements.
        /// </summary>
        internal static XmlElement CreateSchemaRootElement(XmlDocument document)
        {
            XmlElement xmlElement = CreateRdfDescriptionElement(document);
            XmlAttribute xmlAttribute = document.CreateAttribute(StringTable5.Lookup(-844420502));
            xmlAttribute.Value = StringTable5.Lookup(-844121970);
            XmlAttribute xmlAttribute2 = document.CreateAttribute(StringTable5.Lookup(-844420608));
            xmlAttribute2.Value = StringTable5.Lookup(-844358065);
            XmlAttribute xmlAttribute3 = document.CreateAttribute(StringTable5.Lookup(-844420583));
            xmlAttribute3.Value = StringTable5.Lookup(-844358142);
            XmlAttribute xmlAttribute4 = document.CreateAttribute(StringTable5.Lookup(-844420560));
            xmlAttribute4.Value = StringTable5.Lookup(-844420405);
            XmlAttribute xmlAttribute5 = document.CreateAttribute(StringTable5.Lookup(-844420365));
            xmlAttribute5.Value = StringTable5.Lookup(-844420900);
            xmlElement.Attributes.Append(xmlAttribute);
            xmlElement.Attributes.Append(xmlAttribute2);
            xmlElement.Attributes.Append(xmlAttribute3);
            xmlElement.Attributes.Append(xmlAttribute4);
            xmlElement.Attributes.Append(xmlAttribute5);
            return xmlElement;
        }
    }
}
