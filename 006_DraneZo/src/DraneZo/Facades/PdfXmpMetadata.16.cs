using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DraneZo.Facades
{
    /// <summary>
    /// Facade that forwards every dictionary operation to Document.Metadata. Nearly every member
    /// calls AssertDocument before it touches the metadata.
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string,XmpValue>
    {
        #region Methods

        /// <summary>
        /// The prefix is registered only when it is not yet bound. An existing binding is kept, so
        /// a later call that gives a different URI for the same prefix changes nothing.
        /// </summary>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            this.AssertDocument();
            if (this.Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                this.Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
        }

        /// <summary>
        /// Registers XMP metadata namespace URI by it's prefix. If namespace URI for the prefix already present, it does nothing.
        /// </summary>
        /// <param name="prefix">Metadata namespace prefix.</param>
        /// <param name="namespaceURI">Metadata namespace URI.</param>
        /// <param name="schemaDescription">Metadata namespace description.</param>
        private void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaDescription)
        {
            this.AssertDocument();
            if (this.Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                this.Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
        }

        /// <summary>
        /// Returns the namespace URI for given prefix.
        /// </summary>
        /// <param name="prefix">Prefix string.</param>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            this.AssertDocument();
            return this.Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>
        /// Returns the prefix for given namespace.
        /// </summary>
        /// <param name="namespaceURI">Namespace URI string.</param>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            this.AssertDocument();
            return this.Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// Add metadata property.
        /// </summary>
        /// <param name="key">Key. See <seealso cref="DefaultMetadataProperties"/>.</param>
        /// <param name="value">Metadata value.</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            this.AssertDocument();
            // Enum keys map to "xmp:" names, so the xmp prefix is bound before the entry is added.
            // If the prefix is already bound, this step does nothing.
            this.RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
            this.Document.Metadata.Add(this.XMPNameFromEnum(key), value);
        }

        /// <summary>
        /// Add PDF-A extension schema.
        /// </summary>
        /// <param name="xmpPdfAExtensionObject">Extension property.</param>
        /// <param name="namespacePrefix">Extension namespace prefix. Same prefix as in <seealso cref="XmpPdfAExtensionProperty.NameSpacePrefix"/>.</param>
        /// <param name="namespaceUri">Extension namespace URI. Same URI as in <seealso cref="XmpPdfAExtensionProperty.NameSpaceURI" />.</param>
        /// <param name="schemaDescription">Extension namespace description.</param>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            // Both arguments are checked before AssertDocument, so an argument error is reported
            // before the document is checked.
            if (string.IsNullOrEmpty(namespacePrefix))
                throw new ArgumentNullException("Namespace prefix is null, empty or consists only from white spaces");

            if (string.IsNullOrEmpty(namespaceUri))
                throw new ArgumentNullException("Namespace uri is null, empty or consists only from white spaces");

            this.AssertDocument();
            // The namespace is registered before the add, so the prefix is bound when the
            // extension object is stored under that prefix as its key.
            this.RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
            this.Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        /// <summary>
        /// Clears metadata.
        /// </summary>
        public void Clear()
        {
            this.AssertDocument();
            this.Document.Metadata.Clear();
        }

        /// <summary>
        /// Remove metadata by property.
        /// </summary>
        /// <param name="key">Key. <seealso cref="DefaultMetadataProperties"/></param>
        public void Remove(DefaultMetadataProperties key)
        {
            this.AssertDocument();
            this.Document.Metadata.Remove(this.XMPNameFromEnum(key));
        }
        #region IDictionary Interface Implementations

        /// <summary>
        /// Add metadata property.
        /// </summary>
        public void Add(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();        
            // Unlike the enum overloads, this adds no namespace. The key goes to the metadata
            // exactly as given.
            Document.Metadata.Add(item);
        }

        /// <summary>
        /// Add metadata property.
        /// </summary>
        /// <param name="key">Key. See <seealso cref="DefaultMetadataProperties"/>.</param>
        /// <param name="value">Metadata value.</param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Adds metadata property.
        /// </summary>
        /// <param name="key">Property key.</param>
        /// <param name="value">Property value.</param>
        public void Add(string key, object value)
        {
            AssertDocument();
            // An arbitrary value is wrapped in an XmpValue, so this overload and the XmpValue
            // overload store the same kind of entry.
            Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>
        /// Checks if metadata with specified key is set.
        /// </summary>
        /// <param name="key">Property key.</param>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);            
        }

        /// <summary>
        /// Checks if specified property exists in metadata.
        /// </summary>
        /// <param name="property">Default metadata property. See <seealso cref="DefaultMetadataProperties"/>.</param>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(this.XMPNameFromEnum(property));
        }

        /// <summary>
        /// The enumerator comes straight from the underlying metadata collection.
        /// </summary>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Returns all defined metadata property keys. 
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
        /// Removes metadata defined by <seealso cref="DefaultMetadataProperties.Key">Key</seealso>
        /// </summary>
        /// <param name="key">Key.</param>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>
        /// PDF-A extension fields.
        /// </summary>
        public IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
        {
            get
            {
                AssertDocument();
                return Document.Metadata.ExtensionFields;
            }
        }

        public ICollection<XmpValue> Values
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Values;
            }
        }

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

        public bool IsFixedSize => false;
 
        public bool IsReadOnly => false;
 
        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            AssertDocument();
            Document.Metadata.CopyTo(array, index);
        }

        /// <summary>
        /// Count of all metadata properties.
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
        /// No locking is done here. SyncRoot is only this facade instance, and nothing in this
        /// class locks on it.
        /// </summary>
        public bool IsSynchronized => false;
 
        public object SyncRoot => this;

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }
        /// <summary>
        /// The setter binds the xmp prefix first because enum keys map to "xmp:" names. The getter
        /// only reads.
        /// </summary>
        public XmpValue this[DefaultMetadataProperties key] {
            get => Document.Metadata[XMPNameFromEnum(key)];
            set {
                RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
                Document.Metadata[XMPNameFromEnum(key)] = value;
            }
        }

        /// <summary>
        /// Each listed member maps to "xmp:" plus its name, for example CreateDate becomes
        /// "xmp:CreateDate".
        /// </summary>
        private string XMPNameFromEnum(DefaultMetadataProperties key)
        {
            var xmpName = string.Empty;

            switch (key)
            {
                case DefaultMetadataProperties.Advisory:
                    xmpName = "xmp:Advisory";
                    break;
                case DefaultMetadataProperties.BaseURL:
                    xmpName = "xmp:BaseURL";
                    break;
                case DefaultMetadataProperties.CreateDate:
                    xmpName = "xmp:CreateDate";
                    break;
                case DefaultMetadataProperties.CreatorTool:
                    xmpName = "xmp:CreatorTool";
                    break;
                case DefaultMetadataProperties.Identifier:
                    xmpName = "xmp:Identifier";
                    break;
                case DefaultMetadataProperties.MetadataDate:
                    xmpName = "xmp:MetadataDate";
                    break;
                case DefaultMetadataProperties.ModifyDate:
                    xmpName = "xmp:ModifyDate";
                    break;
                case DefaultMetadataProperties.Nickname:
                    xmpName = "xmp:Nickname";
                    break;
                case DefaultMetadataProperties.Thumbnails:
                    xmpName = "xmp:Thumbnails";
                    break;
                default:
                    // An unlisted member keeps its bare enum name with no prefix, so it is not
                    // placed in the xmp namespace.
                    xmpName = key.ToString();
                    break;
            }

            return xmpName;
        }

        #endregion
        /// <summary>
        /// Returns raw ByteArray structured as whole XMP packet
        /// <note>XMP packet ends with 2032 empty character sequences but they "AREN\'T" included in this Byte Array</note>
        /// </summary>
        public byte[] GetXmpMetadata()
        {
            // Returns the whole packet as bytes. When the document has no XMP stream, the result
            // is an empty array, not null.
            this.AssertDocument();
            using (var outStream = new MemoryStream())
            using (var stream = this.Document.GetXmpMetadata())
            {
                if (stream != null)
                {
                    var inputStream = stream.GetMemoryStream();
                    // The stream is copied in chunks. The buffer size only changes how many reads
                    // are needed.
                    var buffer = new byte[65336];
                    int bytesRead;
                    while ((bytesRead = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        outStream.Write(buffer, 0, bytesRead);
                    }
                }

                // ToArray copies the bytes out before either stream is disposed by the using
                // blocks.
                return outStream.ToArray();
            }
        }

        /// <summary>
        /// Returns specific XMP metadata with specified name. e.g: GetXmpMetadata("x:xmpmeta")
        /// </summary>
        /// <param name="name"></param>
        public byte[] GetXmpMetadata(string name)
        {
            // The name is matched against qualified tag names, so it must carry the prefix, as in
            // "x:xmpmeta".
            this.AssertDocument();
            using (var metadataStreamOfBytes = this.Document.GetXmpMetadata())
            {
                if (metadataStreamOfBytes == null)
                    return new byte[0];

                var doc = new XmpXmlDocument();
                // With a null resolver, external resources named in the packet are not fetched
                // while it loads.
                doc.XmlResolver = null;
                doc.Load(metadataStreamOfBytes.GetMemoryStream());

                // Every matching element is written in document order, one after another. If
                // nothing matches, nothing is written.
                var nodeList = doc.GetElementsByTagName(name);
                using (var memoryStream = new MemoryStream())
                {                  
                        XmlWriter xmlWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.ASCII);
                        for (int e = 0; e < nodeList.Count; e++)
                        {
                            nodeList.Item(e).WriteTo(xmlWriter);
                        }

                        // Closing flushes the writer. Without it, buffered output could be missing
                        // from the array. ToArray still works on the closed MemoryStream.
                        xmlWriter.Close();

                    return memoryStream.ToArray();
                }
            }
		}

		public bool ContainsKey(string key)
		{
			AssertDocument();
			return Document.Metadata.ContainsKey(key);
		}

		public bool TryGetValue(string key, out XmpValue value)
		{
			AssertDocument();
			return Document.Metadata.TryGetValue(key, out value);
		}

		public bool Contains(KeyValuePair<string, XmpValue> item)
		{
			AssertDocument();
			return Document.Metadata.Contains(item);
		}

		public bool Remove(KeyValuePair<string, XmpValue> item)
		{
			AssertDocument();
			return Document.Metadata.Remove(item);
		}

		#endregion
	}
}
