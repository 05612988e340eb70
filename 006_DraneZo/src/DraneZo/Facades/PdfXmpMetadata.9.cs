namespace DraneZo.Facades
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using DraneZo.Forms;
    using System.Text;
    using DraneZo;

    /// <summary>
    /// Dictionary view over the document's XMP metadata. Every member forwards to
    /// Document.Metadata, so this class keeps no entries of its own and each change lands directly
    /// on the document.
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>
    {
        /// <summary>
        /// Object returned by SyncRoot. Nothing in this class locks on it and IsSynchronized
        /// reports false, so callers sharing an instance across threads must lock on it themselves.
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>
        /// Registers the prefix only when it is not yet bound. An existing binding wins even if
        /// namespaceURI differs, so a second call with the same prefix and another URI has no
        /// effect.
        /// </summary>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            this.AssertDocument();
            if (this.Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                this.Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
            }
        }
        /// <summary>
        /// Same first-wins rule as the public overload, with a schema description passed along for
        /// extension schemas.
        /// </summary>
        private void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaDescription)
        {
            this.AssertDocument();
            if (this.Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                this.Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
            }
        }
        /// <summary>
        /// Gets namespace URI by prefix
        /// </summary> 
        public string GetNamespaceURIByPrefix(string prefix)
        {
            this.AssertDocument();
            return this.Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }
        /// <summary>
        /// Gets prefix by namespace URI
        /// </summary> 
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            this.AssertDocument();
            return this.Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }
        /// <summary>
        /// Adds a new <see cref="DraneZo.Facades.DefaultMetadataProperties"/>/<see cref="XmpValue"/> pair to <see cref="PdfXmpMetadata"/> instance.
        /// </summary>
        /// <param name="key"><see cref="DraneZo.Facades.DefaultMetadataProperties"/> as a key.</param>
        /// <param name="value"><see cref="XmpValue"/> as a value.</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            this.AssertDocument();
            // Standard properties live under the XMP basic prefix, so that namespace is bound
            // before the property is written. Repeat calls do nothing because registration skips
            // bound prefixes.
            this.RegisterNamespaceURI(DraneZo.Constants.XMPBasicNSPREFIX, DraneZo.Constants.XMPBasicNSURI);
            this.Document.Metadata.Add(this.GetPropertyName(key), (value));

        }
        /// <summary>
        /// Adds a new <see cref="DraneZo.Facades.PdfXmpMetadata"/> custom extension fields
        /// </summary>
        /// <param name="xmpPdfAExtensionObject">object, which contains list of custom fields.</param>
        /// <param name="namespacePrefix">namespacePrefix string field.</param>
        /// <param name="namespaceUri">namespaceUri string field.</param>
        /// <param name="schemaDescription">schemaDescription string field.</param>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            // The extension object is stored under the prefix, and the prefix must resolve to a
            // URI, so both must be non-empty. These checks run before AssertDocument, so argument
            // errors are reported first.
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new ArgumentNullException("namespacePrefix");
            }
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri");
            }
            this.AssertDocument();
            // Registration comes before Add so the prefix is bound when the object is stored under
            // it. If the prefix is already bound, its earlier URI and description stay in place.
            this.RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
            this.Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }
        /// <summary>
        /// Clears the <see cref="PdfXmpMetadata"/> metadata
        /// </summary>
        public void Clear()
        {
            this.AssertDocument();
            this.Document.Metadata.Clear();
        }

        /// <summary>
        /// Removes the element with the specified <param name="key">key</param> from the <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <param name="key">The element of <see cref="DefaultMetadataProperties"/>.</param>
        public void Remove(DefaultMetadataProperties key)
        {
            this.AssertDocument();
            this.Document.Metadata.Remove(this.GetPropertyName(key));
        }
        /// <summary>
        /// Adds a new string/<see cref="XmpValue"/> pair to <see cref="PdfXmpMetadata"/> instance.
        /// </summary>
        /// <param name="key">string as a key.</param>
        /// <param name="value"><see cref="XmpValue"/> as a value.</param>
        public void Add(string key, XmpValue value)
        {
            this.AssertDocument();
            this.Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Adds a new string/<see cref="Object"/> pair to <see cref="PdfXmpMetadata"/> instance.
        /// </summary>
        public void Add(string key, object value)
        {
            this.AssertDocument();
            // The raw object is wrapped in an XmpValue, whose constructor decides which value
            // types are accepted.
            this.Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>
        /// Determines wether the <see cref="PdfXmpMetadata"/> contains an element with the specified <param name="key">key</param>.
        /// </summary>
        /// <param name="key">The key to locate the <see cref="PdfXmpMetadata"/> element.</param>
        public bool Contains(string key)
        {
            this.AssertDocument();
            return this.Document.Metadata.Contains(key);
        }
        /// <summary>
        /// Determines wether the <see cref="PdfXmpMetadata"/> contains an element with the specified <param name="property">key</param>.
        /// </summary>
        /// <param name="property">The element of <see cref="DefaultMetadataProperties"/>.</param>
        public bool Contains(DefaultMetadataProperties property)
        {
            this.AssertDocument();
            return this.Document.Metadata.Contains(this.GetPropertyName(property));
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="PdfXmpMetadata"/>.
        /// </summary>
        ///
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            this.AssertDocument();
            return this.Document.Metadata.GetEnumerator();
        }
        /// <summary>
        /// Gets a collection of key <see cref="PdfXmpMetadata"/> in <see cref="PdfXmpMetadata"/> instance.
        /// </summary> 
        public ICollection<string> Keys
        {
            get
            {
                this.AssertDocument();
                return this.Document.Metadata.Keys;
            }
        }
        /// <summary>
        /// Removes the element with the specified key from the <see cref="PdfXmpMetadata"/> instance.
        /// </summary>
        /// <param name="key">The key to locate the element</param>
        public bool Remove(string key)
        {
            this.AssertDocument();
            return this.Document.Metadata.Remove(key);
        }
        /// <summary>
        /// Gets<see cref="ExtensionFields"/> in <see cref="PdfXmpMetadata"/> instance.
        /// </summary> 
        public IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
        {
            get
            {
                this.AssertDocument();
                return this.Document.Metadata.ExtensionFields;
            }
        }
        /// <summary>
        /// Gets a collection of values in <see cref="PdfXmpMetadata"/> instance.
        /// </summary> 
        public ICollection<XmpValue> Values
        {
            get
            {
                this.AssertDocument();
                return this.Document.Metadata.Values;
            }
        }
        /// <summary>
        /// Gets/sets the <see cref="PdfXmpMetadata"/> with index key in <see cref="PdfXmpMetadata"/> instance.
        /// </summary>
        public XmpValue this[string key]
        {
            get
            {
                this.AssertDocument();
                return this.Document.Metadata[key];
            }
            set
            {
                this.AssertDocument();
                this.Document.Metadata[key] = value;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="PdfXmpMetadata"/> has a fixed size.
        /// </summary>      
        public bool IsFixedSize
        {
            // Always false because entries can be added and removed freely.
            get { return false; }
        }
        /// <summary>
        /// Gets a value indicating whether the <see cref="PdfXmpMetadata"/> is read-only.
        /// </summary>      
        public bool IsReadOnly
        {
            get { return false; }
        }
        /// <summary>
        /// Copies the elements of the <see cref="PdfXmpMetadata"/> to a <see cref="T:System.Array"/>, 
        /// starting at a particular <see cref="T:System.Array"/> index.
        /// </summary>      
        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            this.AssertDocument();
            this.Document.Metadata.CopyTo(array, index);
        }
        /// <summary>
        /// Gets the number of elements contained in the <see cref="PdfXmpMetadata"/> object.
        /// </summary>
        public int Count
        {
            get
            {
                this.AssertDocument();
                return this.Document.Metadata.Count;
            }
        }

        /// <summary>
        /// Value indicating whether the <see cref="PdfXmpMetadata"/> 
        /// has a thread-safe (synchronized) access
        /// </summary>
        public bool IsSynchronized
        {
            // Always false: access is not synchronized, and callers must lock on SyncRoot
            // themselves.
            get { return false; }
        }

        #region ICollection Members


        /// <summary>
        /// Gets the synchronization root
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this.syncRoot;
            }

        }

        #endregion

        #region IEnumerable Members


        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="PdfXmpMetadata"/>.
        /// </summary>       
        IEnumerator IEnumerable.GetEnumerator()
        {
            this.AssertDocument();
            return this.Document.Metadata.GetEnumerator();
        }

        #endregion
        /// <summary>
        /// Gets/sets the <see cref="DefaultMetadataProperties"/> with index key in <see cref="PdfXmpMetadata"/> instance.
        /// </summary>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get
            {
                // The enum is first mapped to its element name, for example CreateDate to
                // "CreateDate", so this reaches the same entry as this["CreateDate"].
                return this.Document.Metadata[this.GetPropertyName(key)];
            }
            set
            {
                //As we already have add, contatins, remove, get, set which have same behaviour as 
                //property of Metadata but in other case, we have to registrate URI and we add namespace prefix
                this.RegisterNamespaceURI(DraneZo.Constants.XMPBasicNSPREFIX, DraneZo.Constants.XMPBasicNSURI);
                this.Document.Metadata[this.GetPropertyName(key)] = value;
            }
        }
        /// <summary>
        /// Gets the <see cref="DefaultMetadataProperties"/> corresponding
        /// to the property of Metadata class 
        /// </summary>
        /// <param name="propertyKey">the key of <see cref="DefaultMetadataProperties"/></param>
        /// <returns>The name of a property in particular XML element</returns>
        private string GetPropertyName(DefaultMetadataProperties propertyKey)
        {
            string name = string.Empty;
            switch (propertyKey)
            {
                case DefaultMetadataProperties.Advisory:
                    name = "Advisory";
                    break;
                case DefaultMetadataProperties.BaseURL:
                    name = "BaseURL";
                    break;
                case DefaultMetadataProperties.CreateDate:
                    name = "CreateDate";
                    break;
                case DefaultMetadataProperties.CreatorTool:
                    name = "CreatorTool";
                    break;
                case DefaultMetadataProperties.Identifier:
                    name = "Identifier";
                    break;
                case DefaultMetadataProperties.MetadataDate:
                    name = "MetadataDate";
                    break;
                case DefaultMetadataProperties.ModifyDate:
                    name = "ModifyDate";
                    break;
                case DefaultMetadataProperties.Nickname:
                    name = "Nickname";
                    break;
                case DefaultMetadataProperties.Thumbnails:
                    name = "Thumbnails";
                    break;
                default:
                    {
                        name = propertyKey.ToString();
                        break;
                    }
            }
            return name;
        }

        /// <summary>
        /// Returns the document's raw XMP packet as bytes. When the document has no metadata
        /// stream, the result is an empty array rather than null.
        /// </summary>
        public byte[] GetXmpMetadata()
        {
            this.AssertDocument();
            using (MemoryStream output = new MemoryStream())
            {
                using (IResourceStream streamXmp = this.Document.GetMetadata())
                {
                    if (streamXmp != null)
                    {
                        Stream xmpStream = streamXmp.ToStream();
                        // Fixed-size copy buffer. The loop runs until Read returns 0, so a stream
                        // of any length is copied in full regardless of the buffer size.
                        byte[] buffer = new byte[65336];
                        int read = default(int);
                        while ((read = xmpStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                        }
                    }
                }

                // ToArray copies only the bytes that were written, not the stream's unused
                // capacity.
                return output.ToArray();
            }
        }

        /// <summary>
        /// Serializes every element whose tag name equals name, one after another in document
        /// order. No enclosing root is added, so several matches give an XML fragment and no match
        /// gives an empty array.
        /// </summary>
        public byte[] GetXmpMetadata(string name)
        {
            XmlNodeList list;
            this.AssertDocument();
            using (IResourceStream streamXmp = this.Document.GetMetadata())
            {
                if (streamXmp == null)
                {
                    return new byte[0];
                }
                DraneZo.Xml.XmlDocument xmlDoc = new DraneZo.Xml.XmlDocument();
                xmlDoc.Load(streamXmp.ToStream());
                list = xmlDoc.GetElementsByTagName(name);
                using (Stream output = new MemoryStream())
                {
                    // Output is written with ASCII encoding.
                    XmlWriter writer = new XmlTextWriter(output, Encoding.ASCII);
                    for (int index = 0; index < list.Count; index++)
                    {
                        list.Item(index).WriteTo(writer);
                    }
                    // Close flushes the writer's buffered output into the memory stream. ToArray
                    // must come after it, or trailing content would be missing.
                    writer.Close();
                    return ((MemoryStream)output).ToArray();
                }
            }
        }
        #region IDictionary<string,XmpValue> Members

        /// <summary>
        /// Determines whether the <see cref="PdfXmpMetadata"/> contains an element with the specified <param name="key">key</param>.
        /// </summary>
        /// <param name="key">The key to locate the <see cref="PdfXmpMetadata"/> element.</param>
        public bool ContainsKey(string key)
        {
            this.AssertDocument();
            return this.Document.Metadata.ContainsKey(key);
        }

        /// <summary>
        /// Gets the value associated with the specifed key.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <param name="value">When this method returns, 
        /// contains the value associated with the specified key, 
        /// if the key is found; otherwise, the default value for the type of the value parameter.</param>
        /// <returns>true if the object that implements contains an element with the specified key; otherwise, false.</returns>
        public bool TryGetValue(string key, out XmpValue value)
        {
            this.AssertDocument();
            return this.Document.Metadata.TryGetValue(key, out value);
        }

        #endregion

        #region ICollection<KeyValuePair<string,XmpValue>> Members

        /// <summary>
        /// Adds an item to the <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <param name="item">The object to add to the <see cref="PdfXmpMetadata"/>.</param>
        public void Add(KeyValuePair<string, XmpValue> item)
        {
            this.AssertDocument();
            this.Document.Metadata.Add(item);
        }

        /// <summary>
        /// Determines whether the <see cref="PdfXmpMetadata"/> contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in 
        /// <see cref="PdfXmpMetadata"/>.</param>
        public bool Contains(KeyValuePair<string, XmpValue> item)
        {
            this.AssertDocument();
            return this.Document.Metadata.Contains(item);
        }


        /// <summary>
        /// Removes the first occurrence of a specific object 
        /// from the <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <param name="item">The object to remove from the <see cref="PdfXmpMetadata"/>.</param>
        public bool Remove(KeyValuePair<string, XmpValue> item)
        {
            this.AssertDocument();
            return this.Document.Metadata.Remove(item);
        }

        #endregion
    }
}
