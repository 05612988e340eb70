using DraneZo.XmpMetadata;
using DraneZo.XmpMetadata.DefaultSchemaProperties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents XMP metadata of a PDF document.
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>, ICollection<KeyValuePair<string, XmpValue>>, IEnumerable
    {
        /// <summary>
        /// Registers a XMP schema namespace with a prefix.
        /// </summary>
        /// <param name="prefix">Registered prefix.</param>
        /// <param name="namespaceURI">Registered namespace URI.</param>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            AssertDocument();
            // Registers only when the prefix is unbound. If the prefix already exists, it keeps
            // its URI and the new one is ignored without error.
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
            }
        }

        /// <summary>
        /// Registers a XMP schema namespace with a prefix.
        /// </summary>
        /// <param name="prefix">Registered prefix.</param>
        /// <param name="namespaceURI">Registered namespace URI.</param>
        /// <param name="schemaDescription">Registered schema description.</param>
        private void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaDescription)
        {
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
            }
        }

        /// <summary>
        /// Gets XMP schema namespace URI referred by prefix.
        /// </summary>
        /// <param name="prefix">Registered prefix.</param>
        /// <returns>XMP schema namespace URI referred by prefix.</returns>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>
        /// Gets the prefix referred by namespace URI.
        /// </summary>
        /// <param name="namespaceURI">Namespace URI.</param>
        /// <returns>Prefix referred by namespace URI.</returns>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// Adds default metadata to the top of the XMP directory.
        /// </summary>
        /// <param name="key">XMP directory key.</param>
        /// <param name="value">XMP value.</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();
            // ConvertToString produces "xmp:"-qualified names, so the xmp prefix must be bound
            // before such a key is added.
            RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
            Document.Metadata.Add(ConvertToString(key), value);
        }

        /// <summary>
        /// Inserts an extension object to the XMP directory.
        /// </summary>
        /// <param name="xmpPdfAExtensionObject">Inserted extension object.</param>
        /// <param name="namespacePrefix">Inserted extension object's namespace prefix.</param>
        /// <param name="namespaceUri">Inserted extension object's namespace URI.</param>
        /// <param name="schemaDescription">Inserted extension object schema description.</param>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            // Arguments are checked before the document. An empty string is reported as
            // ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new ArgumentNullException("namespacePrefix");
            }

            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri");
            }

            AssertDocument();
           // The schema namespace is bound first, and the object is then stored under its prefix
           // as the key.
           RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
            Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        /// <summary>
        /// Clears XMP directory.
        /// </summary>
        public void Clear()
        {
            AssertDocument();
            Document.Metadata.Clear();
        }

        /// <summary>
        /// Removes default metadata from the top of the XMP directory.
        /// </summary>
        /// <param name="key">XMP directory key.</param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();
            Document.Metadata.Remove(ConvertToString(key));
        }

        #region IDictionary<string, XmpValue> Members

        /// <summary>
        /// Adds metadata string to the top of the XMP directory.
        /// </summary>
        /// <param name="key">XMP directory key string.</param>
        /// <param name="value">XMP string value.</param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Adds metadata converted to string to the top of the XMP directory.
        /// </summary>
        /// <param name="key">XMP directory key string.</param>
        /// <param name="value">Object value.</param>
        public void Add(string key, object value)
        {
            AssertDocument();
            // Any object is wrapped in an XmpValue before storing.
            Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>
        /// Checks if the XMP directory contains a metadata associated with a peculiar key.
        /// </summary>
        /// <param name="key">String key of a meta-data property.</param>
        /// <returns>true if the XMP directory contains a metadata associated with a peculiar key, otherwise false.</returns>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }

        /// <summary>
        /// Checks if the XMP directory contains a metadata associated with a peculiar key.
        /// </summary>
        /// <param name="property">Default metadata property.</param>
        /// <returns>true if the XMP directory contains a metadata associated with a peculiar key, otherwise false.</returns>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(ConvertToString(property));
        }

        /// <summary>
        /// Gets the enumerator on the dictionary containing the document's meta-data properties.
        /// </summary>
        /// <returns>The IEnumerator.</returns>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Gets a collection containing the keys of the XMP directory.
        /// </summary>
        public System.Collections.Generic.ICollection<string> Keys
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Keys;
            }
        }

        /// <summary>
        /// Removes a peculiar metadata from the XMP directory.
        /// </summary>
        /// <param name="key">String key of a meta-data property.</param>
        /// <returns>true if the peculiar metadata has been removed, otherwise false.</returns>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>
        /// Gets a dictionary containing custom XMP extension fields.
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
        /// Gets a collection containing the meta-data values of the XMP directory.
        /// </summary>
        public System.Collections.Generic.ICollection<XmpValue> Values
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Values;
            }
        }

        /// <summary>
        /// Gets and sets a XmpValue associated with a peculiar key of the XMP directory.
        /// </summary>
        /// <param name="key">XMP directory key.</param>
        /// <returns>XMP value associated with a peculiar key of the XMP directory.</returns>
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

        #region ICollection<KeyValuePair<string,XmpValue>> Members


        /// <summary>
        /// These flags are constant: the directory always accepts additions and removals.
        /// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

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

        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// SyncRoot is this facade and IsSynchronized is false, so callers sharing an instance
        /// across threads must lock on SyncRoot themselves.
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Unlike the string indexer, this one maps the enum to an "xmp:" name. The setter also
        /// binds the xmp prefix before writing.
        /// </summary>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get
            {
                return Document.Metadata[ConvertToString(key)];
            }
            set
            {
                this.RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
                Document.Metadata[ConvertToString(key)] = value;
            }
        }

        /// <summary>
        /// Converts a value of a DefaultMetadataProperties enumeration to a correpond string.
        /// </summary>
        /// <param name="value">Converted value.</param>
        /// <returns>Corresponding sring to a DefaultMetadataProperties.</returns>
        private string ConvertToString(DefaultMetadataProperties value)
        {
            // Example: DefaultMetadataProperties.CreateDate maps to "xmp:CreateDate".
            string strPropValue = String.Empty;
            switch (value)
            {
                case DefaultMetadataProperties.Advisory:
                    strPropValue = "xmp:Advisory";
                    break;
                case DefaultMetadataProperties.BaseURL:
                    strPropValue = "xmp:BaseURL";
                    break;
                case DefaultMetadataProperties.CreateDate:
                    strPropValue = "xmp:CreateDate";
                    break;
                case DefaultMetadataProperties.CreatorTool:
                    strPropValue = "xmp:CreatorTool";
                    break;
                case DefaultMetadataProperties.Identifier:
                    strPropValue = "xmp:Identifier";
                    break;
                case DefaultMetadataProperties.MetadataDate:
                    strPropValue = "xmp:MetadataDate";
                    break;
                case DefaultMetadataProperties.ModifyDate:
                    strPropValue = "xmp:ModifyDate";
                    break;
                case DefaultMetadataProperties.Nickname:
                    strPropValue = "xmp:Nickname";
                    break;
                case DefaultMetadataProperties.Thumbnails:
                    strPropValue = "xmp:Thumbnails";
                    break;
                default:
                    // Members without a case fall back to their bare enum name with no "xmp:"
                    // prefix, so they address a different key from the listed ones.
                    strPropValue = value.ToString();
                    break;
            }
            return strPropValue;
        }

        /// <summary>
        /// Gets XMP metadata as a raw block of RDF XML.
        /// </summary>
        /// <returns>XMP metadata as a byte array.</returns>
        public byte[] GetXmpMetadata()
        {
            AssertDocument();

            // When the document yields no XMP session, the result is an empty array rather than
            // null.
            using (MemoryStream docRDFStream = new MemoryStream())
            {
                using (IStreamSession session = Document.CreateXmpStreamSession())
                {
                    if (session != null)
                    {
                        Stream rdfInput = session.GetReadStream();
                        byte[] buffer = new byte[65336];
                        int NumOfByteRead = 0;

                        // Copies in buffer-sized chunks until Read returns 0, so a stream of any
                        // length is read completely.
                        while ((NumOfByteRead = rdfInput.Read(buffer, 0, buffer.Length)) > 0)
                            docRDFStream.Write(buffer, 0, NumOfByteRead);
                    }
                }
                return docRDFStream.ToArray();
            }
        }

        /// <summary>
        /// Gets an XML metadata.
        /// </summary>
        /// <param name="name">XML metadata name.</param>
        /// <returns>XML metadata as a byte array.</returns>
        public byte[] GetXmpMetadata(string name)
        {
            // Returns every element whose qualified tag name equals name, e.g. "xmp:CreateDate",
            // written one after another. With two matches, the output is two sibling elements with
            // no enclosing root. No match yields an empty array.
            AssertDocument();
            using (IStreamSession session = Document.CreateXmpStreamSession())
            {
                if (session == null)
                {
                    return new byte[0];
                }

                SafeXmlDocument doc = new SafeXmlDocument();
                doc.Load(session.GetReadStream());

                // Matching uses the name as written in the XML, prefix included. The same
                // namespace under another prefix does not match.
                XmlNodeList localElements = doc.GetElementsByTagName(name);
                using (MemoryStream tempStream = new MemoryStream())
                {
                    // ASCII encoding has no preamble, so the bytes start directly with the first
                    // element.
                    using (XmlWriter writer = new XmlTextWriter(tempStream, System.Text.Encoding.ASCII))
                    {
                        for (int i = 0; i < localElements.Count; i++)
                        {
                            localElements.Item(i).WriteTo(writer);
                        }

                        // Close flushes buffered output into tempStream. ToArray must come after
                        // it, or trailing content would be missing.
                        writer.Close();
                        return tempStream.ToArray();
                    }
                }
            }
        }


        #region IDictionary<string,XmpValue> Members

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

        #endregion
        #region ICollection<KeyValuePair<string,XmpValue>> Members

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

        #endregion
    }
}
