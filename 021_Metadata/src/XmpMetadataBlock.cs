/*
 * Represents an XMP block that keeps named attributes and metadata properties. The constructor
 * sets one attribute. Keys are escaped by XmlEscaper both when attributes are stored and when they
 * are looked up, so the two always go through the same transformation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Xmp;

internal sealed class XmpMetadataBlock : XmpElementBase, IXmpType
  {
    public XmpMetadataBlock()
    {
      this.SetNamedAttribute(StringTable.GetTagName(-510155059), StringTable.GetTagName(-510148567));
    }
    public void SetNamedAttribute(string key, string value)
    {
      ArgumentGuard.ThrowIfNullOrEmpty(key, nameof (key));
      ArgumentGuard.ThrowIfNullOrEmpty(value, nameof (value));
      string escapedKey = XmlEscaper.Escape(key);
      this.SetAttribute(escapedKey, value);
    }
    /// <summary>
    /// Escapes the key the same way SetNamedAttribute does, so a lookup with the unescaped key
    /// finds the stored entry.
    /// </summary>
    public string GetNamedAttribute(string key)
    {
      ArgumentGuard.ThrowIfNullOrEmpty(key, nameof (key));
      string escapedKey = XmlEscaper.Escape(key);
      return this.GetAttribute(escapedKey);
    }
    /// <summary>
    /// Compares the value with each property value's ToString text in order and returns the first
    /// matching name, or null when none matches. Iterating over a ToArray copy keeps the loop
    /// independent of the Values collection.
    /// </summary>
    public string FindNameByValue(string value)
    {
      ArgumentGuard.ThrowIfNullOrEmpty(value, nameof (value));
      foreach (MetadataProperty metadataProperty in ((IEnumerable<MetadataProperty>) this.Values).ToArray<MetadataProperty>())
      {
        if (object.Equals((object) value, (object) metadataProperty.Value.ToString()))
          return metadataProperty.Name;
      }
      return (string) null;
    }
    /// <summary>
    /// Only properties are written, not attributes. A property named dc:title with value X gives
    /// &lt;rdf:RDF&gt;&lt;dc:title&gt;X&lt;/dc:title&gt;&lt;/rdf:RDF&gt;.
    /// </summary>
    public string GetXmpRepresentation()
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.AppendFormat("<{0}>", (object) "rdf:RDF");
      foreach (MetadataProperty metadataProperty in ((IEnumerable<MetadataProperty>) this.Values).ToArray<MetadataProperty>())
        stringBuilder.AppendFormat("<{0}>{1}</{0}>", (object) metadataProperty.Name, metadataProperty.Value);
      stringBuilder.AppendFormat("</{0}>", (object) "rdf:RDF");
      return stringBuilder.ToString();
    }
  }
