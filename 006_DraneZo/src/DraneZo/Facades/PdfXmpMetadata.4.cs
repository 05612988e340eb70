/*
 * Exposes the bound document's XMP metadata as a string-keyed dictionary of XmpValue entries. Most
 * members call AssertDocument and then hand the call to Document.Metadata unchanged. Overloads
 * keyed by DefaultMetadataProperties turn the enum into a string key through GetPropertyKey. Add
 * and the enum indexer setter first register one fixed prefix and URI pair if that prefix is
 * unknown. The two GetXmpMetadata methods read the metadata stream from the document's stream
 * context, either as raw bytes or as the XML elements that match a tag name. IsFixedSize,
 * IsReadOnly and IsSynchronized always return false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace DraneZo.Facades
{
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>, ICollection<KeyValuePair<string, XmpValue>>, IEnumerable<KeyValuePair<string, XmpValue>>, IEnumerable
    {
        /// <summary>
        /// Registers the pair only when the prefix has no URI yet. A prefix already mapped, even to
        /// a different URI, keeps its old mapping, and no error is raised.
        /// </summary>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            AssertDocument();
            if (this.Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                this.Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
            }
        }

        /// <summary>
        /// Same first-registration-wins rule as RegisterNamespaceURI, but passes a schema
        /// description along with the pair; only the extension-object Add uses it.
        /// </summary>
        private void RegisterExtensionNamespace(string prefix, string namespaceUri, string schemaDescription)
        {
            AssertDocument();
            if (this.Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                this.Document.Metadata.RegisterNamespaceUri(prefix, namespaceUri, schemaDescription);
            }
        }

        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return this.Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return this.Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// The fixed prefix pair is registered before the entry is stored. Because of the
        /// first-registration-wins rule, calling this overload repeatedly registers nothing after
        /// the first call.
        /// </summary>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();
            RegisterNamespaceURI(StringTable3.fnyf(-1479575672), StringTable3.fnyf(-1480433108));
            this.Document.Metadata.Add(GetPropertyKey(key), value);
        }

        /// <summary>
        /// Both arguments are checked before the document is touched, and an empty string throws
        /// ArgumentNullException just as null does. schemaDescription is not checked. The extension
        /// object is stored under the prefix itself as its key.
        /// </summary>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new ArgumentNullException(StringTable3.fnyf(-1480543318));
            }
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException(StringTable3.fnyf(-1480543657));
            }
            AssertDocument();
            RegisterExtensionNamespace(namespacePrefix, namespaceUri, schemaDescription);
            this.Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        public void Clear()
        {
            AssertDocument();
            this.Document.Metadata.Clear();
        }

        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();
            this.Document.Metadata.Remove(GetPropertyKey(key));
        }

        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            this.Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Wraps any object in a new XmpValue so that it can go into the XmpValue-typed store.
        /// </summary>
        public void Add(string key, object value)
        {
            AssertDocument();
            this.Document.Metadata.Add(key, new XmpValue(value));
        }

        public bool Contains(string key)
        {
            AssertDocument();
            return this.Document.Metadata.Contains(key);
        }

        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return this.Document.Metadata.Contains(GetPropertyKey(property));
        }

        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return this.Document.Metadata.GetEnumerator();
        }

        public ICollection<string> Keys
        {
            get
            {
                AssertDocument();
                return this.Document.Metadata.Keys;
            }
        }

        public bool Remove(string key)
        {
            AssertDocument();
            return this.Document.Metadata.Remove(key);
        }

        public IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
        {
            get
            {
                AssertDocument();
                return this.Document.Metadata.ExtensionFields;
            }
        }

        public ICollection<XmpValue> Values
        {
            get
            {
                AssertDocument();
                return this.Document.Metadata.Values;
            }
        }

        public XmpValue this[string key]
        {
            get
            {
                AssertDocument();
                return this.Document.Metadata[key];
            }
            set
            {
                AssertDocument();
                this.Document.Metadata[key] = value;
            }
        }

        /// <summary>
        /// Together with IsReadOnly and IsSynchronized, returns a constant and does not depend on
        /// the document.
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
            this.Document.Metadata.CopyTo(array, index);
        }

        public int Count
        {
            get
            {
                AssertDocument();
                return this.Document.Metadata.Count;
            }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// The facade itself serves as the lock object, not the underlying metadata store.
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return this.Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// The getter only translates the key. Like Add(DefaultMetadataProperties, XmpValue), the
        /// setter first ensures the fixed prefix pair is registered.
        /// </summary>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get
            {
                return this.Document.Metadata[GetPropertyKey(key)];
            }
            set
            {
                RegisterNamespaceURI(StringTable3.fnyf(-1479575672), StringTable3.fnyf(-1480433108));
                this.Document.Metadata[GetPropertyKey(key)] = value;
            }
        }

        /// <summary>
        /// Nine enum members map to stored key strings. Any other value falls back to the text of
        /// its enum name, so a member added later without a case here is looked up under its own
        /// identifier.
        /// </summary>
        private string GetPropertyKey(DefaultMetadataProperties property)
        {
            switch (property)
            {
                case DefaultMetadataProperties.Advisory:
                    return StringTable3.fnyf(-1480543680);
                case DefaultMetadataProperties.BaseURL:
                    return StringTable3.fnyf(-1480543627);
                case DefaultMetadataProperties.CreateDate:
                    return StringTable3.fnyf(-1479719330);
                case DefaultMetadataProperties.CreatorTool:
                    return StringTable3.fnyf(-1479719320);
                case DefaultMetadataProperties.Identifier:
                    return StringTable3.fnyf(-1480543641);
                case DefaultMetadataProperties.MetadataDate:
                    return StringTable3.fnyf(-1480543718);
                case DefaultMetadataProperties.ModifyDate:
                    return StringTable3.fnyf(-1479719307);
                case DefaultMetadataProperties.Nickname:
                    return StringTable3.fnyf(-1480543693);
                case DefaultMetadataProperties.Thumbnails:
                    return StringTable3.fnyf(-1480543708);
                default:
                    return property.ToString();
            }
        }

        /// <summary>
        /// Copies the raw metadata stream into a byte array chunk by chunk. If hdlx returns no
        /// context, the result is an empty array. The context is disposed in the inner finally even
        /// when a read throws. The output stream is disposed only after ToArray has taken a copy of
        /// its contents.
        /// </summary>
        public byte[] GetXmpMetadata()
        {
            AssertDocument();
            MemoryStream output = new MemoryStream();
            try
            {
                IStreamContext context = this.Document.hdlx();
                if (context != null)
                {
                    try
                    {
                        Stream input = context.GetInputStream();
                        byte[] buffer = new byte[65336];
                        int read;
                        // Stream.Read returns 0 only at end of stream, so this loop ends after the
                        // last partial chunk is written.
                        while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                        }
                    }
                    finally
                    {
                        context.Dispose();
                    }
                }
                return output.ToArray();
            }
            finally
            {
                output.Dispose();
            }
        }

        /// <summary>
        /// Parses the metadata stream as XML and serializes every element whose qualified name
        /// equals name, in document order. The results are written back to back as ASCII with no
        /// enclosing root. If there is no context, the result is an empty array.
        /// </summary>
        public byte[] GetXmpMetadata(string name)
        {
            AssertDocument();
            IStreamContext context = this.Document.hdlx();
            if (context == null)
            {
                return new byte[0];
            }
            try
            {
                XmpDocument xmpDocument = new XmpDocument();
                // With a null resolver, Load does not fetch external DTDs or entities that the
                // metadata refers to.
                xmpDocument.XmlResolver = null;
                xmpDocument.Load(context.GetInputStream());
                // GetElementsByTagName matches the element's Name, which includes the prefix, so a
                // caller must pass the prefixed form if the element has one.
                XmlNodeList nodes = xmpDocument.GetElementsByTagName(name);
                MemoryStream output = new MemoryStream();
                try
                {
                    XmlWriter writer = new XmlTextWriter(output, Encoding.ASCII);
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        nodes.Item(i).WriteTo(writer);
                    }
                    // Close flushes the writer's buffered text into the MemoryStream. Without it,
                    // ToArray could miss the last nodes written.
                    writer.Close();
                    return output.ToArray();
                }
                finally
                {
                    output.Dispose();
                }
            }
            finally
            {
                context.Dispose();
            }
        }

        public bool ContainsKey(string key)
        {
            AssertDocument();
            return this.Document.Metadata.ContainsKey(key);
        }

        public bool TryGetValue(string key, out XmpValue value)
        {
            AssertDocument();
            return this.Document.Metadata.TryGetValue(key, out value);
        }

        public void Add(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            this.Document.Metadata.Add(item);
        }

        public bool Contains(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return this.Document.Metadata.Contains(item);
        }

        public bool Remove(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return this.Document.Metadata.Remove(item);
        }
    }
}
