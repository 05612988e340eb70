/*
 * Maps an XML node's qualified name to an XMP array kind by comparing it with three stored tag
 * names. A node that matches none of them gives null rather than an exception.
 */
using System.Xml;
using GalnoRas.Metadata.Standards.Xmp;

internal static class XmpArrayTypeParser
{
    public static XmpArrayType? GetArrayType(XmlNode node)
    {
        string name = node.Name;
        if (name == StringTable.GetTagName(-510146729))
        {
            return XmpArrayType.Alternative;
        }

        if (name == StringTable.GetTagName(-510146783))
        {
            return XmpArrayType.Ordered;
        }

        if (name == StringTable.GetTagName(-510146765))
        {
            return XmpArrayType.Unordered;
        }

        return null;
    }
}
