/*
 * Exposes a PDF document's XMP metadata as a string-keyed dictionary of XmpValue entries. Nearly
 * every member calls AssertDocument and then hands the work to Document.Metadata, so the facade
 * itself keeps no entries. DefaultMetadataProperties keys are first turned into "xmp:"-qualified
 * names by ResolveName. Adding under such a key first binds the xmp prefix to the XMP basic
 * namespace. Namespace registration keeps the first URI bound to a prefix. GetXmpMetadata returns
 * the raw metadata packet as bytes, either whole or cut down to elements with one tag name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DraneZo.Facades;

#pragma warning disable CS1591
public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>
#pragma warning restore CS1591
{
    /// <summary>
    /// Registers the prefix only when Document.Metadata has no URI for it yet. If the prefix is
    /// already bound, the existing URI stays and a different namespaceURI passed here is dropped
    /// without error.
    /// </summary>
    public void RegisterNamespaceURI(string prefix, string namespaceURI)
    {
        AssertDocument();
        var namespaceUriByPrefix = Document.Metadata.GetNamespaceUriByPrefix(prefix);
        if (namespaceUriByPrefix == null)
        {
            Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
        }
    }

    /// <summary>
    /// Follows the same first-wins rule but also passes a schema name. The extension-object Add
    /// uses it so the schema description is stored with the namespace.
    /// </summary>
    private void RegisterNamespaceURI(string prefix, string namespaceURI, string schemaName)
    {
        AssertDocument();
        var namespaceUriByPrefix = Document.Metadata.GetNamespaceUriByPrefix(prefix);
        if (namespaceUriByPrefix == null)
        {
            Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, schemaName);
        }
    }

    public string GetNamespaceURIByPrefix(string prefix)
    {
        AssertDocument();
        var namespaceUriByPrefix = Document.Metadata.GetNamespaceUriByPrefix(prefix);
        return namespaceUriByPrefix;
    }

    public string GetPrefixByNamespaceURI(string namespaceURI)
    {
        AssertDocument();
        var prefixByNamespaceUri = Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
        return prefixByNamespaceUri;
    }

    /// <summary>
    /// The xmp prefix is registered first so the resolved name has a namespace behind it. For
    /// example, CreateDate is stored under "xmp:CreateDate".
    /// </summary>
    public void Add(DefaultMetadataProperties key, XmpValue value)
    {
        AssertDocument();
        RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
        Document.Metadata.Add(ResolveName(key), value);
    }

    /// <summary>
    /// Both strings are checked before AssertDocument, so an empty prefix or URI throws
    /// ArgumentNullException even when no document is bound. The extension object is then stored
    /// under the prefix itself as its key.
    /// </summary>
    public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
    {
        if (string.IsNullOrEmpty(namespacePrefix))
            throw new ArgumentNullException(nameof(namespacePrefix));
        if (string.IsNullOrEmpty(namespaceUri))
            throw new ArgumentNullException(nameof(namespaceUri));
        AssertDocument();
        RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
        Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
    }

    public void Clear()
    {
        AssertDocument();
        Document.Metadata.Clear();
    }

    public void Remove(DefaultMetadataProperties key)
    {
        AssertDocument();
        Document.Metadata.Remove(ResolveName(key));
    }

    public void Add(string key, XmpValue value)
    {
        AssertDocument();
        Document.Metadata.Add(key, value);
    }

    /// <summary>
    /// Wraps any object in a new XmpValue, so callers do not need to build one themselves.
    /// </summary>
    public void Add(string key, object value)
    {
        AssertDocument();
        Document.Metadata.Add(key, new XmpValue(value));
    }

    public bool Contains(string key)
    {
        AssertDocument();
        return Document.Metadata.Contains(key);
    }

    public bool Contains(DefaultMetadataProperties property)
    {
        AssertDocument();
        return Document.Metadata.Contains(ResolveName(property));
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

    public bool IsFixedSize => false;
    public bool IsReadOnly => false;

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

    public bool IsSynchronized => false;
    /// <summary>
    /// Returns the facade instance itself as the lock object.
    /// </summary>
    public object SyncRoot => this;

    IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        AssertDocument();
        return Document.Metadata.GetEnumerator();
    }

    /// <summary>
    /// The getter only resolves the name. The setter also binds the xmp prefix first, in the same
    /// way as the enum-keyed Add.
    /// </summary>
    public XmpValue this[DefaultMetadataProperties key]
    {
        get
        {
            return Document.Metadata[ResolveName(key)];
        }
        set
        {
            RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
            Document.Metadata[ResolveName(key)] = value;
        }
    }

    /// <summary>
    /// Nine listed properties map to names with the "xmp:" prefix. Any value not listed falls to
    /// default and comes back as its bare enum name with no prefix.
    /// </summary>
    private string ResolveName(DefaultMetadataProperties property)
    {
        var value = string.Empty;
        switch (property)
        {
            case DefaultMetadataProperties.Advisory:
                value = "xmp:Advisory";
                break;
            case DefaultMetadataProperties.BaseURL:
                value = "xmp:BaseURL";
                break;
            case DefaultMetadataProperties.CreateDate:
                value = "xmp:CreateDate";
                break;
            case DefaultMetadataProperties.CreatorTool:
                value = "xmp:CreatorTool";
                break;
            case DefaultMetadataProperties.Identifier:
                value = "xmp:Identifier";
                break;
            case DefaultMetadataProperties.MetadataDate:
                value = "xmp:MetadataDate";
                break;
            case DefaultMetadataProperties.ModifyDate:
                value = "xmp:ModifyDate";
                break;
            case DefaultMetadataProperties.Nickname:
                value = "xmp:Nickname";
                break;
            case DefaultMetadataProperties.Thumbnails:
                value = "xmp:Thumbnails";
                break;
            default:
                value = property.ToString();
                break;
        }

        return value;
    }

    /// <summary>
    /// Gets all XMP Metadata in PDF.
    /// </summary>
    /// <returns>Array of bytes for XMP Metadata.</returns>
    public byte[] GetXmpMetadata()
    {
        AssertDocument();
        // The packet is collected in memory. When Document.GetXmpMetadata returns null, nothing is
        // written and an empty array is returned.
        using var ms = new MemoryStream();
        using (var stream = Document.GetXmpMetadata())
        {
            if (stream != null)
            {
                Stream input = stream.OpenRead();
                // Copies the stream in 64 KB chunks until Read returns 0. This means packets of
                // any length are read in full.
                byte[] data = new byte[1024 * 64];
                int bytesRead = 0;
                while ((bytesRead = input.Read(data, 0, data.Length)) > 0)
                {
                    ms.Write(data, 0, bytesRead);
                }
            }
        }

        return ms.ToArray();
    }

    /// <summary>
    /// Gets XMP Metadata in PDF and find only needed tag.
    /// </summary>
    /// <param name="name">Namespace name of tag, which we need to find.</param>
    /// <returns>Array of bytes for XMP Metadata.</returns>
    public byte[] GetXmpMetadata(string name)
    {
        AssertDocument();
        using var stream = Document.GetXmpMetadata();
        // With no metadata stream, an empty array is returned without trying to parse any XML.
        if (stream == null)
            return Array.Empty<byte>();
        var xmlDoc = new XmlDocumentLoader();
        xmlDoc.Load(stream.OpenRead());
        // GetElementsByTagName matches the qualified name as written, for example
        // "xmp:CreateDate", and searches the whole tree in document order.
        XmlNodeList nodeList = xmlDoc.GetElementsByTagName(name);
        using var ms = new MemoryStream();
        // Matching elements are written one after another. With several matches, the bytes hold
        // several sibling elements and no single root element. With no matches, the array is
        // empty.
        var writer = new XmlTextWriter(ms, System.Text.Encoding.ASCII);

        for (var i = 0; i < nodeList.Count; i++)
        {
            nodeList[i].WriteTo(writer);
        }

        // Closing the writer flushes its buffered output into ms, which ToArray needs before it
        // reads the bytes.
        writer.Close();
        return ms.ToArray();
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
