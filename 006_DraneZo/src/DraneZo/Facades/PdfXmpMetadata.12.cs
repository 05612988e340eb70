/*
 * Exposes the XMP metadata of the bound document as a dictionary of XmpValue entries with string
 * keys. Each operation is forwarded to Document.Metadata after AssertDocument has checked that a
 * document is bound. Members that take DefaultMetadataProperties turn the enum into a key through
 * GetKeyName, and when adding or setting they first make sure the "xmp" prefix is registered.
 * Registering a namespace only adds a prefix that is not yet known, so an existing mapping is
 * never replaced. The two GetXmpMetadata overloads read the raw XMP stream instead: one returns
 * all of its bytes, the other only the elements with a given tag name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
namespace DraneZo.Facades
{
    public sealed class PdfXmpMetadata : SaveableFacade, IDictionary<string, XmpValue>, 
      ICollection<KeyValuePair<string, 
     XmpValue>>, 
     IEnumerable<KeyValuePair<string, XmpValue>>, IEnumerable
    {
      /// <summary>
      /// The prefix is registered only when GetNamespaceUriByPrefix returns null for it. If the
      /// prefix is already mapped, even to a different URI, the call does nothing.
      /// </summary>
      public void RegisterNamespaceURI(string prefix, string namespaceURI)
      {
        this.AssertDocument();
        if (this.Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
          this.Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI);
      }
      /// <summary>
      /// Makes the same check as the public overload but also passes a schema description on. It is
      /// used by the Add overload for extension objects.
      /// </summary>
      private void RegisterNamespaceURI(string prefix, string namespaceURI, string description)
      {
        this.AssertDocument();
        if (this.Document.Metadata.GetNamespaceUriByPrefix(prefix) == null)
          this.Document.Metadata.RegisterNamespaceUri(prefix, namespaceURI, description);
      }
      public string GetNamespaceURIByPrefix(string prefix)
      {
        this.AssertDocument();
        return this.Document.Metadata.GetNamespaceUriByPrefix(prefix);
      }
      public string GetPrefixByNamespaceURI(string namespaceURI)
      {
        this.AssertDocument();
        return this.Document.Metadata.GetPrefixByNamespaceUri(namespaceURI);
      }
      public void Add(DefaultMetadataProperties key, XmpValue value)
      {
        this.AssertDocument();
        // The xmp namespace is registered before the value is stored, so the key built from the
        // enum (CreateDate becomes "CreateDate") has a bound prefix.
        this.RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
        this.Document.Metadata.Add(this.GetKeyName(key), value);
      }
      public void Add(XmpPdfAExtensionObject xmpPdfAExtensionObject, string namespacePrefix, string namespaceUri, string schemaDescription)
      {
        // Prefix and URI are checked before the document, so a null or empty value throws
        // ArgumentNullException even when no document is bound.
        if (string.IsNullOrEmpty(namespacePrefix))
          throw new ArgumentNullException(nameof (namespacePrefix));
        if (string.IsNullOrEmpty(namespaceUri))
          throw new ArgumentNullException(nameof (namespaceUri));
        this.AssertDocument();
        this.RegisterNamespaceURI(namespacePrefix, namespaceUri, schemaDescription);
        // The extension object is stored with the namespace prefix itself as its key.
        this.Document.Metadata.Add(namespacePrefix, xmpPdfAExtensionObject);
      }
      public void Clear()
      {
        this.AssertDocument();
        this.Document.Metadata.Clear();
      }
      public void Remove(DefaultMetadataProperties key)
      {
        this.AssertDocument();
        this.Document.Metadata.Remove(this.GetKeyName(key));
      }
      public void Add(string key, XmpValue value)
      {
        this.AssertDocument();
        this.Document.Metadata.Add(key, value);
      }
      public void Add(string key, object value)
      {
        this.AssertDocument();
        // Wraps any object in a new XmpValue, so callers do not have to build one themselves.
        this.Document.Metadata.Add(key, new XmpValue(value));
      }
      public bool Contains(string key)
      {
        this.AssertDocument();
        return this.Document.Metadata.Contains(key);
      }
      public bool Contains(DefaultMetadataProperties property)
      {
        this.AssertDocument();
        return this.Document.Metadata.Contains(this.GetKeyName(property));
      }
      public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
      {
        this.AssertDocument();
        return this.Document.Metadata.GetEnumerator();
      }
      public ICollection<string> Keys
      {
        get
        {
          this.AssertDocument();
          return this.Document.Metadata.Keys;
        }
      }
      public bool Remove(string key)
      {
        this.AssertDocument();
        return this.Document.Metadata.Remove(key);
      }
      public IDictionary<string, XmpPdfAExtensionSchema> ExtensionFields
      {
        get
        {
          this.AssertDocument();
          return this.Document.Metadata.ExtensionFields;
        }
      }
      public ICollection<XmpValue> Values
      {
        get
        {
          this.AssertDocument();
          return this.Document.Metadata.Values;
        }
      }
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
      public bool IsFixedSize => false;
      public bool IsReadOnly => false;
      public void CopyTo(KeyValuePair<string, XmpValue>[] array, int index)
      {
        this.AssertDocument();
        this.Document.Metadata.CopyTo(array, index);
      }
      public int Count
      {
        get
        {
          this.AssertDocument();
          return this.Document.Metadata.Count;
        }
      }
      public bool IsSynchronized => false;
      /// <summary>
      /// The facade instance itself serves as the synchronization root.
      /// </summary>
      public object SyncRoot => this;
      IEnumerator IEnumerable.GetEnumerator()
      {
        this.AssertDocument();
        return (IEnumerator) this.Document.Metadata.GetEnumerator();
      }
      public XmpValue this[DefaultMetadataProperties key]
      {
        get => this.Document.Metadata[this.GetKeyName(key)];
        set
        {
          // Unlike the string indexer, this setter registers the xmp namespace before storing,
          // which matches Add(DefaultMetadataProperties, XmpValue).
          this.RegisterNamespaceURI("xmp", "http://ns.adobe.com/xap/1.0/");
          this.Document.Metadata[this.GetKeyName(key)] = value;
        }
      }
      /// <summary>
      /// Maps a DefaultMetadataProperties member to its metadata key. Each listed case returns the
      /// member's own name, and any other value falls through to ToString. For example, BaseURL
      /// gives "BaseURL", and the key never carries a prefix.
      /// </summary>
      private string GetKeyName(DefaultMetadataProperties value)
      {
        string str = string.Empty;
        switch (value)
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
            str = value.ToString();
            break;
        }
        return str;
      }
      /// <summary>Returns the XMP metadata as binary data.</summary>
      public byte[] GetXmpMetadata()
      {
        this.AssertDocument();
        // Copies the raw XMP stream into memory in fixed-size chunks until Read returns 0. When
        // the document has no XMP stream the copy is skipped and an empty array is returned.
        using (MemoryStream memoryStream = new MemoryStream())
        {
          using (IStreamStore xmpStream = this.Document.GetXmpStream())
          {
            if (xmpStream != null)
            {
              Stream stream = xmpStream.GetStream();
              byte[] buffer = new byte[65336];
              int count;
              while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                memoryStream.Write(buffer, 0, count);
            }
          }
          return memoryStream.ToArray();
        }
      }
      /// <summary>Returns the XMP metadata as binary data.</summary>
      /// <param name="name">
      /// <see cref="T:System.String" /> value indicating the XMP metadata node.
      /// </param>
      /// <returns>
      /// <see cref="T:System.Byte![]" /> value containing the XMP metadata.
      /// </returns>
      public byte[] GetXmpMetadata(string name)
      {
        this.AssertDocument();
        using (IStreamStore xmpStream = this.Document.GetXmpStream())
        {
          // Without an XMP stream the method returns an empty array and parses nothing.
          if (xmpStream == null)
            return new byte[0];
          XmpXmlDocument xmlDocument1 = new XmpXmlDocument();
          xmlDocument1.Load(xmpStream.GetStream());
          XmlNodeList elementsByTagName = xmlDocument1.GetElementsByTagName(name);
          using (MemoryStream w = new MemoryStream())
          {
            XmlWriter xmlWriter = (XmlWriter) new XmlTextWriter((Stream) w, Encoding.ASCII);
            // Every matching element is written in document order to one writer, so several
            // matches come back joined into one byte sequence with no shared root element.
            for (int i = 0; i < elementsByTagName.Count; ++i)
              elementsByTagName.Item(i).WriteTo(xmlWriter);
            // Closing the writer flushes its buffered output into the memory stream. Reading it
            // with ToArray before this could miss data.
            xmlWriter.Close();
            return w.ToArray();
          }
        }
      }
      public bool ContainsKey(string key)
      {
        this.AssertDocument();
        return this.Document.Metadata.ContainsKey(key);
      }
      public bool TryGetValue(string key, out XmpValue value)
      {
        this.AssertDocument();
        return this.Document.Metadata.TryGetValue(key, out value);
      }
      /// <summary>
      /// The overloads that take a key/value pair forward as they are, with no namespace
      /// registration.
      /// </summary>
      public void Add(KeyValuePair<string, XmpValue> item)
      {
        this.AssertDocument();
        this.Document.Metadata.Add(item);
      }
      public bool Contains(KeyValuePair<string, XmpValue> item)
      {
        this.AssertDocument();
        return this.Document.Metadata.Contains(item);
      }
      public bool Remove(KeyValuePair<string, XmpValue> item)
      {
        this.AssertDocument();
        return this.Document.Metadata.Remove(item);
      }
    }
}
