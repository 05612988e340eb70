using System;
using System.Xml;
using System.Globalization;
using GalnoRas.Metadata.Exceptions;

/// <summary>
/// Xmp deserializer
/// </summary>
internal sealed class XmpPacketParser : StorageBase, IXmlSectionParser
{
    /// <summary>
    /// Deserializes xmp metadata packet
    /// </summary>
    /// <param name="doc"> The interface to a serialized or delivered XML data. </param>
    /// <returns> The deserialized data or null. </returns>
    public XmpMetadataBlock ParseSection(XmlDocument doc)
    {
        if (doc == null)
        {
            throw new ArgumentNullException("doc");
        }

        // Gets the list of elements with the specified name
        // More than one metadata packet is ignored
        // Search xmpmeta
        // <x:xmpmeta xmlns:x='adobe:ns:meta/'></x:xmpmeta>
        XmlNodeList xmpList = doc.GetElementsByTagName("x:xmpmeta");
        if (xmpList.Count != 1)
        {
            return null; // Looking for a metadata packet has failed
        }
        XmlElement xmpRoot = xmpList[0] as XmlElement;
        if (xmpRoot == null)
        {
            return null;
        }

        // A matching prefix bound to another namespace is an error rather than a miss. The message
        // embeds the whole document's XML.
        if (xmpRoot.NamespaceURI != "adobe:ns:meta/")
        {
            throw new XmpException(String.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510148265), doc.InnerXml));
        }

        XmpMetadataBlock package = new XmpMetadataBlock();

        // Store attribute
        if (xmpRoot.HasAttributes)
        {
            foreach (XmlAttribute attr in xmpRoot.Attributes)
            {
                // One attribute name from StringTable is left out; all others are copied as they
                // appear.
                if (attr.Name != StringTable.GetTagName(-510146877))
                {
                    package.SetNamedAttribute(attr.Name, attr.Value);
                }
            }
        }
        return package;
    }
}
