/*
 * XMP value converter that clones itself, merges with another converter, and reads a field type
 * from an XmlNode.
 */
using System.Xml;

internal interface IXmpValueConverter
    {
        IXmpValueConverter Clone();

        IXmpValueConverter Merge(IXmpValueConverter other);

        DraneZo.XmpFieldType ReadType(XmlNode node);
    }
