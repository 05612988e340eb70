using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using DraneZo.Metadata;

namespace DraneZo.Facades
{
    /// <summary>
    /// Enables you to work with XMP metadata, which is usually included with a PDF to provide information about the document. 
    /// You can add a new XMP schema to a given PDF and retrieve XMP schemas from a PDF’s metadata stream.
    /// The class implements <see cref="System.Collections.Generic.IDictionary{String,DraneZo.Metadata.XmpValue}"/>,
    /// so you can use XMP schema properties as a dictionary.
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>
    {
        /// <summary>
        /// Registers namespace.
        /// </summary>
        /// <param name="prefix">Namespace prefix ("dc" for DublinCore).</param>
        /// <param name="namespaceURI">Namespace URI ("http://purl.org/dc/elements/1.1/" for DublinCore).</param>
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            AssertDocument();

            // The first URI registered for a prefix wins. A later call with the same prefix and a
            // different URI returns here without changing anything, so repeated calls are
            // harmless.
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) != null)
            {
                return;
            }

            Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);

        }

        /// <summary>
        /// Registers namespace.
        /// </summary>
        /// <param name="prefix">Namespace prefix ("dc" for DublinCore).</param>
        /// <param name="namespaceURI">Namespace URI ("http://purl.org/dc/elements/1.1/" for DublinCore).</param>
        /// <param name="schemaDescription">Short description the schema namespace.</param>
        private void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaDescription)
        {
            AssertDocument();

            // As in the public overload, a prefix that is already registered keeps its URI, and
            // the description passed here is not applied.
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) != null)
            {
                return;
            }

            Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
        }

        /// <summary>
        /// Gets namespace URI by known prefix.
        /// </summary>
        /// <param name="prefix">Namespace prefix ("dc" for DublinCore).</param>
        public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();
            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>
        /// Gets prefix by known namespace URI.
        /// </summary>
        /// <param name="namespaceURI">Namespace URI ("http://purl.org/dc/elements/1.1/" for DublinCore).</param>
        public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();
            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        #region IDictionary implementation

        /// <summary>
        /// Adds an element with the specified property (<see cref="DefaultMetadataProperties"/>)
        /// and value to the current <see cref="PdfXmpMetadata"/> dictionary
        /// </summary>
        /// <param name="key">
        /// The property (<see cref="DefaultMetadataProperties"/>)
        /// of the element to add.
        /// </param>
        /// <param name="value">
        /// The <see cref="XmpValue"/> of the element to add. The value can be null.
        /// </param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();
            {
                // Every name mapped by GetPdfXmpSchemaPropertyName except the fallback carries the
                // "xmp" prefix, so that prefix is registered before the entry is added. If it is
                // already known, the call does nothing.
                RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
                Document.Metadata.Add(GetPdfXmpSchemaPropertyName(key), value);
            }
        }

        /// <summary>
        /// Adds XMP Pdf/A Extension object to the root tag.
        /// </summary>
        /// <param name="xmpPdfAExtensionObject"><see cref="XmpPdfAExtensionObject"/> object instance</param>
        /// <param name="namespacePrefix">Namespace prefix ("dc" for DublinCore).</param>
        /// <param name="namespaceUri">Namespace URI ("http://purl.org/dc/elements/1.1/" for DublinCore).</param>
        /// <param name="schemaDescription">Short description the schema namespace.</param>
        public void Add(
            XmpPdfAExtensionObject xmpPdfAExtensionObject,
            string namespacePrefix,
            string namespaceUri,
            string schemaDescription)
        {
            // Both checks reject an empty string as well as null, and both raise
            // ArgumentNullException, so an empty prefix or URI never reaches registration.
            if (string.IsNullOrEmpty(namespacePrefix))
            {
                throw new ArgumentNullException("namespacePrefix");
            }
            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException("namespaceUri");
            }
            AssertDocument();
            // The prefix and its description are registered before the object is added, and the
            // object is keyed by that prefix rather than by a property name.
            RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
            Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        /// <summary>
        /// Removes all the elements from the current <see cref="PdfXmpMetadata"/>
        /// dictionary.
        /// </summary>
        public void Clear()
        {
            AssertDocument();

            Document.Metadata.Clear();

        }

        /// <summary>
        /// Removes the element with the specified property (<see cref="DefaultMetadataProperties"/>)
        /// from the current <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <param name="key">
        /// The property (<see cref="DefaultMetadataProperties"/>)
        /// of the element to remove.
        /// </param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();

            // Uses the same name mapping as Add, so a member without an explicit case removes the
            // entry named after that bare member.
            Document.Metadata.Remove(GetPdfXmpSchemaPropertyName(key));

        }

        /// <summary>
        /// Adds an element with the provided key and value to the
        /// current <see cref="PdfXmpMetadata"/>
        /// dictionary.
        /// </summary>
        /// <param name="key">
        /// The object to use as the key of the element to add.
        /// </param>
        /// <param name="value">
        /// The object to use as the <see cref="XmpValue"/>  of the element to add.
        /// </param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();

            Document.Metadata.Add(key, value);

        }

        /// <summary>
        /// Adds an element with the provided key and value to the
        /// current <see cref="PdfXmpMetadata"/>
        /// dictionary.
        /// </summary>
        /// <param name="key">
        /// The object to use as the key of the element to add.
        /// </param>
        /// <param name="value">
        /// The object to use as the <see cref="XmpValue"/>  of the element to add.
        /// </param>
        public void Add(string key, object value)
        {
            AssertDocument();
            // An argument whose static type is XmpValue binds to the more specific overload above.
            // Only other types, or an XmpValue held in an object variable, are wrapped in a new
            // XmpValue here.
            Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>
        /// Determines whether the current <see cref="PdfXmpMetadata"/>
        /// contains a specific key.
        /// </summary>
        /// <param name="key">
        /// The key to locate in the current <see cref="PdfXmpMetadata"/>.
        /// </param>
        /// <returns>
        /// true if the current <see cref="PdfXmpMetadata"/>
        /// contains an element with the key;
        /// otherwise, false.
        /// </returns>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }

        /// <summary>
        /// Determines whether the current <see cref="PdfXmpMetadata"/>
        /// contains a specific key <see cref="DefaultMetadataProperties"/>.
        /// </summary>
        /// <param name="property">
        /// The key (property) to locate in the current <see cref="PdfXmpMetadata"/>.
        /// </param>
        /// <returns>
        /// true if the current <see cref="PdfXmpMetadata"/>
        /// contains an element with the specified key;
        /// otherwise, false.
        /// </returns>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(GetPdfXmpSchemaPropertyName(property));
        }

        /// <summary>
        /// Returns an <see cref="System.Collections.Generic.IEnumerator{KeyValuePair{String,XmpValue}}"/> that iterates
        /// through the current <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator"/> for the current <see cref="PdfXmpMetadata"/>.
        /// </returns>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Gets an <see cref="System.Collections.Generic.ICollection{T}"/>
        /// containing the keys of the current <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Collections.Generic.ICollection{T}"/> 
        /// containing the keys of the current <see cref="PdfXmpMetadata"/>.
        /// </returns>
        public ICollection<string> Keys
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Keys;
            }
        }

        /// <summary>
        /// Removes the element with the specified key from the current
        /// <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <param name="key">
        /// The key of the element to remove.
        /// </param>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>
        /// Gets the Pdf/A Extension schemas of the <see cref="PdfXmpMetadata"/>
        /// dictionary, including those added via <see cref="PdfXmpMetadata.Add(DraneZo.Metadata.XmpPdfAExtensionObject, string, string, string)"/> method.
        /// </summary>
        /// <value>
        /// The Pdf/A Extension schemas keyed by namespace prefix.
        /// </value>
        public IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
        {
            get
            {
                AssertDocument();
                return Document.Metadata.ExtensionFields;
            }
        }

        /// <summary>
        /// Gets an <see cref="System.Collections.Generic.ICollection{T}"/>
        /// containing the <see cref="XmpValue"/> of the current <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Collections.Generic.ICollection{T}"/> 
        /// containing the <see cref="XmpValue"/> of the current <see cref="PdfXmpMetadata"/>.
        /// </returns>
        public ICollection<XmpValue> Values
        {
            get
            {
                AssertDocument();
                return Document.Metadata.Values;
            }
        }

        /// <summary>
        /// Gets or sets the element with the specified key.
        /// </summary>
        /// <param name="key">
        /// The key of the element to get or set.
        /// </param>
        /// <returns>
        /// The element with the specified key.
        /// </returns>
        /// <exception cref="Metadata.MetadataValueTypeMismatchException">
        /// <para>The property has already been added with a different type.</para>
        /// </exception>
        /// <exception cref="Metadata.UnknownNamespaceException">
        /// <para>An element with the specified key does not exist in the current <see cref="PdfXmpMetadata"/>.</para>
        /// <para>-or-</para>
        /// <para>The property "key" belongs to unknown namespace - it should be added via <see cref="RegisterNamespaceURI(string, string)"/> method.</para>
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
        /// Gets a value indicating whether the <see cref="PdfXmpMetadata"/>
        /// has a fixed size.
        /// </summary>
        /// <returns>
        /// true if the <see cref="PdfXmpMetadata"/>
        /// has a fixed size; otherwise, false.
        /// The default is false.
        /// </returns>
        public bool IsFixedSize
        {
            // Entries can be added and removed freely, so the dictionary reports neither a fixed
            // size nor read-only.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="PdfXmpMetadata"/>
        /// is read-only.
        /// </summary>
        /// <returns>
        /// false because the <see cref="PdfXmpMetadata"/> is not read-only.
        /// </returns>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Copies the elements of the current <see cref="PdfXmpMetadata"/> to a
        /// one-dimensional <see cref="System.Array"/>,
        /// starting at the specified index in the target array.
        /// </summary>
        /// <param name="array">
        /// The target <see cref="System.Array"/> to copy the elements of the
        /// current <see cref="PdfXmpMetadata"/> to.
        /// </param>
        /// <param name="index">
        /// The zero-based index in array at which copying begins.
        /// </param>
        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            AssertDocument();

            Document.Metadata.CopyTo(array, index);

        }

        /// <summary>
        /// Gets the number of elements contained in the current
        /// <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <returns>
        /// The number of elements contained in the current 
        /// <see cref="PdfXmpMetadata"/>.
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
        /// Gets a value indicating whether access to the current
        /// <see cref="PdfXmpMetadata"/> is synchronized (thread safe).
        /// </summary>
        /// <returns>
        /// true if access to the current <see cref="PdfXmpMetadata"/>
        /// is synchronized (thread safe); otherwise, false.
        /// </returns>
        public bool IsSynchronized
        {
            // No locking is done by this class. SyncRoot returns this facade, so callers sharing
            // it across threads must lock on that object themselves.
            get { return false; }
        }

        /// <summary>
        /// Gets an object that can be used to synchronize access to the current
        /// <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <returns>
        /// An object that can be used to synchronize access to the current
        /// <see cref="PdfXmpMetadata"/>.
        /// </returns>
        public object SyncRoot
        {
            get { return this; }
        }

        /// <summary>
        /// Returns an <see cref="IEnumerator"/> that iterates
        /// through the <see cref="PdfXmpMetadata"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator"/> for the 
        /// current <see cref="PdfXmpMetadata"/>.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Gets or sets the element with the specified key.
        /// </summary>
        /// <param name="key">
        /// The property (<see cref="DefaultMetadataProperties"/>) of the element to get or set.
        /// </param>
        /// <returns>
        /// The element with the specified key.
        /// </returns>
        public XmpValue this[DefaultMetadataProperties key]
        {
            get { return Document.Metadata[GetPdfXmpSchemaPropertyName(key)]; }
            set
            {
                // Registers "xmp" first, as Add does, because the mapped names carry that prefix.
                RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
                Document.Metadata[GetPdfXmpSchemaPropertyName(key)] = value;
            }
        }

        /// <summary>
        /// Maps the listed properties to "xmp:"-qualified names; for example, CreateDate becomes
        /// "xmp:CreateDate".
        /// </summary>
        private string GetPdfXmpSchemaPropertyName(DefaultMetadataProperties property)
        {
            var item = string.Empty;

            switch (property)
            {
                case DefaultMetadataProperties.Advisory:
                    item = "xmp:Advisory";
                    break;
                case DefaultMetadataProperties.BaseURL:
                    item = "xmp:BaseURL";
                    break;
                case DefaultMetadataProperties.CreateDate:
                    item = "xmp:CreateDate";
                    break;
                case DefaultMetadataProperties.CreatorTool:
                    item = "xmp:CreatorTool";
                    break;
                case DefaultMetadataProperties.Identifier:
                    item = "xmp:Identifier";
                    break;
                case DefaultMetadataProperties.MetadataDate:
                    item = "xmp:MetadataDate";
                    break;
                case DefaultMetadataProperties.ModifyDate:
                    item = "xmp:ModifyDate";
                    break;
                case DefaultMetadataProperties.Nickname:
                    item = "xmp:Nickname";
                    break;
                case DefaultMetadataProperties.Thumbnails:
                    item = "xmp:Thumbnails";
                    break;
                default:
                    // Fallback for members without a case: the enum name as is, with no prefix.
                    item = property.ToString();
                    break;
            }
            return item;
        }

        /// <summary>
        /// Gets XML document part of XMP Metadata
        /// </summary>
        public byte[] GetXmpMetadata()
        {
            AssertDocument();
            using (var outputStream = new MemoryStream())
            {
                // When the document has no metadata storage, nothing is copied and an empty array
                // is returned.
                IPackageStorage metadataStream = Document.GetMetadataStorage();
                if (metadataStream != null)
                {
                    // The storage is disposed once its content has been copied into outputStream.
                    using (metadataStream)
                    {
                        Stream inputStream = metadataStream.OpenRead();
                        // The buffer size only sets how many reads the copy takes. The loop ends
                        // when Read returns 0 at the end of the stream.
                        byte[] buffer = new byte[65336];
                        int bytesRead = 0;
                        while ((bytesRead = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outputStream.Write(buffer, 0, bytesRead);
                        }
                    }
                }
                return outputStream.ToArray();
            }
        }

        /// <summary>
        /// Gets XML Fragment of all elements with the specified name.
        /// </summary>
        /// <param name="name">
        /// Object name to search. Values like "rdf:RDF", "rdf:Description", "xmp:CreatorTool", "dc:mediaType" are allowed.
        /// If no element is found an empty fragment is returned.
        /// </param>
        public byte[] GetXmpMetadata(string name)
        {
            AssertDocument();
            using (IPackageStorage metadataStream = Document.GetMetadataStorage())
            {
                if (metadataStream == null)
                {
                    return new byte[0];
                }
                XmlContentDocument xmpMetadata = new XmlContentDocument();
                xmpMetadata.Load(metadataStream.OpenRead());

                // GetElementsByTagName compares against the qualified name as written in the
                // stream. So "dc:mediaType" matches only elements that literally use the dc
                // prefix, and the same element written with another prefix is not found.
                XmlNodeList selectedNodes = xmpMetadata.GetElementsByTagName(name);

                using (MemoryStream outputStream = new MemoryStream())
                {
                    // Matching elements are written one after another with no enclosing root and
                    // no XML declaration. With two or more matches the result is a fragment rather
                    // than one XML document; with no matches the array is empty.
                    XmlWriter textWriter = new XmlTextWriter(outputStream, Encoding.ASCII);
                    for (int index = 0; index < selectedNodes.Count; index++)
                    {
                        selectedNodes.Item(index).WriteTo(textWriter);
                    }
                    // Close flushes buffered output into outputStream, so ToArray must come after
                    // it or the end of the fragment is lost. ToArray still works after the memory
                    // stream has been closed by the writer.
                    textWriter.Close();
                    return outputStream.ToArray();
                }
            }
        }

        /// <summary>
        /// The remaining members satisfy IDictionary and ICollection by passing straight to
        /// Document.Metadata after the document check.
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
