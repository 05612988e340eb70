/*
 * Mutable node for text output, holding a parent, a child list, a depth and surrounding strings;
 * WriteTo emits Content, plus a fixed StringTable suffix when Marker is set.
 */
using System.Collections;
using System.IO;

internal sealed class TextOutputState
{
    internal XmlNodeDef Parent;
    internal string Prefix;
    internal string Suffix;
    internal string Content;
    internal ArrayList Children;
    internal int Depth;
    internal bool IsRoot;
    internal string Caption;
    internal CellAreaReader Marker;
    internal bool IsClosed;

    internal TextOutputState()
    {
        Children = new ArrayList();
    }

    internal bool HasMarker()
    {
        return Marker != null;
    }

    internal void WriteTo(TextWriter writer)
    {
        string text = Content;
        if (HasMarker())
        {
            // A null Content with a marker still writes the suffix, because concatenating null
            // yields the other string.
            text += StringTable.xjd(-301282299);
        }
        writer.Write(text);
    }
}
