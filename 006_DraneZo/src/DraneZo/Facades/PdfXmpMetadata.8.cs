using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace DraneZo.Facades;

    /// <summary>
    /// Represents XMP metadata.
    /// XMP (Extensible Metadata Platform) is an ISO standard for the creation, processing, and
    /// interchange of standardized and custom metadata for digital documents and data.
    /// </summary>
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>
    {
        /// <summary>
        /// This method allows to register a custom namespace uri with a prefix to it.
        /// 
        /// Consider the following example - We register the namespace uri with the prefix "myns" and add a key value pair to it.
        /// <pre>
        /// <code class="lang-csharp">
        /// var xmp = new DraneZo.Facades.PdfXmpMetadata(yourFile);
        ///
        /// xmp.RegisterNamespaceURI("myns", namespaceUri);
        ///
        /// xmp["myns:My_Property"] = "This is a test!";
        ///
        /// xmp.Save(yourOutputFile);</code></pre>
        /// </summary>
        /// <example>
        /// Consider the following example - add XMP custom metadata:
        /// <code>
        /// using (var xmp = new DraneZo.Facades.PdfXmpMetadata("YourFile.pdf"))
        /// {
        ///     xmp.RegisterNamespaceURI("myns", namespaceUri);
        ///
        ///     xmp["myns:My_Property"] = "This is a test";
        ///
        ///     xmp.Save("TestOut.pdf");
        /// }
        /// </code>
        /// </example>
        /// <param name="prefix">The prefix.</param>
        /// <param name="namespaceURI">The namespace URI.</param>
        /// <seealso cref="GetNamespaceURIByPrefix" />
        /// <seealso cref="GetPrefixByNamespaceURI" />
        public void RegisterNamespaceURI(string prefix, string namespaceURI)
        {
            AssertDocument();

            // A prefix is registered only while it is unbound. If the prefix already maps to a
            // URI, that mapping is kept and the new URI is silently ignored. Repeat calls with the
            // same prefix therefore change nothing.
            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
        }

        /// <summary>
        /// Same first-wins rule as the public overload, but it also passes a schema description.
        /// The extension-object Add uses this overload.
        /// </summary>
        void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaDescription)
        {
            AssertDocument();

            if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
                Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaDescription);
        }

        /// <summary>
        /// Gets the namespace uri by prefix.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <returns>The custom namespace uri</returns>
        /// <seealso cref="RegisterNamespaceURI" />
        /// <seealso cref="GetPrefixByNamespaceURI" />
		/// <example>
		/// Consider the following example - register a namespace uri with the prefix then retrieve the uri from the RDF:
		/// <code>
		/// using (var xmp = new DraneZo.Facades.PdfXmpMetadata("YourFile.pdf"))
		/// {
		///     xmp.RegisterNamespaceURI("myns", namespaceUri);
		///
		///     xmp["myns:My_Property"] = "This is a test";
		///
		///     string uri = xmp.GetNamespaceURIByPrefix("myns");
		///
		///     Console.WriteLine(uri); // the registered namespace uri
		///     
		///     xmp.Save("TestOut.pdf");
		/// }
		/// </code>
		/// </example>
		public string GetNamespaceURIByPrefix(string prefix)
        {
            AssertDocument();

            return Document.Metadata.GetNamespaceUriByPrefix(prefix);
        }

        /// <summary>
        /// Gets the prefix by namespace uri.
        /// </summary>
        /// <param name="namespaceURI">The namespace URI.</param>
        /// <returns>The custom namespace prefix</returns>
        /// <seealso cref="RegisterNamespaceURI" />
        /// <seealso cref="GetNamespaceURIByPrefix" />
		/// <example>
		/// Consider the following example - register a prefix with the namespace uri then retrieve the prefix from the RDF:
		/// <code>
		/// using (var xmp = new DraneZo.Facades.PdfXmpMetadata(yourFile))
		/// {
		///     xmp.RegisterNamespaceURI("myns", namespaceUri);
		///
		///     xmp["myns:My_Property"] = "This is a test";
		///
		///     string prefix = xmp.GetPrefixByNamespaceURI(namespaceUri);
		///
		///     Console.WriteLine(prefix); // myns
		///     
		///     xmp.Save("TestOut.pdf");
		/// }
		/// </code>
		/// </example>
		public string GetPrefixByNamespaceURI(string namespaceURI)
        {
            AssertDocument();

            return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        }

        /// <summary>
        /// Add default metadata property with specified key and value
        /// </summary>
        /// <param name="key">Property to add</param>
        /// <param name="value">Value which will be set to the property</param>
        public void Add(DefaultMetadataProperties key, XmpValue value)
        {
            AssertDocument();

            // Same first-wins registration as the indexer setter. The pdfaSchema prefix is bound
            // before the default property is added.
            RegisterNamespaceURI("pdfaSchema", "http://www.aiim.org/pdfa/ns/schema#");
            Document.Metadata.Add(GetDefaultPropertyName(key), value);
        }

        /// <summary>
        /// Add custom metadata with namespaceURI and prefix.
        /// Use <see cref="PdfXmpMetadata.Add(string, XmpValue)"/> or <see cref="PdfXmpMetadata.Add(string, object)"/> with prefix:key
        /// to add custom xmp properties.
        /// </summary>
        /// <param name="xmpPdfAExtensionObject">The xmp metadata extension object.</param>
        /// <param name="namespacePrefix">The namespace Prefix.</param>
        /// <param name="namespaceUri">The namespaceUri.</param>
        /// <param name="schemaDescription">The schema Description.</param>
        public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri,
            string schemaDescription)
        {
            // Both argument checks run before AssertDocument, so they fail even when no document
            // is bound. Empty strings are rejected like null, and both cases throw
            // ArgumentNullException.
            if (string.IsNullOrEmpty(namespacePrefix))
                throw new ArgumentNullException("namespacePrefix");
            if (string.IsNullOrEmpty(namespaceUri))
                throw new ArgumentNullException("namespaceUri");

            AssertDocument();

            // The namespace must be registered before the object is added under its prefix. If the
            // prefix is already bound, the existing URI and schema description stay unchanged.
            RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
            // The extension object is stored under the bare prefix as its key, not under a
            // "prefix:name" key.
            Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
        }

        /// <summary>
        /// Removes all items from the System.Collections.Generic.ICollection`1.
        /// </summary>
        public void Clear()
        {
            AssertDocument();

            Document.Metadata.Clear();
        }

        /// <summary>
        /// Removes the element with the specified key from the metadata.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        public void Remove(DefaultMetadataProperties key)
        {
            AssertDocument();

            Document.Metadata.Remove(GetDefaultPropertyName(key));
        }

        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void Add(string key, XmpValue value)
        {
            AssertDocument();
            Document.Metadata.Add(key, value);
        }

        /// <summary>
        /// Adds the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void Add(string key, object value)
        {
            AssertDocument();
            // The raw object is wrapped in an XmpValue so callers can pass plain values.
            // Conversion follows the XmpValue constructor.
            Document.Metadata.Add(key, new XmpValue(value));
        }

        /// <summary>
        /// Determines whether the System.Collections.Generic.ICollection`1 contains a specific value.
        /// </summary>
        /// <param name="key">The object to locate in the System.Collections.Generic.ICollection`1.</param>
        /// <returns>
        /// <c>true</c> if item is found in the System.Collections.Generic.ICollection`1; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(string key)
        {
            AssertDocument();
            return Document.Metadata.Contains(key);
        }

        /// <summary>
        /// Determines whether the System.Collections.Generic.ICollection`1 contains a specific value.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <returns>
        /// <c>true</c> if item is found in the System.Collections.Generic.ICollection`1; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(DefaultMetadataProperties property)
        {
            AssertDocument();
            return Document.Metadata.Contains(GetDefaultPropertyName(property));
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A System.Collections.Generic.IEnumerator`1 that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }


        /// <summary>
        /// Gets an System.Collections.Generic.ICollection`1 containing the keys of the System.Collections.Generic.IDictionary`2.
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
        /// Removes the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public bool Remove(string key)
        {
            AssertDocument();
            return Document.Metadata.Remove(key);
        }

        /// <summary>
        /// Gets the collection of extensions.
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
        /// Gets an System.Collections.Generic.ICollection`1 containing the values of the System.Collections.Generic.IDictionary`2.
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
        /// Gets or sets the value with the specified key.
        /// 
        /// Consider the following example - Read and modify some basic pdf metadata as seen in the Document Information of many applications:
        /// <pre>
        /// <code class="lang-csharp">
        /// using (var xmp = new DraneZo.Facades.PdfXmpMetadata(yourFile))
        /// {
        ///     var documentInformation = xmp["dc:format"].ToString();
        ///     
        ///     xmp["dc:title"] = "Test Title";
        ///     xmp["dc:description"] = "This creates a description of the pdf";
        ///     
        ///     xmp.Save("Metadata Export.pdf");
        /// }
        /// </code></pre>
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

        /// <summary>
        /// Gets a value indicating whether this instance is fixed size.
        /// </summary>
        public bool IsFixedSize { get { return false; } }

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="index">The index.</param>
        public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
        {
            AssertDocument();
            Document.Metadata.CopyTo(array, index);
        }

        /// <summary>
        /// Gets the count.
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
        /// Gets a value indicating whether this instance is synchronized.
        /// </summary>
        public bool IsSynchronized { get { return false; } }

        /// <summary>
        /// Gets the sync root.
        /// </summary>
        public object SyncRoot { get { return this; } }

        /// <summary>
        /// The non-generic enumerator hands back the same enumerator as the generic GetEnumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            AssertDocument();
            return Document.Metadata.GetEnumerator();
        }

        /// <summary>
        /// Gets or sets the default properties of the document
        /// </summary>
        public XmpValue this[DefaultMetadataProperties key]
        {
            // Reading does not register any namespace. Only the setter registers the pdfaSchema
            // prefix before writing.
            get { return Document.Metadata[GetDefaultPropertyName(key)]; }
            set
            {
                // The pdfaSchema prefix is registered before the value is written. The call does
                // nothing when the prefix is already bound, so repeated sets are harmless.
                RegisterNamespaceURI("pdfaSchema", "http://www.aiim.org/pdfa/ns/schema#");
                Document.Metadata[GetDefaultPropertyName(key)] = value;
            }
        }

        /// <summary>
        /// Maps a DefaultMetadataProperties member to its qualified XMP name, e.g. CreateDate
        /// becomes "xmp:CreateDate". A member without an explicit case falls through to default and
        /// yields its own enum name with no prefix.
        /// </summary>
        string GetDefaultPropertyName(DefaultMetadataProperties property)
        {
            string result = string.Empty;
            switch (property)
            {
                case DefaultMetadataProperties.Advisory:
                    result = "xmpMM:Advisory";
                    break;

                case DefaultMetadataProperties.BaseURL:
                    result = "xmpMM:BaseURL";
                    break;

                case DefaultMetadataProperties.CreateDate:
                    result = "xmp:CreateDate";
                    break;

                case DefaultMetadataProperties.CreatorTool:
                    result = "xmp:CreatorTool";
                    break;

                case DefaultMetadataProperties.Identifier:
                    result = "dc:identifier";
                    break;

                case DefaultMetadataProperties.MetadataDate:
                    result = "xmp:MetadataDate";
                    break;

                case DefaultMetadataProperties.ModifyDate:
                    result = "xmp:ModifyDate";
                    break;

                case DefaultMetadataProperties.Nickname:
                    result = "xmp:Nickname";
                    break;

                case DefaultMetadataProperties.Thumbnails:
                    result = "xmp:Thumbnails";
                    break;

                default:
                    // This fallback key carries no namespace prefix, unlike the names in the
                    // explicit cases above.
                    result = property.ToString();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Gets the xmp metadata into byte array.
        /// The retrieved XMP metadata will not contain any XMP elements that were
        /// auto-generated and are missing in the input file.
        /// 
        /// Consider the following example - Read some pdf metadata and log it to console:
        /// <pre>
        /// <code class="lang-csharp">
        /// using (var xmp = new DraneZo.Facades.PdfXmpMetadata(yourFile))
        /// {
        ///     var xmlMetadataBytes = xmp.GetXmpMetadata();
        ///     var xmlMetadata = Encoding.UTF8.GetString(xmlMetadataBytes);
        ///
        ///     Console.WriteLine(xmlMetadata);
        /// }
        /// </code></pre>
        /// </summary>
        /// <returns>xmp metadata byte buffer</returns>
        public byte[] GetXmpMetadata()
        {
            AssertDocument();

            using (var retValue = new MemoryStream())
            {
                // When the document has no XMP stream source, nothing is copied and an empty array
                // is returned, not null.
                using (var xmpSource = Document.GetXmpStreamSource())
                {
                    if (xmpSource != null)
                    {
                        var stream = xmpSource.GetStream();

                        // The stream is copied in buffer-sized chunks until Read returns 0, so its
                        // length is never needed up front.
                        var buffer = new byte[65336];
                        var bytesRead = 0;
                        while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            retValue.Write(buffer, 0, bytesRead);
                        }
                    }
                }

                // ToArray copies the bytes out, so the result stays usable after the MemoryStream
                // is disposed.
                return retValue.ToArray();
            }
        }

        /// <summary>
        /// Gets the xmp metadata html tag into byte array.
        /// 
        /// Consider the following example - Read a specific pdf metadata tag and log it to console:
        /// <pre>
        /// <code class="lang-csharp">
        /// using (var xmp = new DraneZo.Facades.PdfXmpMetadata(yourFile))
        /// {
        ///     var xmlMetadataBytes = xmp.GetXmpMetadata("xmpMM:Advisory");
        ///     var xmlMetadata = Encoding.UTF8.GetString(xmlMetadataBytes);
        ///
        ///     Console.WriteLine(xmlMetadata);
        /// }
        /// </code></pre>
        /// </summary>
        /// <param name="name">HTML tag name</param>
        /// <returns>xmp metadata tag byte buffer</returns>
        public byte[] GetXmpMetadata(string name)
        {
            AssertDocument();

            using (var xmpSource = Document.GetXmpStreamSource())
            {
                if (xmpSource == null)
                    return new byte[0];

                var xml = new XmpDocument();
                // The whole XMP packet is parsed so that every element with the requested name can
                // be found.
                xml.Load(xmpSource.GetStream());

                // Matching uses the qualified tag name as written in the packet, e.g.
                // "xmpMM:Advisory". A different prefix bound to the same URI will not match.
                var nodeList = xml.GetElementsByTagName(name);

                using (var retValue = new MemoryStream())
                using (var textWriter = new XmlTextWriter(retValue, Encoding.ASCII))
                {
                    // Matches are written back to back in document order with no wrapper element.
                    // If nothing matches, the result is an empty array.
                    for (var i = 0; i < nodeList.Count; i++)
                    {
                        nodeList.Item(i).WriteTo(textWriter);
                    }

                    // Close flushes the writer's buffer into retValue and also closes that stream.
                    // MemoryStream.ToArray still works on a closed stream, so the read below sees
                    // every byte.
                    textWriter.Close();
                    return retValue.ToArray();
                }
            }
        }

        /// <summary>
        /// Determines whether the System.Collections.Generic.IDictionary`2 contains an element with the specified key.
        /// </summary>
        /// <param name="key">The key to locate in the System.Collections.Generic.IDictionary`2.</param>
        /// <returns>
        /// <c>true</c> if the System.Collections.Generic.IDictionary`2 contains an element with the key; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsKey(string key)
        {
            AssertDocument();
            return Document.Metadata.ContainsKey(key);
        }

        /// <summary>
        /// Gets the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key whose value to get.</param>
        /// <param name="value">When this method returns, the value associated with the specified key, if the key is found; otherwise, the default value for the type of the value parameter. This parameter is passed uninitialized.</param>
        /// <returns>
        /// <c>true</c> if the object that implements System.Collections.Generic.IDictionary`2 contains an element with the specified key; otherwise, <c>false</c>.
        /// </returns>
        public bool TryGetValue(string key, out XmpValue value)
        {
            AssertDocument();
            return Document.Metadata.TryGetValue(key, out value);
        }

        /// <summary>
        /// Adds an item to the System.Collections.Generic.ICollection`1.
        /// </summary>
        /// <param name="item">The object to add to the System.Collections.Generic.ICollection`1.</param>
        public void Add(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            Document.Metadata.Add(item);
        }

        /// <summary>
        /// Determines whether the System.Collections.Generic.ICollection`1 contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the System.Collections.Generic.ICollection`1.</param>
        /// <returns>
        /// <c>true</c> if item is found in the System.Collections.Generic.ICollection`1; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Contains(item);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the System.Collections.Generic.ICollection`1.
        /// </summary>
        /// <param name="item">The object to remove from the System.Collections.Generic.ICollection`1.</param>
        /// <returns>
        /// <c>true</c> if item was successfully removed from the System.Collections.Generic.ICollection`1; otherwise, <c>false</c>. This method also returns <c>false</c> if item is not found in the original System.Collections.Generic.ICollection`1.
        /// </returns>
        public bool Remove(KeyValuePair<string, XmpValue> item)
        {
            AssertDocument();
            return Document.Metadata.Remove(item);
        }
    }
