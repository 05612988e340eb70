using DraneZo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace DraneZo.Facades
{
    //
    // Summary:
    //     Represents Metadata that is stored in XML within a PDF file. The class encapsulates
    //     the XMP information of the PDF file.
    public sealed class  PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>, ICollection<KeyValuePair<string, XmpValue>>, IEnumerable<KeyValuePair<string, XmpValue>>, IEnumerable
    {
        /// <summary>
        /// Registers/set a namespace prefix and namespace URI.
        /// </summary>
        /// <param name="prefix">Prefix to set or update (without trailing ':')</param>
        /// <param name="namespaceURI">Namespace URI open 'http://' or 'https://' it must to be valid according to Xmp specification</param>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            AssertDocument();
            // An already registered prefix keeps its current URI, so calling this again with a
            // different URI for the same prefix changes nothing.
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
            }
        }

        /// <summary>
        /// Registers a namespace URI, it used inside Add(XmpPDFAExtensionObject) method.
        /// </summary>
        /// <param name="prefix">Prefix</param>
        /// <param name="namespaceURI">NamespaseURI</param>
        private void RegisterNamespaceURI(string prefix, string namespaceURI, string description)
        {
            AssertDocument();
            // As in the public overload, the URI and description are applied only the first time a
            // prefix is registered. Later calls for that prefix are ignored.
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            {
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, description);
            }
        }

        /// <summary>
        /// This method returns the namespace URI related to the namespace prefix
        /// </summary>
        /// <param name="prefix">String containing the prefix for which the namespace URI will be returned</param>
        /// <returns>Returns the URI as a string</returns>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }


        /// <summary>
        /// This method returns the prefix for which a specific namespace URI has been registered
        /// </summary>
        /// <param name="namespaceURI">String containing the namespace URI for which the prefix will be returned</param>
        /// <returns>Returns the prefix as a string</returns>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// Adds an item that has the <see cref="T:DraneZo.Facades.DefaultMetadataProperties" /> enumeration to the document.
        /// </summary>
        /// <param name="key">The enumeration item.</param>
        /// <param name="value">The value to set.</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();
            // The "pdf" prefix is ensured before writing. If "pdf" is already mapped, its existing
            // URI stays.
            RegisterNamespaceURI("pdf", "http://ns.adobe.com/pdf/1.3/");
            Document.Metadata.Add(GetPropertyName(key), value);
        }

        /// <summary>
        /// Adds a Pdf Extension Schema to the Pdf Extension Objects
        /// </summary>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
        {
            // An empty prefix is rejected with ArgumentNullException as well, not
            // ArgumentException.
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new ArgumentNullException("namespacePrefix");
            }

            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri");
            }

            // The arguments are checked before the document, so a bad prefix or URI is reported
            // even when no document is bound.
            AssertDocument();
            // The namespace is registered before the schema object is stored under its prefix, so
            // the prefix is already known when the object is added.
            RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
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
        /// Removes the metadata item that has the <see cref="DefaultMetadataProperties"/> enumeration.
        /// </summary>
        /// <param name="key">Item to remove.</param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();
            Document.Metadata.Remove(GetPropertyName(key));
        }

        /// <summary>
        /// Adds an item to the <see cref="XmpValue"/>.
        /// </summary>
        /// <param name="key">Item to add</param>
        /// <param name="value">Value to add</param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Adds the given item to the collection.
        /// </summary>
        /// <param name="key">Item to add.</param>
        /// <param name="value">Value to add.</param>
        public void Add(string key, object value)
        {
            AssertDocument();
            // Any object is wrapped in a new XmpValue. An argument whose static type is XmpValue
            // binds to the other overload and is stored unwrapped.
            Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>
        /// Determines whether the collection contains the specified item.
        /// </summary>
        /// <param name="key">Item to look for.</param>
        /// <returns><c>true</c> if the item is found; otherwise <c>false</c>.</returns>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }

        /// <summary>
        /// Determines whether the collection contains the given meta-data item.
        /// </summary>
        /// <param name="property">Item to look</param>
        /// <returns>True if the item is found; otherwise False</returns>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(GetPropertyName(property));
        }

        /// <summary>
        /// Retrieves an enumerator to traverse the collection.
        /// </summary>
        /// <returns>The associated rnumerator</returns>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }


        /// <summary>
        /// Retrieves the collection of keys.
        /// </summary>
        public ICollection<string> Keys
        {
            get
            {
                AssertDocument();
                // This returns the metadata's own key collection, not a snapshot taken by this
                // facade.
                return Document.Metadata.Keys;
            }
        }


        /// <summary>
        /// Removes the specified item from the collection.
        /// </summary>
        /// <param name="key">Item to remove.</param>
        /// <returns><c>ture</c> if the item was remove, otherwise <c>false</c>.</returns>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>
        /// A dictionary containing the extension fields.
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
        /// Retrieves all values from the collection.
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
        /// Gets or sets an element with the specified key.
        /// </summary>
        /// <param name="key">Key of the element.</param>
        /// <returns>Element with the specified key.</returns>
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
        /// Determines whether the metadata has a fixed size.
        /// In this implementation, it is always set to false.
        /// </summary>
        public bool IsFixedSize
        {
            // This is fixed at false; entries can always be added and removed through this facade.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the metadata is in read-only mode.
        /// In this implementation, it is always set to false.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Copies the contents of this collection to the given array starting at the least index.
        /// </summary>
        /// <param name="array">Destination array.</param>
        /// <param name="index">Starting index</param>
        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            AssertDocument();
            Document.Metadata.CopyTo(array, index);
        }

        /// <summary>
        /// Retrieves the number of entries in this collection.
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
        /// Always returns False for this implementation.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Represents the synchronization object of the collection.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                // The facade itself serves as the lock object, so code that locks SyncRoot locks
                // on this instance.
                return this;
            }
        }



        /// <summary>
        /// The non-generic enumerator yields the same KeyValuePair entries as the generic one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Gets or sets an element with given enumeration.
        /// </summary>
        /// <param name="key">Enumeration item.</param>
        /// <returns>Requested element.</returns>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get
            {
                return Document.Metadata[GetPropertyName(key)];
            }
            set
            {
                // The setter ensures the "pdf" prefix first, as Add(DefaultMetadataProperties,
                // XmpValue) does. The getter does no registration.
                RegisterNamespaceURI("pdf", "http://ns.adobe.com/pdf/1.3/");
                Document.Metadata[GetPropertyName(key)] = value;
            }
        }



        /// <summary>
        /// Retrives the property name of the given <see cref="DefaultMetadataProperties"/> enumeration.
        /// </summary>
        /// <param name="property">Enum to get.</param>
        /// <returns>Name of the item.</returns>
        private string GetPropertyName(DefaultMetadataProperties property)
        {
            // Listed members map to "xmp:"-qualified names, for example CreateDate becomes
            // "xmp:CreateDate". Any other member falls back to its bare enum name, with no prefix.
            string pName = string.Empty;
            switch (property)
            {
                case DefaultMetadataProperties.Advisory:
                    pName = "xmp:Advisory";
                    break;
                case DefaultMetadataProperties.BaseURL:
                    pName = "xmp:BaseURL";
                    break;
                case DefaultMetadataProperties.CreateDate:
                    pName = "xmp:CreateDate";
                    break;
                case DefaultMetadataProperties.CreatorTool:
                    pName = "xmp:CreatorTool";
                    break;
                case DefaultMetadataProperties.Identifier:
                    pName = "xmp:Identifier";
                    break;
                case DefaultMetadataProperties.MetadataDate:
                    pName = "xmp:MetadataDate";
                    break;
                case DefaultMetadataProperties.ModifyDate:
                    pName = "xmp:ModifyDate";
                    break;
                case DefaultMetadataProperties.Nickname:
                    pName = "xmp:Nickname";
                    break;
                case DefaultMetadataProperties.Thumbnails:
                    pName = "xmp:Thumbnails";
                    break;
                default:
                    pName = property.ToString();
                    break;
            }
            return pName;
        }

        /// <summary>
        /// Returns the xmp metadata from a PDF.
        /// </summary>
        public byte[] GetXmpMetadata()
        {
            AssertDocument();
            using (var memoryStream = new System.IO.MemoryStream())
            {
                using (IDataStore s = Document.GetMetadata())
                {
                    // When the document has no metadata stream, the result is an empty array, not
                    // null.
                    if (s != null)
                    {
                        Stream streamXMP = s.GetInputStream();
                        byte[] buffer = new byte[65336];
                        int read = 0;
                        // The stream is copied in fixed-size chunks until Read returns 0, so
                        // streams larger than the buffer are copied whole.
                        while ((read = streamXMP.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            memoryStream.Write(buffer, 0, read);
                        }
                    }
                }
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Returns the xmp metadata from a PDF that includes only the elements specified.
        /// </summary>
        /// <param name="name">The name of the XML element(s) to retrieve. </param>
        public byte[] GetXmpMetadata(string name)
        {
            // Like the parameterless overload, this one calls AssertDocument first, and a missing
            // metadata stream gives an empty array.
            AssertDocument();
            using (var stream = Document.GetMetadata())
            {                
                if (stream == null)
                {
                    return new byte[0];
                }
                XmlMetadataDocument doc = new XmlMetadataDocument();
                doc.Load(stream.GetInputStream());
                // This matches on the qualified element name, for example "dc:title", and "*"
                // matches every element.
                XmlNodeList nodeList = doc.GetElementsByTagName(name);
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    // ASCII encoding writes no byte-order mark. No document start is written, so
                    // the result holds only the matched fragments back to back, without a shared
                    // root.
                    XmlWriter writer = new XmlTextWriter(memoryStream, Encoding.ASCII);
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        nodeList.Item(i).WriteTo(writer);
                    }
                    // Close flushes the writer into memoryStream. ToArray must come after it, or
                    // buffered output would be missing.
                    writer.Close();
                    return memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// Determines whether the collection contains an item that has the given key.
        /// </summary>
        /// <param name="key">Key value to locate.</param>
        /// <returns><c>true</c> if the collection contains the key; otherwise <c>false</c>.</returns>
        public bool ContainsKey(string key)
        {
            AssertDocument();
            return Document.Metadata.ContainsKey(key);
        }

        /// <summary>
        /// Retrieves an item that has the given item and 
        /// determines whether the collection contains the specified item.
        /// </summary>
        /// <param name="key">Key to look.</param>
        /// <param name="value">Requested value.</param>
        /// <returns><c>true</c> if the item is found; otherwise <c>false</c>.</returns>
        public bool TryGetValue(string key, out XmpValue value)
        {
            AssertDocument();
            return Document.Metadata.TryGetValue(key, out value);
        }

        /// <summary>
        /// Adds the given item in the collection.
        /// </summary>
        /// <param name="item">Item to add.</param>
        public void Add(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            Document.Metadata.Add(item);
        }

        /// <summary>
        /// Determines whether the given item is available in the collection.
        /// </summary>
        /// <param name="item">Item to find.</param>
        /// <returns><c>true</c> if the item is found; otherwise <c>false</c>.</returns>
        public bool Contains(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Contains(item);
        }

        /// <summary>
        /// Removes the specified item from the collection.
        /// </summary>
        /// <param name="item">Item to remove.</param>
        /// <returns><c>true</c> if the item was successfuly remove; otherwise <c>false</c>.</returns>
        public bool Remove(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Remove(item);
        }
    }
}
