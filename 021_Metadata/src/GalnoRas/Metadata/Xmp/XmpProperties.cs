namespace GalnoRas.Metadata.Xmp
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using MetadataProperties;

    /// <summary>
    /// Provides a simple wrapper of XMP packet.
    /// </summary>
    /// <version>1.0.0.0</version>
    public sealed class XmpProperties : IEnumerable<KeyValuePair<string, XmpNodeView>>
    {
        #region Attributes

        /// <summary>
        /// Keys from every package share one dictionary, so a key that appears in two packages
        /// makes Add throw ArgumentException while parsing.
        /// </summary>
        private readonly Dictionary<string, XmpNodeView> nodes;

        /// <summary>
        /// Maps namespace URI to prefix. The default comparer is case-sensitive, unlike the
        /// case-insensitive package lookup.
        /// </summary>
        private readonly Dictionary<string, string> namespaces;

        /// <summary>
        /// Null when built with the parameterless constructor; the view then stays empty.
        /// </summary>
        private readonly XmpPacketWrapper packet;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpProperties" /> class.
        /// </summary>
        /// <version>1.0.0.0</version>
        public XmpProperties()
        {
            nodes = new Dictionary<string, XmpNodeView>();
            namespaces = new Dictionary<string, string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpProperties" /> class.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <exception cref="ArgumentNullException"><paramref name="packet" /> is null.</exception>
        /// <version>1.0.0.0</version>
        internal XmpProperties(XmpPacketWrapper packet) : this()
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }
            this.packet = packet;
            // The view is filled once here, so later edits to the packet do not show up in it.
            ParsePacket();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets number of defined properties.
        /// </summary>
        /// <version>1.0.0.0</version>
        public int Count
        {
            get { return nodes.Count; }
        }

        /// <summary>
        /// Gets collection that holds the keys of stored values into <see cref="XmpPacketWrapper" />.
        /// </summary>
        /// <version>1.0.0.0</version>
        public Dictionary<string, XmpNodeView>.KeyCollection Keys
        {
            get { return nodes.Keys; }
        }

        /// <summary>
        /// Gets collection that holds the namespaces used into current <see cref="XmpPacketWrapper" />
        /// and their respective prefixes, where key is the namespace and value is the namespace prefix.
        /// </summary>
        /// <version>1.0.0.0</version>
        public Dictionary<string, string>.KeyCollection Namespaces
        {
            get { return namespaces.Keys; }
        }

        /// <summary>
        /// Gets <see cref="XmpNodeView" /> with the specified key. If key is not found, null will be returned.
        /// </summary>
        /// <param name="xmpKey">Key of needed <see cref="XmpNodeView" />.</param>
        /// <returns>Type of <see cref="XmpNodeView" />.</returns>
        /// <version>1.0.0.0</version>
        public XmpNodeView this[string xmpKey]
        {
            get
            {
                // An empty key is rejected with ArgumentNullException as well as a null one.
                if (string.IsNullOrEmpty(xmpKey))
                {
                    throw new ArgumentNullException("xmpKey", "Key can not be null.");
                }
                if (!nodes.ContainsKey(xmpKey))
                {
                    return null;
                }
                return nodes[xmpKey];
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether <see cref="XmpProperties" /> contains specific key.
        /// </summary>
        /// <param name="xmpKey">Key to check.</param>
        /// <returns>True if contains otherwise false.</returns>
        /// <version>1.0.0.0</version>
        public bool ContainsKey(string xmpKey)
        {
            if (string.IsNullOrEmpty(xmpKey))
            {
                throw new ArgumentNullException("xmpKey");
            }
            return nodes.ContainsKey(xmpKey);
        }

        /// <summary>
        /// Determines whether <see cref="XmpProperties" /> contains specified
        /// namespace.
        /// </summary>
        /// <param name="namespaceUri">Namespace.</param>
        /// <exception cref="ArgumentNullException"><paramref name="namespaceUri" /> is null or empty.</exception>
        /// <version>1.0.0.0</version>
        public bool ContainsNamespace(string namespaceUri)
        {
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri");
            }
            return namespaces.ContainsKey(namespaceUri);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="Dictionary" /> enumerator that can be used to iterate through the collection.</returns>
        /// <version>1.0.0.0</version>
        public IEnumerator<KeyValuePair<string, XmpNodeView>> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="IEnumerator" /> object that can be used to iterate through the collection.</returns>
        /// <version>1.0.0.0</version>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Parses the XMP packet and initializes <see cref="XmpProperties" />.
        /// </summary>
        /// <version>1.0.0.0</version>
        private void ParsePacket()
        {
            foreach (var package in packet.Packages)
            {
                // When a URI repeats, the first prefix seen is kept.
                if (!namespaces.ContainsKey(package.NamespaceUri))
                {
                    namespaces.Add(package.NamespaceUri, package.Prefix);
                }
                foreach (var pair in package)
                {
                    var type = package.GetNodeType(pair.Key);
                    var xmpValue = package[pair.Key];

                    // Value.
                    var value = xmpValue.GetValue();
                    var originalns = package.NamespaceUri;
                    string valueString = null;
                    if (value != null)
                    {
                        if (value is string[])
                        {
                            // Array.
                            var arr = (string[])value;
                            foreach (var entry in arr)
                            {
                                // Example: {"a", "b"} becomes "a ; b ; ", and the Remove below
                                // drops the final separator, giving "a ; b". An empty array
                                // leaves the value null.
                                valueString += entry + " ; ";
                            }
                            if (valueString != null)
                            {
                                valueString = valueString.Remove(valueString.Length - 3);
                            }
                        }
                        else
                        {
                            // Other
                            valueString = value.ToString();
                        }
                    }

                    // XMP node properties.
                    var viewType = XmpNodeViewType.XmpType;
                    // A plain string value always keeps XmpType, whatever type the node declares.
                    if (!(value is string))
                    {
                        // These are exact Type comparisons, so a derived type matches none of the
                        // branches and stays XmpType.
                        if (type == typeof(Xmp.Types.Complex.XmpComplexType)) // Complex Type.
                        {
                            viewType = XmpNodeViewType.XmpComplexType;

                            if (value is Xmp.Types.Complex.XmpComplexType)
                            {
                                var complexType = (Xmp.Types.Complex.XmpComplexType)value;
                                valueString = complexType.GetXmpRepresentation();
                                // The node reports the complex type's own namespace, not the
                                // package's.
                                originalns = complexType.NamespaceUri;
                            }
                        }
                        else if (type == typeof(Xmp.Types.XmpTypeBase)) // Other Types.
                        {
                            viewType = XmpNodeViewType.XmpComplexType;
                        }
                        else if (type == typeof(XmpArray)) // Array.
                        {
                            viewType = XmpNodeViewType.Array;
                        }
                        else if (type == typeof(LangAlt)) // Lang Alt.
                        {
                            viewType = XmpNodeViewType.LangAlt;
                        }
                    }
                    var nodeView = new XmpNodeView(pair.Key, viewType, valueString, originalns);

                    // A null value yields a node with a null string.
                    nodes.Add(pair.Key, nodeView);
                }
            }
        }

        #endregion
    }
}
