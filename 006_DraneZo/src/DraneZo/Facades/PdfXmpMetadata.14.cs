/*
 * Presents a PDF document's XMP metadata as a string-keyed dictionary of XmpValue, forwarding
 * almost every operation to Document.Metadata, with most members calling AssertDocument first.
 * Overloads keyed by DefaultMetadataProperties turn the enum into a property name through
 * ConvertToString. The enum-keyed Add and indexer setter first make sure the "xmp" prefix is
 * registered. Namespace registration only adds a prefix that has no mapping yet, so an existing
 * mapping for that prefix is kept. GetXmpMetadata returns the raw metadata stream, either whole or
 * filtered to the elements with one tag name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Collections;
using DraneZo;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class to work with xmp metadata.
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>
    {
        /// <summary>
        /// Registration happens only when the prefix is unmapped; if the prefix already maps to
        /// another URI, the call does nothing and the old mapping stays.
        /// </summary>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
        }

        /// <summary>
        /// Register a namespace prefix
        /// </summary>
        /// <param name="prefix">namespace prefix</param>
        /// <param name="namespaceURI">namespace URI</param>
        /// <param name="schemaDescription">schema description</param>
        private void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaDescription)
        {
            // Same first-wins rule as the public overload, but it also passes a schema
            // description; the extension-object Add is the caller shown here.
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
        }

        /// <summary>
        /// Gets the namespace URI that is mapped to the specified prefix in the current alias to namespace dictionary.
        /// </summary>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>
        /// Gets the prefix that is mapped to the specified namespace URI in the current alias to namespace dictionary.
        /// </summary>
        /// <param name="namespaceURI">Namespace URI</param>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// Adds the specified key and value to the dictionary.
        /// </summary>
        /// <param name="key">Metadata property.</param>
        /// <param name="value">The value.</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();
            // Enum keys become bare names such as "CreateDate", so the xmp prefix is registered
            // before the entry is added; this is a no-op when the prefix is already mapped.
            RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
            Document.Metadata.Add(ConvertToString(key), value);
        }

        /// <summary>
        /// Adds a PDF/A extension object under its own namespace prefix, which also serves as the
        /// metadata key.
        /// </summary>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            // IsNullOrEmpty means an empty string also raises ArgumentNullException, and both
            // checks run before the document is asserted.
            if (string.IsNullOrEmpty(namespacePrefix))
                throw new ArgumentNullException("namespacePrefix");

            if (string.IsNullOrEmpty(namespaceUri))
                throw new ArgumentNullException("namespaceUri");

            AssertDocument();
            // The prefix must be registered before the object is stored under it; if the prefix
            // was already mapped, the schema description given here is not applied.
            RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
            Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        /// <summary>
        /// Clears all metadata.
        /// </summary>
        public void Clear()
        {
            AssertDocument();
            Document.Metadata.Clear();
        }

        /// <summary>
        /// Removes specified metadata property.
        /// </summary>
        /// <param name="key">Metadata property.</param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();
            Document.Metadata.Remove(ConvertToString(key));
        }

        /// <summary>
        /// Adds the specified key and value to the dictionary.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Adds the specified key and value to the dictionary.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void Add(string key, object value)
        {
            AssertDocument();
            // Wraps any object in a new XmpValue, so callers need not build one themselves.
            Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>
        /// Checks by key string, the same kind of lookup as ContainsKey further down.
        /// </summary>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }

        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(ConvertToString(property));
        }

        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }
        
        public ICollection<string> Keys
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Keys;
            }
        }


        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>
        /// Returns the metadata's own extension dictionary, so changes made through it reach the
        /// document's metadata directly.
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

        /// <summary>
        /// IsFixedSize, IsReadOnly and IsSynchronized are constants, and SyncRoot returns this
        /// facade rather than the underlying metadata.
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

        public object SyncRoot
        {
            get { return this; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get
            {
                // Reads the entry named by ConvertToString, e.g.
                // DefaultMetadataProperties.CreateDate reads the "CreateDate" entry.
                return Document.Metadata[ConvertToString(key)];
             }
            set
            {
                // Mirrors the enum-keyed Add: the xmp prefix is registered before assigning
                // through the converted name.
                RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
                Document.Metadata[ConvertToString(key)] = value;
            }
        }

        /// <summary>
        /// Each listed member maps to its own name; any member not listed falls back to ToString(),
        /// so the key is again the member's name.
        /// </summary>
        private string ConvertToString(DefaultMetadataProperties property)
        {
            string str = string.Empty;
            switch (property)
            {
                case DefaultMetadataProperties.Advisory:
                    str = "Advisory";
                    break;

                case DefaultMetadataProperties.BaseURL:
                    str = "BaseURL";
                    break;

                case DefaultMetadataProperties.CreateDate:
                    str = "CreateDate";
                    break;

                case DefaultMetadataProperties.CreatorTool:
                    str = "CreatorTool";
                    break;

                case DefaultMetadataProperties.Identifier:
                    str = "Identifier";
                    break;

                case DefaultMetadataProperties.MetadataDate:
                    str = "MetadataDate";
                    break;

                case DefaultMetadataProperties.ModifyDate:
                    str = "ModifyDate";
                    break;

                case DefaultMetadataProperties.Nickname:
                    str = "Nickname";
                    break;

                case DefaultMetadataProperties.Thumbnails:
                    str = "Thumbnails";
                    break;

                default:
                    str = property.ToString();
                    break;
            }
            return str;
        }

        /// <summary>
        /// Gets whole xmp metadata in binary adobe xmp format.
        /// </summary>
        /// <returns>Xmp metadata contents.</returns>
        public byte[] GetXmpMetadata()
        {
            AssertDocument();
            using (var result = new MemoryStream())
            {
                // The source can be null; then nothing is copied and the method returns an empty
                // array.
                IStreamSource5 source = Document.gxhg();
                if (source != null)
                {
                    // The using block disposes the source once the copy is finished, and the outer
                    // using disposes the MemoryStream after ToArray.
                    using (source)
                    {
                        Stream stream = source.GetInputStream();
                        var buffer = new byte[65336];
                        int read;
                        // Copies in buffer-sized chunks until Read returns 0, so streams of any
                        // length are read in full.
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                            result.Write(buffer, 0, read);
                    }
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// Instead of returning raw bytes, this overload parses the metadata and returns only the
        /// elements that match one tag name.
        /// </summary>
        public byte[] GetXmpMetadata(string name)
        {
            AssertDocument();
            using (IStreamSource5 source = this.Document.gxhg())
            {
                // With no metadata source there is nothing to parse, so an empty array is returned
                // before any XML work.
                if (source == null)
                    return new byte[0];
                XmpDocument xmpDocument = new XmpDocument();
                xmpDocument.Load(source.GetInputStream());
                // GetElementsByTagName matches the qualified name, so a name like "dc:title" needs
                // the prefix as it appears in the XML.
                XmlNodeList elementsByTagName = xmpDocument.GetElementsByTagName(name);
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    XmlWriter writer = new XmlTextWriter((Stream)memoryStream, System.Text.Encoding.ASCII);
                    // Matching elements are written one after another in document order with no
                    // wrapping root, so more than one match gives an XML fragment rather than a
                    // full document.
                    for (int i = 0; i < elementsByTagName.Count; ++i)
                        elementsByTagName.Item(i).WriteTo(writer);
                    // Close flushes the writer; without it, buffered output could be missing from
                    // the array built on the next line.
                    writer.Close();
                    return memoryStream.ToArray();
                }
            }
        }

        #region IDictionary<string,Value> Members

        /// <summary>
        /// The KeyValuePair-based members below complete the IDictionary and ICollection contracts
        /// by forwarding straight to the metadata.
        /// </summary>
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

        public void Add(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            Document.Metadata.Add(item);
        }

        /// <summary>
        /// Unlike Contains(string), this overload is given a whole key/value pair and passes it on
        /// unchanged to the metadata.
        /// </summary>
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
