using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents the PDF XMP metadata. Wraps <see cref="T:DraneZo.Metadata" /> so that to have dedicated interface for Facades.
    /// Do not suppose to instantiate this class in user code.
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>, ICollection<KeyValuePair<string, XmpValue>>, IEnumerable<KeyValuePair<string, XmpValue>>, IEnumerable
    {
        /// <summary>Register namespace prefix and uri into metadata.</summary>
        /// <param name="prefix">The desired prefix to use in metadata for given namespace URI</param>
        /// <param name="namespaceURI">The namespace URI.</param>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            // A prefix that is already mapped keeps its existing URI. Registering it again with a
            // different URI changes nothing and raises no error.
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
            }
        }

        /// <summary>
        /// Follows the same rule as the public overload and also passes the schema description
        /// through. The extension-object Add calls it, and there the description may be null.
        /// </summary>
        private void RegisterNamespaceURI(string prefix, string namespaceURI, string description)
        {
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, description);
            }
        }

        /// <summary>Gets the namespace URI by prefix.</summary>
        /// <param name="prefix">The prefix.</param>
        /// <returns>
        ///   <see cref="T:System.String" />
        /// </returns>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>Gets the prefix by namespace URI.</summary>
        /// <param name="namespaceURI">The namespace URI.</param>
        /// <returns>
        ///   <see cref="T:System.String" />
        /// </returns>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>Add the default predefined metadata with xmp value.</summary>
        /// <param name="key">The default metadata property.</param>
        /// <param name="value">The value.</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();
            // The "xmp" prefix is registered before the add so that keys from GetXmpKey carrying
            // that prefix can resolve. This does nothing when the prefix is already mapped.
            RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
            Document.Metadata.Add(GetXmpKey(key), value);
        }

        /// <summary>Add xmp extension object</summary>
        /// <param name="xmpPdfAExtensionObject">XmpPdfAExtensionObject</param>
        /// <param name="namespacePrefix">The xmp namespace prefix</param>
        /// <param name="namespaceUri">The xmp namespace uri</param>
        /// <param name="schemaDescription">The xmp namespace schema. This value is optional (can be null)</param>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            // Both names are checked before AssertDocument, so a missing prefix or URI is reported
            // even without a bound document. An empty string counts as missing and raises
            // ArgumentNullException.
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new ArgumentNullException("namespacePrefix");
            }
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri");
            }
            AssertDocument();
            // The namespace has to exist before the object is stored under its prefix.
            RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
            Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        /// <summary>Clear the metadata.</summary>
        public void Clear()
        {
            AssertDocument();
            Document.Metadata.Clear();
        }

        /// <summary>Remove predefined metadata.</summary>
        /// <param name="key">The metadata property.</param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();
            Document.Metadata.Remove(GetXmpKey(key));
        }

        /// <summary>Update metadata value by key.</summary>
        /// <param name="key">The metadata property key.</param>
        /// <param name="value">The metadata property value.</param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            Document.Metadata.Add(key, value);
        }

        /// <summary>Update metadata value by key.</summary>
        /// <param name="key">The metadata property key.</param>
        /// <param name="value">The metadata property value.</param>
        public void Add(string key, object value)
        {
            AssertDocument();
            // The raw object is wrapped in a new XmpValue. The XmpValue overload stores its
            // argument as given.
            Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>Determines whether the specified key contains key.</summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if the specified key contains key; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }

        /// <summary>Determines whether has specified predefined key.</summary>
        /// <param name="property">The property.</param>
        /// <returns>
        ///   <c>true</c> if the specified property; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(GetXmpKey(property));
        }

        /// <summary>Returns an enumerator.</summary>
        /// <returns>
        ///   <see cref="T:System.Collections.Generic.IEnumerator`1" />
        /// </returns>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>Gets an <see cref="T:System.Collections.Generic.ICollection`1" /> containing the keys of the <see cref="T:System.Collections.Generic.IDictionary`2" />.</summary>
        /// <returns>An <see cref="T:System.Collections.Generic.ICollection`1" /> containing the keys of the object that implements <see cref="T:System.Collections.Generic.IDictionary`2" />.</returns>
        public ICollection<string> Keys
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Keys;
            }
        }

        /// <summary>Removes the value with the specified key.</summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if the value is removed, othrewise <c>false</c>.
        /// </returns>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>Gets an extension field value.</summary>
        /// <value>The extension field names dictionary.</value>
        public IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
        {
            get
            {
                AssertDocument();
                return Document.Metadata.ExtensionFields;
            }
        }

        /// <summary>Returns an <see cref="T:System.Collections.Generic.ICollection`1" /> containing the values in the <see cref="T:System.Collections.Generic.IDictionary`2" />.</summary>
        /// <returns>An <see cref="T:System.Collections.Generic.ICollection`1" /> containing the values in the object that implements <see cref="T:System.Collections.Generic.IDictionary`2" />.</returns>
        public ICollection<XmpValue> Values
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Values;
            }
        }

        /// <summary>Gets or sets the element with the specified key.</summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <see cref="T:DraneZo.XmpValue" />
        /// </returns>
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

        /// <summary>
        /// The facade always reports the metadata as editable and growable.
        /// </summary>
        public bool IsFixedSize => false;

        public bool IsReadOnly => false;

        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            AssertDocument();
            Document.Metadata.CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Count;
            }
        }

        public bool IsSynchronized => false;

        /// <summary>
        /// SyncRoot is this facade, not Document.Metadata.
        /// </summary>
        public object SyncRoot => this;

        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>Gets or sets the element with the specified key.</summary>
        /// <param name="key">The key.</param>
        /// <value>
        ///   <see cref="T:DraneZo.XmpValue" />
        /// </value>
        public XmpValue this[DefaultMetadataProperties key] 
        {
            // Reads use the GetXmpKey key without registering any namespace. Writes first register
            // the "xmp" prefix, as Add does.
            get
            {
                
                return Document.Metadata[GetXmpKey(key)];
            }
            set
            {
                RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
                Document.Metadata[GetXmpKey(key)]=value;
            }
        }

        /// <summary>
        /// Maps a predefined property to the key used by Add, Remove, Contains and the indexer, so
        /// a change here moves all of them to another entry. Every listed case carries the "xmp:"
        /// prefix. Members with no case fall
        /// back to their enum name from ToString().
        /// </summary>
        private string GetXmpKey(DefaultMetadataProperties key)
        {
            string xmpKeyBall = string.Empty;
            switch (key)
            {
                case DefaultMetadataProperties.Advisory:
                    xmpKeyBall = "xmp:Advisory";
                    break;
                case DefaultMetadataProperties.BaseURL:
                    xmpKeyBall = "xmp:BaseURL";
                    break;
                case DefaultMetadataProperties.CreateDate:
                    xmpKeyBall = "xmp:CreateDate";
                    break;
                case DefaultMetadataProperties.CreatorTool:
                    xmpKeyBall = "xmp:CreatorTool";
                    break;
                case DefaultMetadataProperties.Identifier:
                    xmpKeyBall = "xmp:Identifier";
                    break;
                case DefaultMetadataProperties.MetadataDate:
                    xmpKeyBall = "xmp:MetadataDate";
                    break;
                case DefaultMetadataProperties.ModifyDate:
                    xmpKeyBall = "xmp:ModifyDate";
                    break;
                case DefaultMetadataProperties.Nickname:
                    xmpKeyBall = "xmp:Nickname";
                    break;
                case DefaultMetadataProperties.Thumbnails:
                    xmpKeyBall = "xmp:Thumbnails";
                    break;
                default:
                    xmpKeyBall = key.ToString();
                    break;
            }
            return xmpKeyBall;
        }

        /// <summary>
        /// Gets metadata in XML format without root
        /// </summary>
        public byte[] GetXmpMetadata()
        {
            // Returns the raw metadata stream bytes, or an empty array when the document has no
            // metadata stream.
            AssertDocument();

            using (MemoryStream dest = new MemoryStream())
            {
                using (DocumentStream metadata = Document.GetMetadata())
                {
                    if (metadata != null)
                    {
                        Stream src = metadata.ToStream();
                        byte[] buffer = new byte[65336];
                        int read;
                        // Read returns 0 only at the end of the stream. A short read still copies
                        // exactly the bytes read, so the buffer size affects only speed.
                        while ((read = src.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            dest.Write(buffer, 0, read);
                        }
                    }
                }
                // The bytes were already copied into dest, so disposing the DocumentStream first
                // does not affect the result.
                return dest.ToArray();
            }

        }

        /// <summary>
        /// Gets metadata in XML format with root
        /// </summary>
        public byte[] GetXmpMetadata(string name)
        {
            // Writes every element whose qualified tag name equals name, for example "dc:title",
            // in document order. The elements are joined with no enclosing root. No match gives an
            // empty array.
            AssertDocument();
            int i;
            using (DocumentStream metadata = Document.GetMetadata())
            {
                if (metadata == null)
                {
                    return new byte[0];
                }
                XmlMetadataDocument document = new XmlMetadataDocument();
                document.Load(metadata.ToStream());
                XmlNodeList tagList = document.GetElementsByTagName(name);
                using (MemoryStream stream = new MemoryStream())
                {
                    // The output is ASCII-encoded XML.
                    XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.ASCII);
                    for (i = 0; i < tagList.Count; i++)
                    {
                        tagList.Item(i).WriteTo(xmlTextWriter);
                    }
                    // Close flushes the writer's buffered output into the stream and closes it.
                    // ToArray still works on a closed MemoryStream.
                    xmlTextWriter.Close();
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// Check if metadata contains key
        /// </summary>
        public bool ContainsKey(string key)
        {
            AssertDocument();
            return Document.Metadata.ContainsKey(key);
        }

        /// <summary>
        /// Try Get Value
        /// </summary>
        public bool TryGetValue(string key, out XmpValue value)
        {
            AssertDocument();
            return Document.Metadata.TryGetValue(key, out value);
        }

        /// <summary>
        /// Add New property
        /// </summary>
        public void Add(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            Document.Metadata.Add(item);
        }

        /// <summary>
        /// Contains Added property
        /// </summary>
        public bool Contains(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Contains(item);
        }

        /// <summary>
        /// Remove property
        /// </summary>
        public bool Remove(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Remove(item);
        }
    }
}
