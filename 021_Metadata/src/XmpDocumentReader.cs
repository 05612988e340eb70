/*
 * Finds the single XMP meta element in an XML document and copies its attributes into a new
 * XmpMeta. GetMetaElement requires exactly one element with the looked-up tag name and the
 * expected namespace. When that fails, IsXmpPresent returns false and CreatePacket returns null.
 */
using System;
using System.Globalization;
using System.Xml;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Standards.Xmp;

/// <summary>
/// Provides a method for creating XMP meta wrappers.
/// </summary>
internal sealed class XmpDocumentReader : StorageBase, IXmlMetadataReader
{
    /// <inheritdoc />
    public bool IsXmpPresent(XmlDocument xmlDocument)
    {
        return null != GetMetaElement(xmlDocument);
    }

    /// <inheritdoc />
    public XmpMeta CreatePacket(XmlDocument xmlDocument)
    {
        var element = GetMetaElement(xmlDocument);
        if (element == null)
            return null;

        if (element.NamespaceURI != StringTable.GetTagName(-510148228))
            throw new XmpException(
                string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510148265), xmlDocument.InnerXml));

        var result = new XmpMeta();
        if (element.HasAttributes)
        {
            // Attributes are copied by qualified name, so namespace declarations on the element
            // are copied too.
            foreach (XmlAttribute item in element.Attributes)
                result.SetAttribute(item.Name, item.Value);
        }

        return result;
    }

    private XmlElement GetMetaElement(XmlDocument xmlDocument)
    {
        XmlElement result = null;
        // A null document throws ArgumentNullException, so IsXmpPresent does not simply return
        // false for it.
        if (xmlDocument == null)
            throw new ArgumentNullException(StringTable.GetTagName(-510148342));

        var elements = xmlDocument.GetElementsByTagName(StringTable.GetTagName(-510148329));
        // No match and several matches both count as no XMP.
        if (elements.Count != 1)
            return null;

        if ((elements[0] as XmlElement) != null)
            result = elements[0] as XmlElement;

        if (result == null || result.NamespaceURI != StringTable.GetTagName(-510148228))
            return null;

        return result;
    }
}
