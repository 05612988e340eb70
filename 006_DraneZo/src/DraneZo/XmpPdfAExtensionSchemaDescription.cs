/*
 * Holds a schema's prefix, namespace URI and optional description text, checks them on
 * construction, and converts them to and from XML. ParseDescription reads them from element
 * children or from attributes of a nested element. GetXml writes them back as child elements,
 * which XmpPdfAExtensionSchema.GetSchemaXml places at the start of a schema.
 */
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Schema Name and Description annotate each schema.
    /// </summary>
    public class XmpPdfAExtensionSchemaDescription
    {
        private readonly string prefix;

        private readonly string namespaceUri;

        private readonly string description;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionSchemaDescription"/> class.
        /// </summary>
        /// <param name="prefix">Schema prefix.</param>
        /// <param name="namespaceURI">Namespace URI.</param>
        /// <param name="description">Description.</param>
        public XmpPdfAExtensionSchemaDescription(string prefix, string namespaceURI, string description)
        {
            // A null or empty prefix or namespace URI throws ArgumentOutOfRangeException, so every
            // instance has both. The description may be null or empty.
            if (string.IsNullOrEmpty(prefix))
            {
                throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844420467));
            }

            if (string.IsNullOrEmpty(namespaceURI))
            {
                throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844420462));
            }

            this.prefix = prefix;
            namespaceUri = namespaceURI;
            this.description = description;
        }

        /// <summary>
        /// Gets the schema prefix.
        /// </summary>
        public string Prefix => prefix;

        /// <summary>
        /// Gets namespace URK.
        /// </summary>
        public string NamespaceURI => namespaceUri;

        /// <summary>
        /// Gets schema description.
        /// </summary>
        public string Description => description;

        internal static XmpPdfAExtensionSchemaDescription ParseDescription(XmlNode node)
        {
            string text = string.Empty;
            string text2 = string.Empty;
            string text3 = string.Empty;
            // Reads children in order and stops at the first child that matches none of the
            // recognized names, so recognized entries after an unknown one are ignored. A later
            // entry overwrites an earlier one for the same value.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName == StringTable5.Lookup(-844420441))
                {
                    text2 = childNode.InnerText;
                    continue;
                }

                if (childNode.LocalName == StringTable5.Lookup(-845013577))
                {
                    text3 = childNode.InnerText;
                    continue;
                }

                if (childNode.LocalName == StringTable5.Lookup(-845011092))
                {
                    text = childNode.InnerText;
                    continue;
                }

                // A child with this local name carries the values as attributes instead of child
                // elements. The attribute names are the same lookups that GetXml uses as element
                // names.
                if (childNode.LocalName == StringTable5.Lookup(-844764663) && childNode.Attributes != null)
                {
                    XmlAttribute xmlAttribute = childNode.Attributes[StringTable5.Lookup(-844420438)];
                    if (xmlAttribute != null)
                    {
                        text = xmlAttribute.Value;
                    }

                    xmlAttribute = childNode.Attributes[StringTable5.Lookup(-844420286)];
                    if (xmlAttribute != null)
                    {
                        text3 = xmlAttribute.Value;
                    }

                    xmlAttribute = childNode.Attributes[StringTable5.Lookup(-844420252)];
                    if (xmlAttribute != null)
                    {
                        text2 = xmlAttribute.Value;
                    }
                }
                else
                {
                    break;
                }
            }

            // Any value still empty here makes the constructor throw, so a node without a prefix
            // or namespace URI raises ArgumentOutOfRangeException rather than returning null.
            return new XmpPdfAExtensionSchemaDescription(text, text3, text2);
        }

        /// <summary>
        /// Gets xml representation of the element.
        /// </summary>
        /// <param name="xmlDocument">Document for creating of xmlNodes.</param>
        /// <returns>List of xml.</returns>
        public List<XmlElement> GetXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new System.ArgumentNullException(StringTable5.Lookup(-844420228));
            }

            List<XmlElement> list = new List<XmlElement>();
            // The description element is left out when the text is null or empty. The output is
            // therefore two or three elements, in the order description, namespace URI, prefix.
            if (!string.IsNullOrEmpty(description))
            {
                XmlElement xmlElement = xmlDocument.CreateElement(StringTable5.Lookup(-844420252), StringTable5.Lookup(-844358065));
                xmlElement.InnerText = description;
                list.Add(xmlElement);
            }

            XmlElement xmlElement2 = xmlDocument.CreateElement(StringTable5.Lookup(-844420286), StringTable5.Lookup(-844358065));
            xmlElement2.InnerText = namespaceUri;
            list.Add(xmlElement2);
            XmlElement xmlElement3 = xmlDocument.CreateElement(StringTable5.Lookup(-844420438), StringTable5.Lookup(-844358065));
            xmlElement3.InnerText = prefix;
            list.Add(xmlElement3);
            return list;
        }
    }
}
