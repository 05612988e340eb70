namespace GalnoRas.Metadata.Xmp
{
    using System;
    using System.Text;

    /// <summary>
    /// Provides a simple wrapper to access RDF namespaces 
    /// used into a XMP packet.
    /// </summary>
    /// <version>1.0.0.0</version>
    public sealed class XmpRdfRoot : XmpElementBase, IXmlValue
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpRdfRoot" /> class.
        /// </summary>
        /// <version>1.0.0.0</version>
        public XmpRdfRoot()
        {
            // Every root starts with the rdf namespace declared, so the serialized root always
            // carries at least one xmlns attribute.
            RegisterNamespaceUri(CommonNamespaces.RdfPrefix, Namespaces.Rdf);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers the specified namespace URI with the specified prefix.
        /// </summary>
        /// <param name="prefix">Prefix for the specified namespace.</param>
        /// <param name="namespaceUri">Namespace to register.</param>
        /// <exception cref="ArgumentNullException"><paramref name="prefix" /> is null or empty.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="namespaceUri" /> is null or empty.</exception>
        /// <version>1.0.0.0</version>
        public void RegisterNamespaceUri(string prefix, string namespaceUri)
        {
            if (string.IsNullOrEmpty(prefix))
            {
                throw new ArgumentNullException("prefix", "Prefix cannot be null.");
            }
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri", "Namespace URI cannot be null.");
            }
            // The attribute name is XmlNs, a colon, then the prefix; GetNamespaceUri builds the
            // same name to look it up.
            var att = CommonNamespaces.XmlNs + ":" + prefix;
            AddAttribute(att, namespaceUri);
        }

        /// <summary>
        /// Gets the namespace URI of the element that represents the given prefix.
        /// If no prefix is found, null is returned.
        /// </summary>
        /// <param name="prefix">Prefix for the specified namespace.</param>
        /// <returns>The namespace represented by the given prefix.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="prefix" /> is null or empty.</exception>
        /// <version>1.0.0.0</version>
        public string GetNamespaceUri(string prefix)
        {
            if (string.IsNullOrEmpty(prefix))
            {
                throw new ArgumentNullException("prefix", "Prefix cannot be null.");
            }
            var att = CommonNamespaces.XmlNs + ":" + prefix;
            return GetAttribute(att);
        }

        /// <summary>
        /// Gets the prefix of the element with the given namespace URI.
        /// If namespace doesn't exists, return value is null.
        /// </summary>
        /// <param name="namespaceUri">Namespace URI.</param>
        /// <returns>Prefix of the namespace.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="namespaceUri" /> is null or empty.</exception>
        /// <version>1.0.0.0</version>
        public string GetPrefix(string namespaceUri)
        {
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri", "Namespace URI cannot be null.");
            }
            foreach (var pair in attributes)
            {
                // The comparison ignores case, and the first matching attribute wins.
                if (pair.Value.Equals(namespaceUri, StringComparison.OrdinalIgnoreCase))
                {
                    var marker = CommonNamespaces.XmlNs + ":";
                    return pair.Key.StartsWith(marker, StringComparison.Ordinal) ? pair.Key.Substring(marker.Length) : pair.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets XML representation of <see cref="XmpRdfRoot" />.
        /// </summary>
        /// <returns>The string XML value.</returns>
        /// <version>1.0.0.0</version>
        public string GetXmlValue()
        {
            var sb = new StringBuilder();
            sb.Append('\n');
            // Attribute values go into the output unescaped.
            sb.AppendFormat("<{0}", CommonProcessingInstructions.ROOT_RDF);
            foreach (var pair in attributes)
            {
                sb.AppendFormat(" {0}=\"{1}\"", pair.Key, pair.Value);
            }
            sb.Append(">");
            sb.Append('\n');
            // The "{0}" is left as a literal placeholder for XmpPacketWrapper.GetXmpString to
            // fill. AppendLine ends it with Environment.NewLine, while the other breaks here are
            // '\n'.
            sb.AppendLine("{0}");
            sb.AppendFormat("</{0}>", CommonProcessingInstructions.ROOT_RDF);
            return sb.ToString();
        }

        #endregion
    }
}
