/*
 * Writes FilePathInfo entries as XML elements through XmlStreamWriter, taking them either from an
 * ArrayList or from a Hashtable's values. Both paths write the same wrapper element and finish by
 * flushing the writer.
 */
using System.Collections;

internal sealed class ContentTypeWriter
{
    internal static void WriteList(XmlStreamWriter writer, ArrayList entries)
    {
        // The standalone declaration is written before the root element, so it comes ahead of all
        // content.
        writer.WriteStandalone(true);
        writer.WriteSimpleElement("currentCellStyles");
        writer.WriteQualifiedAttribute(null, "cellStyles", null, "count");
        // Entries are written in list order, and each item must be a FilePathInfo or the cast
        // throws InvalidCastException.
        for (int i = 0; i < entries.Count; i++)
        {
            FilePathInfo entry = (FilePathInfo)entries[i];
            ContentTypeWriter.WriteEntry(writer, entry);
        }
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    internal static void WriteTable(XmlStreamWriter writer, Hashtable entries)
    {
        writer.WriteStandalone(true);
        writer.WriteSimpleElement("currentCellStyles");
        writer.WriteQualifiedAttribute(null, "cellStyles", null, "count");
        // Hashtable enumeration order is not defined, so entries may be written in a different
        // order from the one in which they were added.
        foreach (FilePathInfo entry in entries.Values)
        {
            ContentTypeWriter.WriteEntry(writer, entry);
        }
        writer.WriteFullEndElement();
        writer.WriteNewLineIfIndented();
        writer.Flush();
    }

    [BoolFlag(true)]
    internal static void WriteEntry(XmlStreamWriter writer, FilePathInfo entry)
    {
        writer.WriteSimpleElement("cellStyleXfs");
        writer.WriteEscapedAttribute("count", entry.rootPath);
        writer.WriteEscapedAttribute("name", entry.asvo);
        writer.WriteEscapedAttribute("xfId", entry.resolvedPath);
        // The builtinId attribute is left out when mediaType is null or empty, while the other
        // three attributes are written unconditionally.
        if (!string.IsNullOrEmpty(entry.mediaType))
        {
            writer.WriteEscapedAttribute("builtinId", entry.mediaType);
        }
        writer.WriteFullEndElement();
    }

    public ContentTypeWriter()
    {
    }
}
