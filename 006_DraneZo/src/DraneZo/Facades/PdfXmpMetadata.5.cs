using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo.Forms;

namespace DraneZo.Facades;

/// <summary>
/// The XmpMetadata class represents PDF metadata in special format of XMP metadata.
/// </summary>
public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>
{
    /// <summary>
    /// Register namespace Uri with specified prefix.
    /// </summary>
    /// <param name="prefix">Namespace prefix.</param>
    /// <param name="namespaceURI">Namespace URI.</param>
    /// <exception cref="ArgumentNullException">'prefix' is null or empty.</exception>
    /// <exception cref="ArgumentNullException">'namespaceURI' is null or empty.</exception>
    public void RegisterNamespaceURI(string prefix, string namespaceURI)
    {
        // Registration is skipped when the prefix is already mapped, so an existing mapping is
        // never overwritten. A second call with the same prefix and a different URI has no effect.
        AssertDocument();
        if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
    }

    /// <summary>
    /// Same first-wins rule as the public overload, but it also passes the schema description on to
    /// the registration.
    /// </summary>
    private void RegisterNamespaceURI(string prefix, string namespaceURI, string schema)
    {
        AssertDocument();
        if (Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
            Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schema);
    }

    /// <summary>
    /// Get namespace URI by specified prefix.
    /// </summary>
    /// <param name="prefix">Namespace URI prefix.</param>
    /// <returns>Namespace URI.</returns>
    /// <exception cref="ArgumentNullException">'prefix' is null or empty.</exception>
    /// <remarks>
    /// Method returns null if no Namespace registered for provided prefix.
    /// </remarks>
    public string GetNamespaceURIByPrefix(string prefix)
    {
        AssertDocument();
        return Document.Metadata.GetNamespaceUriByPrefix(prefix);
    }

    /// <summary>
    /// Get namespace prefix by specified namespace URI.
    /// </summary>
    /// <param name="namespaceURI">Namespace URI.</param>
    /// <returns>Prefix for specified namespace.</returns>
    /// <exception cref="ArgumentNullException">'namespaceURI' is null or empty.</exception>
    /// <remarks>
    /// Method returns null if no Namespace registered for provided URI.
    /// </remarks>
    public string GetPrefixByNamespaceURI(string namespaceURI)
    {
        AssertDocument();
        return Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
    }

    /// <summary>
    /// Add metadata property to XMP metadata.
    /// </summary>
    /// <param name="key">Metadata property.</param>
    /// <param name="value">Metadata value.</param>
    public void Add(DefaultMetadataProperties key, XmpValue value)
    {
        AssertDocument();
        // The predefined XMP schema namespace is registered before the add, because the names from
        // GetRealMetadataPropertyName carry the xmp: prefix. Because of the first-wins check,
        // repeated adds register it only once.
        RegisterNamespaceURI(XmpPdfAPredefinedNamespaces.XMPSchemaPrefix, XmpPdfAPredefinedNamespaces.XmpSchemaNamespace);
        Document.Metadata.Add(GetRealMetadataPropertyName(key), value);
    }

    /// <summary>
    /// Add custom metadata property to object.
    /// </summary>
    /// <param name="xmpPdfAExtensionObject">Metadata.</param>
    /// <param name="namespaceUri">Namespace uri.</param>
    /// <param name="namespacePrefix">Namespace prefix.</param>
    /// <param name="schemaDescription">Description.</param>
    public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
    {
        // The arguments are checked before AssertDocument, so a null or empty prefix or URI is
        // reported even when no document is bound.
        if (string.IsNullOrEmpty(namespacePrefix))
            throw new ArgumentNullException("namespacePrefix");
        if (string.IsNullOrEmpty(namespaceUri))
            throw new ArgumentNullException("namespaceUri");
        AssertDocument();
        // The namespace must be registered before the object is stored, so the prefix key used on
        // the next line already resolves to a URI.
        RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
        Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
    }

    /// <summary>
    /// Clears container data
    /// </summary>
    public void Clear()
    {
        AssertDocument();
        Document.Metadata.Clear();
    }

    /// <summary>
    /// Removes metadata for specified property.
    /// </summary>
    /// <param name="key">Metadata property.</param>
    public void Remove(DefaultMetadataProperties key)
    {
        AssertDocument();
        Document.Metadata.Remove(GetRealMetadataPropertyName(key));
    }

    /// <summary>
    /// Adds an element with a specified key and value to the XmpMetadata.
    /// </summary>
    /// <param name="key">The key of the element to add.</param>
    /// <param name="value">The value of the element to add. The value can be null.</param>
    public void Add(string key, XmpValue value)
    {
        AssertDocument();
        Document.Metadata.Add(key, value);
    }

    /// <summary>
    /// Adds an element with a specified key and value to the XmpMetadata.
    /// </summary>
    /// <param name="key">The key of the element to add.</param>
    /// <param name="value">The value of the element to add. The value can be null.</param>
    public void Add(string key, object value)
    {
        AssertDocument();
        // A raw value is wrapped in an XmpValue; a null value is wrapped rather than rejected
        // here.
        Document.Metadata.Add(key, new XmpValue(value));
    }

    /// <summary>
    /// Determines whether the XmpMetadata contains an element with the specified key.
    /// </summary>
    /// <param name="key">The key to locate in the XmpMetadata.</param>
    /// <returns>Returns true if the XmpMetadata contains an element with the key; false otherwise.</returns>
    public bool Contains(string key)
    {
        AssertDocument();
        return Document.Metadata.Contains(key);
    }

    /// <summary>
    /// Determines whether the specified key and value are contained in the dictionary.
    /// </summary>
    /// <param name="property">Metadata property name.</param>
    /// <returns>Returns <c>true</c> if found.</returns>
    public bool Contains(DefaultMetadataProperties property)
    {
        // The enum is translated to its prefixed name, so this overload and
        // Contains("xmp:CreateDate") test the same key.
        AssertDocument();
        return Document.Metadata.Contains(GetRealMetadataPropertyName(property));
    }

    /// <summary>
    /// Returns <see cref="T:System.Collections.Generic.IEnumerator`1" /> object, containing PdfXmpMetadata.
    /// </summary>
    /// <returns><see cref="T:System.Collections.Generic.IEnumerator`1" />.</returns>
    public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
    {
        AssertDocument();
        return Document.Metadata.GetEnumerator();
    }

    /// <summary>
    /// Gets an <see cref="T:System.Collections.Generic.ICollection`1" /> containing the keys of the PdfXmpMetadata.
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
    /// Removes the element with the specified key from the PdfXmpMetadata.
    /// </summary>
    /// <param name="key">The key of the element to remove.</param>
    /// <returns>true if the element is successfully removed; otherwise, false.</returns>
    public bool Remove(string key)
    {
        AssertDocument();
        return Document.Metadata.Remove(key);
    }

    /// <summary>
    /// Gets dictionary with extension fields.
    /// </summary>
    /// <value>Dictionary for extension fields.</value>
    public IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
    {
        get
        {
            AssertDocument();
            return Document.Metadata.ExtensionFields;
        }
    }

    /// <summary>
    /// Gets an <see cref="T:System.Collections.Generic.ICollection`1" /> containing the values of the PdfXmpMetadata.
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
    /// Gets or sets the element with the specified key.
    /// </summary>
    /// <param name="key">The key of the element to get or set.</param>
    /// <returns>Gets or sets the element to get or set.</returns>
    /// <exception cref="ArgumentException">Key cannot be null or empty.</exception>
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
    /// Gets a value indicating whether the PdfXmpMetadata has a fixed size.
    /// </summary>
    /// <returns>Always false.</returns>
    public bool IsFixedSize
    {
        // These flags are constants. Nothing here synchronizes access, so callers sharing an
        // instance across threads must lock on SyncRoot themselves.
        get { return false; }
    }

    /// <summary>
    /// Gets a value indicating whether the PdfXmpMetadata is read-only.
    /// </summary>
    /// <returns>true if the PdfXmpMetadata is read-only; otherwise, false.</returns>
    public bool IsReadOnly
    {
        get { return false; }
    }

    /// <summary>
    /// Copies the elements of the PdfXmpMetadata to an Array, starting at a particular Array index.
    /// </summary>
    /// <param name="array">The one-dimensional Array that is the destination of the elements copied from PdfXmpMetadata. The Array must have zero-based indexing.</param>
    /// <param name="index">The zero-based index in array at which copying begins.</param>
    public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
    {
        AssertDocument();
        Document.Metadata.CopyTo(array, index);
    }

    /// <summary>
    /// Gets the number of elements contained in the PdfXmpMetadata.
    /// </summary>
    /// <returns>The number of elements contained in the PdfXmpMetadata.</returns>
    public int Count
    {
        get
        {
            AssertDocument();
            return Document.Metadata.Count;
        }
    }

    /// <summary>
    /// Gets a value indicating whether access to the PdfXmpMetadata is synchronized (thread safe).
    /// </summary>
    /// <returns>true if access to the PdfXmpMetadata is synchronized (thread safe); otherwise, false.</returns>
    public bool IsSynchronized
    {
        get { return false; }
    }

    /// <summary>
    /// Gets an object that can be used to synchronize access to the PdfXmpMetadata.
    /// </summary>
    /// <returns>An object that can be used to synchronize access to the PdfXmpMetadata.</returns>
    public object SyncRoot
    {
        // The facade itself is returned, so locks taken by different callers on SyncRoot
        // coordinate with each other.
        get { return this; }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        AssertDocument();
        return Document.Metadata.GetEnumerator();
    }


    /// <summary>
    /// Gets or sets the element with the specified key.
    /// </summary>
    /// <param name="key">The key of the element to get or set.</param>
    /// <returns>Gets or sets the element to get or set.</returns>
    /// <exception cref="ArgumentException">Key cannot be null or empty.</exception>
    public XmpValue this[DefaultMetadataProperties key]
    {
        get { return Document.Metadata[GetRealMetadataPropertyName(key)]; }
        set
        {
            // The setter registers the XMP schema namespace before assigning, just as
            // Add(DefaultMetadataProperties, XmpValue) does. Assignment therefore works on a
            // document whose metadata has never declared it.
            RegisterNamespaceURI(XmpPdfAPredefinedNamespaces.XMPSchemaPrefix,
                XmpPdfAPredefinedNamespaces.XmpSchemaNamespace);
            Document.Metadata[GetRealMetadataPropertyName(key)] = value;
        }
    }

    /// <summary>
    /// Get real meta data property name from enum.
    /// </summary>
    /// <param name="key">Meta data property enum.</param>
    /// <returns>Property name.</returns>
    private string GetRealMetadataPropertyName(DefaultMetadataProperties key)
    {
        // The initial empty value is always replaced, because every path through the switch
        // assigns result.
        string result = String.Empty;
        switch (key)
        {
            case DefaultMetadataProperties.Advisory:
                result = "xmp:Advisory";
                break;
            case DefaultMetadataProperties.BaseURL:
                result = "xmp:BaseURL";
                break;
            case DefaultMetadataProperties.CreateDate:
                result = "xmp:CreateDate";
                break;
            case DefaultMetadataProperties.CreatorTool:
                result = "xmp:CreatorTool";
                break;
            case DefaultMetadataProperties.Identifier:
                result = "xmp:Identifier";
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
            // Any member not listed maps to its bare enum name with no xmp: prefix. Such a member
            // is stored and looked up under a different key than the listed ones.
            default:
                result = key.ToString();
                break;
        }

        return result;
    }

    /// <summary>
    /// Gets XMP metadata.
    /// </summary>
    /// <returns>Byte array with XMP metadata.</returns>
    public byte[] GetXmpMetadata()
    {
        AssertDocument();
        using (MemoryStream memoryStream = new MemoryStream())
        {
            // When the document yields no metadata archive, nothing is copied and the method
            // returns an empty array rather than null.
            using (IArchive metadataArchive = Document.CreateMetadataStream())
            {
                if (metadataArchive != null)
                {
                    Stream metadataStream = metadataArchive.GetStream();
                    byte[] bytes = new byte[65336];
                    int byteRead = 0;
                    // The stream is copied in buffer-sized chunks until Read returns 0. Each chunk
                    // writes only byteRead bytes, because the last read is usually shorter than
                    // the buffer.
                    while ((byteRead = metadataStream.Read(bytes, 0, bytes.Length)) > 0)
                    {
                        memoryStream.Write(bytes, 0, byteRead);
                    }
                }
            }

            return memoryStream.ToArray();
        }
    }

    /// <summary>
    /// Gets XMP metadata.
    /// </summary>
    /// <returns>Byte array with XMP metadata.</returns>
    public byte[] GetXmpMetadata(string name)
    {
        AssertDocument();
        using (IArchive metadataArchive = Document.CreateMetadataStream())
        {
            if (metadataArchive == null)
                return new byte[0];
            var xDoc = new XmpXmlDocument();
            xDoc.Load(metadataArchive.GetStream());
            // GetElementsByTagName matches the qualified name. For example, "xmp:CreateDate" finds
            // those elements, but "CreateDate" alone does not.
            XmlNodeList nodes = xDoc.GetElementsByTagName(name);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlWriter xWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.ASCII);
                // Matching elements are written one after another in document order with no
                // enclosing root. With two or more matches the bytes are a fragment, not a
                // well-formed XML document. With no matches the result holds nothing from the
                // metadata.
                for (int i = 0; i < nodes.Count; i++)
                {
                    nodes.Item(i).WriteTo(xWriter);
                }

                // Close flushes the writer's buffered output into memoryStream; without it ToArray
                // could miss the tail. Close also closes memoryStream, but ToArray still works on
                // a closed MemoryStream.
                xWriter.Close();

                return memoryStream.ToArray();
            }
        }
    }

    #region IDictionary<string,XmpValue> implementation

    /// <summary>
    /// Determines whether the XmpMetadata contains an element with the specified key.
    /// </summary>
    /// <param name="key">The key to locate in the XmpMetadata.</param>
    /// <returns>True if the XmpMetadata contains an element with the key; otherwise, false.</returns>
    public bool ContainsKey(string key)
    {
        AssertDocument();
        return Document.Metadata.ContainsKey(key);
    }

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    /// <param name="key">The key whose value to get.</param>
    /// <param name="value">When this method returns, the value associated with the specified key, if the key is found; otherwise, the default value for the type of the value parameter.</param>
    /// <returns>True if the object that implements XmpMetadata contains an element with the specified key; otherwise, false.</returns>
    public bool TryGetValue(string key, out XmpValue value)
    {
        AssertDocument();
        return Document.Metadata.TryGetValue(key, out value);
    }

    /// <summary>
    /// Adds an item to the XmpMetadata.
    /// </summary>
    /// <param name="item">The XmpMetadata to add.</param>
    public void Add(KeyValuePair<string, XmpValue> item)
    {
        AssertDocument();
        Document.Metadata.Add(item);
    }

    /// <summary>
    /// Determines whether the XmpMetadata contains a specific value.
    /// </summary>
    /// <param name="item">The XmpMetadata to locate in the XmpMetadata.</param>
    /// <returns>True if item is found in the XmpMetadata; otherwise, false.</returns>
    public bool Contains(KeyValuePair<string, XmpValue> item)
    {
        AssertDocument();
        return Document.Metadata.Contains(item);
    }

    /// <summary>
    /// Removes the first occurrence of a specific object from the XmpMetadata.
    /// </summary>
    /// <param name="item">The XmpMetadata to remove from the XmpMetadata.</param>
    /// <returns>True if item was successfully removed from the XmpMetadata; otherwise, false. This method also returns false if item is not found in the original XmpMetadata.</returns>
    public bool Remove(KeyValuePair<string, XmpValue> item)
    {
        AssertDocument();
        return Document.Metadata.Remove(item);
    }

    #endregion
}

/// <summary>
/// Represents a signature name associated with a signature field in a PDF document.
/// </summary>
public sealed class SignatureName
{
    public readonly string Name;
    public readonly string FullName;

    private SignatureField _signatureField;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DraneZo.Facades.SignatureName" /> class.
    /// </summary>
    /// <param name="field">Signature field.</param>
    internal SignatureName(SignatureField field)
    {
        // A null field gives empty strings rather than null. Equals and GetHashCode can then use
        // FullName without failing.
        Name = field == null ? string.Empty : field.PartialName;
        FullName = field != null ? field.FullName : string.Empty;
        SetSignatureField(field);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DraneZo.Facades.SignatureName" /> class.
    /// </summary>
    /// <param name="partialName">Partial name.</param>
    /// <param name="fullName">Full name.</param>
    internal SignatureName(string partialName, string fullName)
    {
        // This constructor leaves the signature field unset, so HasSignature is false until
        // SetSignatureField is called. A null fullName is kept as null.
        Name = partialName;
        FullName = fullName;
    }

    /// <summary>
    /// Gets a value indicating whether this instance has signature.
    /// </summary>
    /// <value><c>true</c> if this instance has signature; otherwise, <c>false</c>.</value>
    public bool HasSignature
    {
        get { return GetSignature() != null; }
    }

    /// <summary>
    /// Gets the signature field associated with this signature name.
    /// </summary>
    /// <returns>The signature field associated with this signature name.</returns>
    internal SignatureField GetSignatureField()
    {
        return _signatureField;
    }

    /// <summary>
    /// Sets the signature field for this instance.
    /// </summary>
    /// <param name="signatureField">The signature field to be set.</param>
    internal void SetSignatureField(SignatureField signatureField)
    {
        _signatureField = signatureField;
    }

    /// <summary>
    /// Gets the signature.
    /// </summary>
    /// <returns>The signature field associated with the signature name.</returns>
    internal Signature GetSignature()
    {
        // Returns null both when no field is set and when the field carries no signature;
        // HasSignature treats both the same.
        if (GetSignatureField() != null)
            return GetSignatureField().Signature;
        return null;
    }

    /// <summary>
    /// Gets the signature entry.
    /// </summary>
    /// <returns>The entry dictionary of the signature field, or null if there is none.</returns>
    internal IObjectDictionary GetSignatureEntry()
    {
        // A signature field must be set before this is called. The method returns null when the
        // field has no metadata or the metadata lacks the PDF/A namespace entry.
        var metadata = GetSignatureField().GetMetadata();
        if (metadata == null || !metadata.Contains(XmpPdfAPredefinedNamespaces.Pdf_ANamespace))
            return null;
        return metadata[XmpPdfAPredefinedNamespaces.Pdf_ANamespace].GetCollection();
    }

    /// <summary>
    /// Method to convert the signature name string to a string.
    /// </summary>
    /// <returns>A string that represents the current signature name.</returns>
    public override string ToString()
    {
        return Name;
    }

    /// <summary>
    /// Method to check if the current SignatureName object is equal to another object.
    /// </summary>
    /// <param name="obj">The object to compare with the current SignatureName object.</param>
    /// <returns>True if the objects are equal, otherwise false.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Only exact SignatureName instances can be equal, so equality stays symmetric.
        if (obj.GetType() != GetType())
            return false;
        var other = (SignatureName) obj;
        // Equality uses only FullName, ignoring case; Name plays no part. For example, "form.Sig1"
        // equals "FORM.SIG1", but two fields both named "Sig1" under different parents are not
        // equal.
        return string.Equals(FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // The hash must use the same case-insensitive comparer as Equals, so that equal names hash
        // alike in dictionaries and sets.
        return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
    }
}
