using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace DraneZo.Facades
{

    /// <summary>
    /// Provides XMP related metadata functionality.
    /// <code><![CDATA[
    /// using (PdfXmpMetadata facade = new PdfXmpMetadata(document))
    ///     facade.Add(DefaultMetadataProperties.CreatorTool, new XmpValue("asdf"));
    /// ]]></code>
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade,
        IDictionary<string,XmpValue>
    {
        #region Functions of IDictionary

        /// <summary>
        /// Registers namespace.
        /// </summary>
        /// <param name="prefix">Prefix used for namespaceURI.</param>
        /// <param name="namespaceURI">Namespace URI.</param>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            // A prefix that is already registered keeps its first URI, so a later call with the
            // same prefix and a different URI changes nothing and raises no error.
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
        }

        /// <summary>
        /// Follows the same first-wins rule as RegisterNamespaceURI, and also records the schema
        /// description when the prefix is new.
        /// </summary>
        private void registerNamespaceUri(string prefix, string namespaceUri, string schemaDescription)
        {
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceUri, schemaDescription);
        }

        /// <summary>
        /// Gets namespace URI by prefix.
        /// </summary>
        /// <param name="prefix"><see cref="string"/> value. Prefix used for namespaceURI.</param>
        /// <returns>The namespace URI.</returns>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>
        /// Gets prefix by namespace URI.
        /// </summary>
        /// <param name="namespaceURI"><see cref="string"/> value. Namespace URI.</param>
        /// <returns>Prefix used for namespaceURI.</returns>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// Adds namespaces registered before and new value and to container.
        /// </summary>
        /// <param name="key"><see cref="DefaultMetadataProperties"/> value. Unique key.</param>
        /// <param name="value"><see cref="XmpValue"/> value. Metadata value</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();

            //register namespaces
            RegisterNamespaceURI(Metadata.XapPrefix, Metadata.XapNamespace);
            Document.Metadata.Add(ToMetadataKey(key), value);
        }

        
        /// <summary>
        /// Method registers namespace in Document.Metadata collection and
        /// adds custom schema, to XMP header.
        /// </summary>
        /// <param name="xmpPdfAExtensionObject">Custom schema provided by user.</param>
        /// <param name="namespacePrefix">A registered namespace prefix.</param>
        /// <param name="namespaceUri">Namespace Uri.</param>
        /// <param name="schemaDescription">Description of namespace.</param>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, 
            string namespaceUri, string schemaDescription)
        {
            // Both checks run before AssertDocument, so bad arguments are reported even when no
            // document is bound. An empty string also raises ArgumentNullException, not
            // ArgumentException.
            if (String.IsNullOrEmpty(namespacePrefix))
                throw new ArgumentNullException("namespacePrefix");
            if (String.IsNullOrEmpty(namespaceUri))
                throw new ArgumentNullException("namespaceUri");

            AssertDocument();

            //register namespaces; 
            registerNamespaceUri(namespacePrefix, namespaceUri, schemaDescription);
            // The schema is keyed by the namespace prefix, not by a property name.
            Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        /// <summary>
        /// Clears metadata collection.
        /// </summary>
        public void Clear()
        {
            AssertDocument();
            Document.Metadata.Clear();
        }
        /// <summary>
        /// Removes metadata by key.
        /// </summary>
        /// <param name="key"><see cref="DefaultMetadataProperties"/>value. Unique key.</param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();
            Document.Metadata.Remove(ToMetadataKey(key));
        }
        /// <summary>
        /// Adds a new value to metadata collection.
        /// </summary>
        /// <param name="key"><see cref="string"/>value. Unique key.</param>
        /// <param name="value"><see cref="XmpValue"/>value.Metadata value.</param>
        public void Add(string key, XmpValue value)
        {
            // Unlike the enum overload, this registers no namespace. The key is passed through
            // exactly as given.
            AssertDocument();
            Document.Metadata.Add(key, value);
        }
        /// <summary>
        /// Adds a new value to metadata collection.
        /// </summary>
        /// <param name="key"><see cref="string"/>value. Unique key.</param>
        /// <param name="value"><see cref="object"/> value.Metadata value.</param>
        public void Add(string key, object value)
        {
            AssertDocument();
            // Any object is wrapped in a new XmpValue before it is stored.
            Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>
        /// Determines whether containes metadata by key.
        /// </summary>
        /// <param name="key"><see cref="string"/> value. Unique key.</param>
        /// <returns>The result of containment.</returns>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }
        /// <summary>
        /// Determines whether containes metadata by key.
        /// </summary>
        /// <param name="property"><see cref="DefaultMetadataProperties"/> value. Unique key.</param>
        /// <returns>The result of containment.</returns>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(ToMetadataKey(property));
        }
        /// <summary>
        /// Gets enumerator for metadata.
        /// </summary>
        /// <returns><see cref="IEnumerator{T}"/> value. Instance of enumerator.</returns>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }
        /// <summary>
        /// Gets collection of keys.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Keys;
            }
        }
        /// <summary>
        /// Removes metadata by key.
        /// </summary>
        /// <param name="key"><see cref="string"/> value. Unique key.</param>
        /// <returns>The result of operation. <see langword="true"/> - metadata was removed successfully.</returns>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>
        /// Gets extension schemas of Metadata collection.
        /// </summary>
        public IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
        {
            get
            {
                AssertDocument();
                return Document.Metadata.ExtensionFields;
            }
        }

        /// <summary>
        /// Gets collection of values associated with corresponding keys.
        /// </summary>
        public ICollection<XmpValue> Values
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Values;
            }
        }
        /// <summary>
        /// Gets/sets item in metadata collection by key.
        /// </summary>
        /// <param name="key"><see cref="string"/> value. Unique key.</param>
        /// <returns><see cref="XmpValue"/> value. Metadata value.</returns>
        public XmpValue this[string key]
        {
            get
            {
                AssertDocument();
                return Document.Metadata[key];
            }
            set
            {
                AssertDocument();
                Document.Metadata[key] = value;
            }
        }

        #endregion

        #region Functions of ICollection
        /// <summary>
        /// Gets whether metadata is set with fixed size.
        /// </summary>
        public bool IsFixedSize
        {
            // The collection grows and shrinks through Add, Remove and Clear.
            get { return false; }
        }

        /// <summary>
        /// Gets whether metadata is set as read only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }
        /// <summary>
        /// Copies Metadata to a new object.
        /// </summary>
        /// <param name="array">Destination instance.</param>
        /// <param name="index">Destination index.</param>
        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            AssertDocument();
            Document.Metadata.CopyTo(array, index);
        }
        /// <summary>
        /// Gets number of items in metadata collection.
        /// </summary>
        public int Count
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Count;
            }
        }
        /// <summary>
        /// Gets whether access to internal collection of metadata container is synchronized one.
        /// </summary>
        public bool IsSynchronized
        {
            // Access is not synchronized. Callers sharing the facade across threads must lock on
            // SyncRoot themselves.
            get { return false; }
        }
        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot
        {
            // SyncRoot returns the facade itself, so locking on SyncRoot and locking on the facade
            // use the same monitor.
            get { return this; }
        }

        #endregion

        #region Functions of IEnumerable

        /// <summary>
        /// Gets enumerator for metadata.
        /// </summary>
        /// <returns><see cref="IEnumerator"/> value. Instance of enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }
        #endregion
        #region Functions of IDictionary
        /// <summary>
        /// Gets/sets item in metadata collection by key.
        /// </summary>
        /// <param name="key"><see cref="DefaultMetadataProperties"/> value. Metadata key.</param>
        /// <returns><see cref="XmpValue"/> value. Metadata value.</returns>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get { return Document.Metadata[ToMetadataKey(key)]; }
            set
            {
                // The setter registers the xap prefix exactly as Add(DefaultMetadataProperties,
                // XmpValue) does, so assigning through the indexer and calling Add leave the same
                // namespaces.
                RegisterNamespaceURI(Metadata.XapPrefix, Metadata.XapNamespace);
                Document.Metadata[ToMetadataKey(key)] = value;
            }
        }

        /// <summary>
        /// Maps an enum member to its metadata key constant. Members without a case fall back to
        /// the member's own name, so a member named X becomes the key "X" with no prefix.
        /// </summary>
        private string ToMetadataKey(DefaultMetadataProperties defaultMetadata)
        {
            string result = string.Empty;
            switch (defaultMetadata)
            {
                case DefaultMetadataProperties.Advisory:
                    result = Metadata.XapAdvisory;
                    break;
                case DefaultMetadataProperties.BaseURL:
                    result = Metadata.XapBaseURL;
                    break;
                case DefaultMetadataProperties.CreateDate:
                    result = Metadata.XapCreateDate;
                    break;
                case DefaultMetadataProperties.CreatorTool:
                    result = Metadata.XapCreatorTool;
                    break;
                case DefaultMetadataProperties.Identifier:
                    result = Metadata.Identifier;
                    break;
                case DefaultMetadataProperties.MetadataDate:
                    result = Metadata.MetadataDate;
                    break;
                case DefaultMetadataProperties.ModifyDate:
                    result = Metadata.XapModifyDate;
                    break;
                case DefaultMetadataProperties.Nickname:
                    result = Metadata.Nickname;
                    break;
                case DefaultMetadataProperties.Thumbnails:
                    result = Metadata.XapThumbnails;
                    break;
                default:
                    // This fallback keeps a newly added enum member usable without a new case. Its
                    // key will be the bare name, not a constant.
                    result = defaultMetadata.ToString();
                    break;
            }
            return result;
        }
        #endregion Functions of IDictionary

        #region ExtensionFunctions

        /// <summary>
        /// Extracts XMP data from Pdf.
        /// </summary>
        /// <returns>XMP data as byte array.</returns>
        public byte[] GetXmpMetadata()
        {
            // Returns an empty array when ExportToXmp returns null, not null.
            AssertDocument();
            using (MemoryStream ms = new MemoryStream())
            {
                using (var doc = Document.ExportToXmp())
                {
                    if (doc != null)
                    {
                        Stream memoryStream = doc.OpenRead();
                        // 64 * 1024 - 200 = 65336 bytes. This only sets the copy chunk size; the
                        // bytes copied are the same for any positive size.
                        byte[] buffer = new byte[64 * 1024 - 200];
                        int read;
                        // Read returning 0 marks end of stream. A short read is copied using only
                        // its read count.
                        while ((read = memoryStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            ms.Write(buffer, 0, read);
                        }
                    }
                }
                return ms.ToArray();
            }
        }
        /// <summary>
        /// Gets xmp metadata for current PDF
        /// </summary>
        /// <param name="name">xmp packet name</param>
        /// <returns>xmp packet as byte array</returns>
        public byte[] GetXmpMetadata(string name)
        {
            // Writes every element whose tag name equals name, in the order returned. With no
            // match, the result is an empty array.
            AssertDocument();
            using (var doc = Document.ExportToXmp())
            {
                if (doc == null)
                    return new byte[0];
                XmpXmlDocument xmlDoc = new XmpXmlDocument();
                xmlDoc.Load(doc.OpenRead());
                XmlNodeList nodes = xmlDoc.GetElementsByTagName(name);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // Output is written with ASCII encoding.
                    XmlWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.ASCII);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        nodes.Item(i).WriteTo(xmlWriter);
                    }
                    // Close flushes the writer's buffered output into memoryStream. ToArray must
                    // come after it, or the trailing data is lost. ToArray still works after the
                    // stream is closed.
                    xmlWriter.Close();
                    return memoryStream.ToArray();
                }
            }
        }
        #endregion

        #region IDictionary<string,XmpValue> Members


        /// <summary>
        /// Forwards directly to Metadata, with no namespace registration.
        /// </summary>
        public bool ContainsKey(string key)
        {
            AssertDocument();
            return Document.Metadata.ContainsKey(key);
        }

        /// <summary>
        /// Gets value by key.
        /// </summary>
        /// <param name="key"><see cref="string"/> value. Unique key.</param>
        /// <param name="value"><see cref="XmpValue"/> output value. Metadata value.</param>
        /// <returns>Whether value is found by key.</returns>
        public bool TryGetValue(string key, out XmpValue value)
        {
            AssertDocument();
            return Document.Metadata.TryGetValue(key, out value);
        }

        /// <summary>
        /// Adding a pair registers no namespace, the same as Add(string, XmpValue).
        /// </summary>
        public void Add(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            Document.Metadata.Add(item);
        }


        public bool Contains(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Contains(item);
        }


        /// <summary>
        /// Whether the value must also match for removal is decided by Metadata.Remove.
        /// </summary>
        public bool Remove(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Remove(item);
        }

        #endregion
    }
}
