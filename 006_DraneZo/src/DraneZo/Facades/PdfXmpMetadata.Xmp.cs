using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo.Exceptions;
using DraneZo.Forms;

#if !Html
namespace DraneZo.Facades
{
    /// <summary>
    /// Provides access to PDF metadata in XMP format 
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>, ICollection<KeyValuePair<string, XmpValue>>, IEnumerable<KeyValuePair<string, XmpValue>>
    {
        /// <summary>
        /// Registers namespace prefix and uri if it isn't registered yet.
        /// </summary>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
        }

        /// <summary>
        /// Registers namespace prefix, uri and schema description if it isn't registered yet.
        /// </summary>
        private void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaDescription)
        {
            AssertDocument();
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
        }

        /// <summary>
        /// Returns namespace uri registered for the given prefix or null if such prefix isn't registered.
        /// </summary>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>
        /// Returns prefix registered for the given namespace uri or null if such namespace uri isn't registered.
        /// </summary>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// Adds a specified item to the XMP metadata stream.
        /// </summary>
        /// <param name="key">Metadata property.</param>
        /// <param name="value">Metadata value.</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();
            RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
            Document.Metadata.Add(DefaultPropertyNameToString(key), value);
        }

        /// <summary>
        /// Adds a new PDF/A extension schema to the XMP metadata stream.
        /// </summary>
        /// <param name="xmpPdfAExtensionObject">XMP metadata object containing extension schema.</param>
        /// <param name="namespacePrefix">Schema's namespace prefix.</param>
        /// <param name="namespaceUri">Schema's namespace URI.</param>
        /// <param name="schemaDescription">Schema's description.</param>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            if (string.IsNullOrEmpty(namespacePrefix))
                throw new System.ArgumentNullException("namespacePrefix");
            if(string.IsNullOrEmpty(namespaceUri))
                throw new System.ArgumentNullException("namespaceUri");

            AssertDocument();
            RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
            Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }
        /// <summary>
        /// Removes all items from the XMP metadata stream.
        /// </summary>
        public void Clear()
        {
            AssertDocument();
            Document.Metadata.Clear();
        }

        /// <summary>
        /// Removes the element from the XMP metadata stream.
        /// </summary>
        /// <param name="key">Metadata property.</param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();
            Document.Metadata.Remove(DefaultPropertyNameToString(key));
        }

        /// <summary>
        /// Adds a specified item to the XMP metadata stream.
        /// </summary>
        /// <param name="key">The key of the value to add.</param>
        /// <param name="value">The value of the value to add.</param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Adds a custom metadata property to the XMP metadata stream.
        /// </summary>
        /// <param name="key">Custom metadata property</param>
        /// <param name="value">Custom metadata value</param>
        public void Add(string key, object value)
        {
            AssertDocument();
            Document.Metadata.Add(key, new XmpValue(value));
        }


        /// <summary>
        /// Checks if the collection contains the item with the given key.
        /// </summary>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }

        /// <summary>
        /// Checks if the collection contains the item with the given key.
        /// </summary>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(DefaultPropertyNameToString(property));
        }

        #region IEnumerable<KeyValuePair<string,XmpValue>> Members

        /// <summary>
        /// Returns an enumerator that iterates through the pairs key-value contained in this collection.
        /// </summary>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        #endregion IEnumerable<KeyValuePair<string,XmpValue>> Members

        #region IDictionary<string,XmpValue> Members

        /// <summary>
        /// Gets an ICollection containing the keys of this collection. 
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
        /// Removes the pair key-value with the specified key from the metadata collection.
        /// </summary>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>
        /// Gets an <see cref="IDictionary{XmpPdfAExtensionSchema}"/> containing the extension fields of this collection.
        /// </summary>
        public System.Collections.Generic.IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
        {
            get
            {
                AssertDocument();
                return Document.Metadata.ExtensionFields;
            }
        }

        /// <summary>
        /// Gets an ICollection containing the values in this collection. 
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
        /// Gets or sets XmpValue by key.
        /// </summary>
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
        #endregion IDictionary<string,XmpValue> Members

        #region ICollection<KeyValuePair<string,XmpValue>> Members

        /// <summary>
        /// Determines whether the collection has a fixed size.
        /// </summary>
        public bool IsFixedSize
        {
            get { return false; }
        }

        /// <summary>
        /// Determines whether the collection is read only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Copies elements of this collection to the specified array.
        /// </summary>
        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            AssertDocument();
            Document.Metadata.CopyTo(array, index);
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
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
        /// Determines whether the collection is synchronized.
        /// </summary>
        public bool IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets synchronization primitive. This member is reserved.
        /// </summary>
        public object SyncRoot
        {
            get { return this; }
        }

        #endregion ICollection<KeyValuePair<string,XmpValue>> Members

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        #endregion IEnumerable Members

        /// <summary>
        /// Gets or sets default metadata value for specified property.
        /// </summary>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get
            {
                return Document.Metadata[DefaultPropertyNameToString(key)];
            }
            set
            {
                RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
                Document.Metadata[DefaultPropertyNameToString(key)] = value;
            }
        }

        /// <summary>
        /// Returns string representation of DefaultMetadataProperties value;
        /// </summary>
        private string DefaultPropertyNameToString(DraneZo.Facades.DefaultMetadataProperties prop)
        {
            string propertyName = string.Empty;
            switch (prop)
            {
                case DraneZo.Facades.DefaultMetadataProperties.Advisory:
                    propertyName = "xmp:Advisory";
                    break;
                case DraneZo.Facades.DefaultMetadataProperties.BaseURL:
                    propertyName = "xmp:BaseURL";
                    break;
                case DraneZo.Facades.DefaultMetadataProperties.CreateDate:
                    propertyName = "xmp:CreateDate";
                    break;
                case DraneZo.Facades.DefaultMetadataProperties.CreatorTool:
                    propertyName = "xmp:CreatorTool";
                    break;
                case DraneZo.Facades.DefaultMetadataProperties.Identifier:
                    propertyName = "xmp:Identifier";
                    break;
                case DraneZo.Facades.DefaultMetadataProperties.MetadataDate:
                    propertyName = "xmp:MetadataDate";
                    break;
                case DraneZo.Facades.DefaultMetadataProperties.ModifyDate:
                    propertyName = "xmp:ModifyDate";
                    break;
                case DraneZo.Facades.DefaultMetadataProperties.Nickname:
                    propertyName = "xmp:Nickname";
                    break;
                case DraneZo.Facades.DefaultMetadataProperties.Thumbnails:
                    propertyName = "xmp:Thumbnails";
                    break;
                default:
                    propertyName = prop.ToString();
                    break;
            }
            return propertyName;
        }

        /// <summary>
        /// Gets xmp metadata stream as a byte array.
        /// </summary>
        /// <returns>XMP metadata byte array</returns>
        public byte[] GetXmpMetadata()
        {
            AssertDocument();
            using(var ms = new System.IO.MemoryStream())
            {
                using (IStreamSession metadataSession = Document.GetXmpMetadata())
                {
                    if (metadataSession != null)
                    {
                        Stream metadataStream = metadataSession.GetStream();
                        byte[] buf = new byte[65336];
                        int bytesRead;
                        while ((bytesRead = metadataStream.Read(buf, 0, buf.Length)) > 0)
                            ms.Write(buf, 0, bytesRead);
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Gets xmp metadata CData as a byte array.
        /// </summary>
        /// <param name="name">tag name</param>
        /// <returns>XMP metadata byte array</returns>
        public byte[] GetXmpMetadata(string name)
        {
            AssertDocument();
            using (IStreamSession metadataSession = Document.GetXmpMetadata())
            {
                if (metadataSession == null)
                    return new byte[0];
                var xmlDocument = new SafeXmlDocument();
                xmlDocument.Load(metadataSession.GetStream());
                XmlNodeList nodeList = xmlDocument.GetElementsByTagName(name);
                using (MemoryStream ms = new MemoryStream())
                {
                    XmlWriter wr = new XmlTextWriter(ms, Encoding.ASCII);
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        nodeList.Item(i).WriteTo(wr);
                    }
                    wr.Close();
                    return ms.ToArray();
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
#endif
