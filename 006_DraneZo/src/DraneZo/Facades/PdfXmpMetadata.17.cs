using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Xml;

namespace DraneZo.Facades
{
    /// <summary>
    /// PdfXmpMetadata class represents XMP document-level metadata in PDF format
    /// </summary>
    [SuppressMessage("Design", "CA1063:Implement IDisposable Correctly", Justification = "We add this method just to match an interface(which is obsolete)")]
    [SuppressMessage("Design", "CA1001:Types that own disposable fields should be disposable", Justification = "We do not own disposable fields(there is none at all)")]
    [SuppressMessage("Design", "CA1710:Identifiers should have correct suffix", Justification = "Collection is too deceptive(we are not a collection of same objects)")]
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>
    {
        /// <summary>
        /// Register new namespace
        /// </summary>
        /// <param name="prefix">Namespace prefix</param>
        /// <param name="namespaceURI">Namespace's uri</param>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            // A prefix that is already bound keeps its URI, so a different namespaceURI passed for
            // a used prefix is ignored without an error.
            AssertDocument();

            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
            }
        }

        /// <summary>
        /// Same keep-existing rule as RegisterNamespaceURI, but the schema description is also
        /// passed on with a new prefix.
        /// </summary>
        private void RegisterExtensionNamespace(string prefix, string namespaceURI, string schemaDescription)
        {
            AssertDocument();

            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
            }
        }

        /// <summary>
        /// Get namespace associated with the given prefix
        /// </summary>
        /// <param name="prefix">Prefix to use</param>
        /// <returns>Namespace or null, if it does not exist</returns>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>
        /// Gets a preferred prefix name for a namespace URI.
        /// </summary>
        /// <param name="namespaceURI">The namespace URI.</param>
        /// <returns>Namespace or null, if it does not exist</returns>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// Method for adding a value with a key.
        /// </summary>
        /// <param name="key">Key for adding value with.</param>
        /// <param name="value">Value to add.</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();
            // Names from GetMetadataPropertyName carry the "xmp:" prefix, so the prefix is bound
            // before the value is stored. An existing "xmp" binding is left as it is.
            RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
            Document.Metadata.Add(GetMetadataPropertyName(key), value);
        }

        /// <summary>
        /// Adds the XMP PDF/A extension object.
        /// </summary>
        /// <param name="xmpPdfAExtensionObject">The XMP PDF/A extension object.</param>
        /// <param name="namespacePrefix">The namespace prefix.</param>
        /// <param name="namespaceUri">The namespace URI.</param>
        /// <param name="schemaDescription">The description of PDF/A extension schemar</param>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            // Arguments are checked before AssertDocument, so a null or empty prefix or URI throws
            // even when no document is bound. An empty string also raises ArgumentNullException.
            // schemaDescription is not checked.
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new ArgumentNullException("namespacePrefix");
            }

            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri");
            }

            AssertDocument();
            // The namespace is registered before the object is stored under its prefix.
            RegisterExtensionNamespace(namespacePrefix, namespaceUri, schemaDescription);
            Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        /// <summary>
        /// Clears the metadata.
        /// </summary>
        public void Clear()
        {
            AssertDocument();
            Document.Metadata.Clear();
        }

        /// <summary>
        /// Removes the given key from metadata
        /// </summary>
        /// <param name="key">Key to remove</param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();
            Document.Metadata.Remove(GetMetadataPropertyName(key));
        }

        /// <summary>
        /// Method for adding new value with the key.
        /// </summary>
        /// <param name="key">Key to use.</param>
        /// <param name="value">Value to add.</param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Method for adding new value with the key.
        /// </summary>
        /// <param name="key">Key to use.</param>
        /// <param name="value">Value to add.</param>
        /// <remarks>
        /// This method wraps the value into an <see cref="XmpValue"/> instance.
        /// </remarks>
        public void Add(string key, object value)
        {
            AssertDocument();
            // Any object is wrapped in a new XmpValue. Use the XmpValue overload to store an
            // existing instance.
            Document.Metadata.Add(key, new XmpValue(value));
        }


        /// <summary>
        /// Determines whether XMP packet contains a key with corresponding name.
        /// </summary>
        /// <param name="key">Key to search for.</param>
        /// <returns>
        /// true if XMP packet contains a key with corresponding name; otherwise false.
        /// </returns>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }

        /// <summary>
        /// Determines whether XMP packet contains a key with corresponding name.
        /// </summary>
        /// <param name="property">Metadata property to search for.</param>
        /// <returns>
        /// true if XMP packet contains a key with corresponding name; otherwise false.
        /// </returns>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(GetMetadataPropertyName(property));
        }


        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Gets collection of XMP metadata keys.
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
        /// Removes the element with the given key.
        /// </summary>
        /// <param name="key">Key of the element to remove.</param>
        /// <returns>true if the element was removed; otherwise false.</returns>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>
        /// Gets the extension fields.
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
        /// Gets collection of XMP metadata values.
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
        /// Gets or sets the value with the given key.
        /// </summary>
        /// <param name="key">Key of the element.</param>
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
        /// Gets a value indicating whether the collection has a fixed size.
        /// </summary>
        public bool IsFixedSize
        {
            // The dictionary can always grow or shrink.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            // Always writable. Every mutator forwards to the document metadata.
            get { return false; }
        }

        /// <summary>
        /// Copies the elements of the collection to an array, starting at the given index.
        /// </summary>
        /// <param name="array">Destination array.</param>
        /// <param name="index">Start index in the array.</param>
        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            AssertDocument();
            Document.Metadata.CopyTo(array, index);
        }

        /// <summary>
        /// Gets the number of elements in the metadata.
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
        /// Gets a value indicating whether access to the collection is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            // No synchronization is done here, so callers must lock SyncRoot themselves for
            // concurrent access.
            get { return false; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot
        {
            // Locking SyncRoot locks this facade instance.
            get { return this; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Gets or sets the value of a default metadata property.
        /// </summary>
        /// <param name="key">Metadata property.</param>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get
            {
                return Document.Metadata[GetMetadataPropertyName(key)];
            }
            set
            {
                // The setter binds the "xmp" prefix before storing, as
                // Add(DefaultMetadataProperties, XmpValue) does.
                RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
                Document.Metadata[GetMetadataPropertyName(key)] = value;
            }
        }

        /// <summary>
        /// Attempts to conform a string to one of possible values in an enumeration.
        /// </summary>
        /// <param name="name">Name to parse.</param>
        /// <returns>A string representation of <see cref="DefaultMetadataProperties">metadata property</see>.</returns>
        /// <remarks>
        /// If a name does not represent one of possible values, string representation of 
        /// requested default metadata property will be returned.
        /// </remarks>
        private static string GetMetadataPropertyName(DefaultMetadataProperties name)
        {
            // Maps each listed property to its "xmp:"-qualified name, e.g. CreateDate becomes
            // "xmp:CreateDate".
            string val = string.Empty;
            switch (name)
            {
                case DefaultMetadataProperties.Advisory:
                    val = "xmp:Advisory";
                    break;
                case DefaultMetadataProperties.BaseURL:
                    val = "xmp:BaseURL";
                    break;
                case DefaultMetadataProperties.CreateDate:
                    val = "xmp:CreateDate";
                    break;
                case DefaultMetadataProperties.CreatorTool:
                    val = "xmp:CreatorTool";
                    break;
                case DefaultMetadataProperties.Identifier:
                    val = "xmp:Identifier";
                    break;
                case DefaultMetadataProperties.MetadataDate:
                    val = "xmp:MetadataDate";
                    break;
                case DefaultMetadataProperties.ModifyDate:
                    val = "xmp:ModifyDate";
                    break;
                case DefaultMetadataProperties.Nickname:
                    val = "xmp:Nickname";
                    break;
                case DefaultMetadataProperties.Thumbnails:
                    val = "xmp:Thumbnails";
                    break;
                default:
                    // Any value not listed falls back to the bare enum member name with no "xmp:"
                    // prefix.
                    val = name.ToString();
                    break;
            }

            return val;
        }

        /// <summary>
        /// Gets the XMP metadata of the document as a byte array.
        /// </summary>
        /// <returns>Bytes of the XMP metadata stream; empty if the document has none.</returns>
        public byte[] GetXmpMetadata()
        {
            AssertDocument();
            // The buffer is disposed in the finally block. ToArray has already copied the bytes
            // out, so the returned array stays valid.
            MemoryStream result = new MemoryStream();
            try
            {
                StreamHandle handle = Document.GetMetadataStream();
                // A document without a metadata stream yields an empty array rather than null.
                if (handle != null)
                {
                    try
                    {
                        Stream source = handle.GetStream();
                        byte[] buffer = new byte[65336];
                        int read;
                        // Copies in chunks until Read returns 0, so streams of any length are read
                        // whole.
                        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            result.Write(buffer, 0, read);
                        }
                    }
                    finally
                    {
                        // The handle is released even if reading fails part way through.
                        handle.Dispose();
                    }
                }

                return result.ToArray();
            }
            finally
            {
                result.Dispose();
            }
        }

        /// <summary>
        /// Gets the XMP metadata elements with the given tag name as a byte array.
        /// </summary>
        /// <param name="name">Tag name of the elements.</param>
        /// <returns>Bytes of the matching elements.</returns>
        public byte[] GetXmpMetadata(string name)
        {
            AssertDocument();
            StreamHandle handle = Document.GetMetadataStream();
            if (handle == null)
            {
                return new byte[0];
            }

            try
            {
                MetadataXmlDocument xml = new MetadataXmlDocument();
                // With no resolver, external DTDs and entities are not fetched while the packet is
                // parsed.
                xml.XmlResolver = null;
                xml.Load(handle.GetStream());
                // Matches on the qualified element name, e.g. "xmp:CreateDate", and returns
                // matches in document order.
                XmlNodeList nodes = xml.GetElementsByTagName(name);
                MemoryStream result = new MemoryStream();
                try
                {
                    XmlWriter writer = new XmlTextWriter(result, Encoding.ASCII);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        nodes.Item(i).WriteTo(writer);
                    }

                    // Closing flushes the writer's buffered output into result. Without it,
                    // ToArray could miss trailing bytes. MemoryStream.ToArray still works after
                    // the stream is closed.
                    writer.Close();
                    return result.ToArray();
                }
                finally
                {
                    result.Dispose();
                }
            }
            finally
            {
                // The handle is disposed whether loading or writing succeeds or throws.
                if (handle != null)
                {
                    handle.Dispose();
                }
            }
        }

        /// <summary>
        /// Determines whether the metadata contains the given key.
        /// </summary>
        /// <param name="key">Key to search for.</param>
        /// <returns>true if the key is present; otherwise false.</returns>
        public bool ContainsKey(string key)
        {
            AssertDocument();
            return Document.Metadata.ContainsKey(key);
        }

        /// <summary>
        /// Gets the value associated with the given key.
        /// </summary>
        /// <param name="key">Key to search for.</param>
        /// <param name="value">Found value.</param>
        /// <returns>true if the key is present; otherwise false.</returns>
        public bool TryGetValue(string key, out XmpValue value)
        {
            AssertDocument();
            return Document.Metadata.TryGetValue(key, out value);
        }

        /// <summary>
        /// Adds the given key/value pair.
        /// </summary>
        /// <param name="item">Pair to add.</param>
        public void Add(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            Document.Metadata.Add(item);
        }

        /// <summary>
        /// Determines whether the metadata contains the given key/value pair.
        /// </summary>
        /// <param name="item">Pair to search for.</param>
        /// <returns>true if the pair is present; otherwise false.</returns>
        public bool Contains(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Contains(item);
        }

        /// <summary>
        /// Removes the given key/value pair.
        /// </summary>
        /// <param name="item">Pair to remove.</param>
        /// <returns>true if the pair was removed; otherwise false.</returns>
        public bool Remove(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Remove(item);
        }
    }
}
