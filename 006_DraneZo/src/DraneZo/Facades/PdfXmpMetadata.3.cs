using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Metadatas;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class exposes convenient way to manipulate default and custom metadata records.
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>, ICollection<KeyValuePair<string, XmpValue>>,
                                        IEnumerable<KeyValuePair<string, XmpValue>>
    {
        /// <summary>
        /// Register namespace URI in stream's XMP metadata record.
        /// </summary>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            // A prefix is registered only when it is not yet bound. An existing binding is kept,
            // so passing a different URI for a prefix already in use changes nothing.
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
            }
        }

        /// <summary>
        /// Register namespace URI in stream's XMP metadata record.
        /// </summary>
        private void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaDescription)
        {
            AssertDocument();
            // Same rule as the public overload. The schema description is passed on only when the
            // prefix is new, so it is ignored for a prefix that is already bound.
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
            }
        }

        /// <summary>
        /// Resolve namespace URI.
        /// </summary>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>
        /// Resolve namespace prefix.
        /// </summary>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// Add metadata record.
        /// </summary>
        /// <param name="key">Name of record.</param>
        /// <param name="value">Value of record.</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();
            // Only the xap prefix is registered here, whatever key is given. If xap is already
            // bound, the call does nothing.
            RegisterNamespaceURI("xap", "http://ns.adobe.com/xap/1.0/");
            // The record is stored under the translated prefixed name, not under the enum member
            // itself.
            Document.Metadata.Add(TranslateDefaultMetadataPropertyToString(key), value);
        }

        /// <summary>
        /// Add PDFA extension schema.
        /// </summary>
        /// <param name="xmpPdfAExtensionObject">XmpPdfAExtensionObject.</param>
        /// <param name="namespacePrefix">NamespacePrefix.</param>
        /// <param name="namespaceUri">NamespaceUri.</param>
        /// <param name="schemaDescription">SchemaDescription.</param>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            // Arguments are checked before the document, so a bad prefix or URI throws even when
            // no document is bound. An empty string also throws ArgumentNullException.
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new System.ArgumentNullException("namespacePrefix");
            }
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new System.ArgumentNullException("namespaceUri");
            }

            AssertDocument();
            // The prefix is bound before the object is stored, and the record's key is the prefix
            // itself.
            RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
            Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        /// <summary>
        /// Remove all metadata records.
        /// </summary>
        public void Clear()
        {
            AssertDocument();
            Document.Metadata.Clear();
        }

        /// <summary>
        /// Remove metadata record with given name.
        /// </summary>
        /// <param name="key">Name of record to be removed.</param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();
            Document.Metadata.Remove(TranslateDefaultMetadataPropertyToString(key));
        }

        /// <summary>
        /// Add metadata record.
        /// </summary>
        /// <param name="key">Name of record.</param>
        /// <param name="value">Value of record.</param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Add metadata record.
        /// </summary>
        /// <param name="key">Name of record.</param>
        /// <param name="value">Value of record.</param>
        public void Add(string key, object value)
        {
            AssertDocument();
            // The raw object is wrapped in an XmpValue, so this behaves like the XmpValue
            // overload.
            Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>
        /// Determines whether the document metadata contains an element with the specified key.
        /// </summary>
        /// <param name="key">Element's key.</param>
        /// <returns>True if there exists at least one metadata record with specified name; False, otherwise.</returns>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }

        /// <summary>
        /// Determines whether the document metadata contains an element with the specified key.
        /// </summary>
        /// <param name="property">One of the properties defined in <see cref="DefaultMetadataProperties"/>.</param>
        /// <returns>True if there exists at least one metadata record with specified name; False, otherwise.</returns>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(TranslateDefaultMetadataPropertyToString(property));
        }

        /// <summary>
        /// Returns an enumerator that iterates through the document metadata.
        /// </summary>
        /// <returns>An IEnumerator object that can be used to iterate through the document metadata.</returns>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }



        /// <summary>
        /// Gets a collection of all the keys in the document metadata.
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
        /// Removes the element with the specified key from the document metadata.
        /// </summary>
        /// <param name="key">Element's key.</param>
        /// <returns>True if there was at least one element removed; False, otherwise.</returns>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }


        /// <summary>
        /// Gets a list of extension schemas defined for the document.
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
        /// Gets a collection of all the values in the document metadata.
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
        /// Gets or sets the element with specified key.
        /// </summary>
        /// <param name="key">Element's key.</param>
        /// <returns>The element with the specified key.</returns>
        /// <exception cref="T:System.Collections.Generic.KeyNotFoundException">
        /// The property is retrieved and key does not exist in the collection.
        /// </exception>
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
        /// Gets a value indicating whether the document metadata has a fixed size.
        /// </summary>
        /// <returns>
		/// <value>True</value> 
        /// if the document metadata has a fixed size; False, otherwise.
        /// </returns>
        public bool IsFixedSize
        {
            // Both this flag and IsReadOnly are constant and do not depend on the bound document.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the document metadata is read-only.
        /// </summary>
        /// <returns>
		/// <value>True</value> 
        /// if the document metadata is read-only; False, otherwise.
        /// </returns>
        public bool IsReadOnly
        {
            get { return false; }
        }



        /// <summary>
        /// Copies the elements of the document metadata to an System.Array object,
        /// starting at a particular System.Array index.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional System.Array that is the destination of the elements
        /// copied from document metadata.
        /// </param>
        /// <param name="index">The zero-based index in array at which copying begins.</param>
        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            AssertDocument();
            Document.Metadata.CopyTo(array, index);
        }

        /// <summary>
        /// Gets the number of elements contained in the document metadata.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the document metadata.
        /// </returns>
        public int Count
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether access to the document metadata is synchronized (thread safe).
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }



        /// <summary>
        /// Gets an object that can be used to synchronize access to the document metadata.
        /// </summary>
        public object SyncRoot
        {
            // Locking on the facade serializes only callers that also lock it. It does not cover
            // code that reaches Document.Metadata directly.
            get { return this; }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the document metadata.
        /// </summary>
        /// <returns>
        /// An IEnumerator object that can be used to iterate through document metadata.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Gets or sets the element with specified key.
        /// </summary>
        /// <param name="key">Element's key.</param>
        /// <returns>The element with the specified key.</returns>
        /// <exception cref="T:System.Collections.Generic.KeyNotFoundException">
        /// The property is retrieved and key does not exist in the collection.
        /// </exception>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get
            {
                return this.Document.Metadata[TranslateDefaultMetadataPropertyToString(key)];
            }
            set
            {
                // Like the typed Add, the setter binds xap before writing. The getter registers
                // nothing.
                RegisterNamespaceURI("xap", "http://ns.adobe.com/xap/1.0/");
                this.Document.Metadata[TranslateDefaultMetadataPropertyToString(key)] = value;
            }
        }

        /// <summary>
        /// Maps a well-known property to its prefixed XMP name. CreateDate, CreatorTool and
        /// ModifyDate use xap, BaseURL becomes xmpRights:WebStatement, and the rest use xmpG. A
        /// member not listed falls back to its bare enum name with no prefix.
        /// </summary>
        private string TranslateDefaultMetadataPropertyToString(DefaultMetadataProperties defaultMetadataProperty)
        {
            // Every branch overwrites this value, so the empty string is never returned.
            string retVal = string.Empty;
            switch (defaultMetadataProperty)
            {
                case DefaultMetadataProperties.Advisory:
                    retVal = "xmpG:Advisory";
                    break;
                case DefaultMetadataProperties.BaseURL:
                    retVal = "xmpRights:WebStatement";
                    break;
                case DefaultMetadataProperties.CreateDate:
                    retVal = "xap:CreateDate";
                    break;
                case DefaultMetadataProperties.CreatorTool:
                    retVal = "xap:CreatorTool";
                    break;
                case DefaultMetadataProperties.Identifier:
                    retVal = "xmpG:Identifier";
                    break;
                case DefaultMetadataProperties.MetadataDate:
                    retVal = "xmpG:MetadataDate";
                    break;
                case DefaultMetadataProperties.ModifyDate:
                    retVal = "xap:ModifyDate";
                    break;
                case DefaultMetadataProperties.Nickname:
                    retVal = "xmpG:Nickname";
                    break;
                case DefaultMetadataProperties.Thumbnails:
                    retVal = "xmpG:Thumbnails";
                    break;
                default:
                    retVal = defaultMetadataProperty.ToString();
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Returns XMP metadata stream.
        /// </summary>
        public byte[] GetXmpMetadata()
        {
            AssertDocument();
            // When the document has no XMP stream, the result is an empty array rather than null.
            using (MemoryStream result = new MemoryStream())
            {
                using (XmpStream xmpStream = Document.DecodeXmpMetadataStream())
                {
                    if (xmpStream != null)
                    {
                        // The decoded bytes are copied as they are, with no XML parsing or
                        // re-encoding.
                        Stream input = xmpStream.GetDecodedStream();
                        byte[] buffer = new byte[65336];
                        int len;
                        // Read may return fewer bytes than the buffer holds, so only len bytes are
                        // written each pass. The loop ends when Read returns 0.
                        while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            result.Write(buffer, 0, len);
                        }
                    }
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Returns XMP metadata xml part.
        /// </summary>
        /// <param name="name">Xml element tag name.</param>
        /// <returns>XML representation.</returns>
        public byte[] GetXmpMetadata(string name)
        {
            AssertDocument();
            using (XmpStream xmpStream = Document.DecodeXmpMetadataStream())
            {
                if (xmpStream == null)
                    return new byte[0];
                MetadataXmlDocument doc = new MetadataXmlDocument();
                doc.Load(xmpStream.GetDecodedStream());

                // GetElementsByTagName compares the qualified name, so the name must carry the
                // prefix as written in the packet, for example "dc:title".
                XmlNodeList list = doc.GetElementsByTagName(name);
                using (MemoryStream result = new MemoryStream())
                {
                    // WriteStartDocument is never called, so no XML declaration is written. The
                    // output is ASCII encoded.
                    XmlWriter writer = new XmlTextWriter(result, Encoding.ASCII);
                    // Matches are written one after another in document order with no enclosing
                    // root. With two or more matches, the bytes are a sequence of elements rather
                    // than a single document. With no match, the result is empty.
                    for (int i = 0; i < list.Count; i++)
                        list.Item(i).WriteTo(writer);
                    // Closing flushes the writer's buffer into the stream. It also closes the
                    // MemoryStream, but ToArray still works on a closed MemoryStream.
                    writer.Close();
                    return result.ToArray();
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

        /// <summary>
        /// Unlike the typed Add overloads, this registers no namespace.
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

        public bool Remove(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Remove(item);
        }


    }
}
