/*
 * Turns inverted rectangles into ones with non-negative size, wraps a page-entry list that callers
 * pass in, and has subclasses write their content into a new memory stream.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class RectangleNormalizer : RectangleFilterBase
{
    protected override RectangleF NormalizeRectangle(RectangleF a)
    {
        // Bottom is Y plus Height, so a negative height puts Top below Bottom; for example Y=10
        // and Height=-4 become Y=6 and Height=4.
        if (a.Top > a.Bottom)
        {
            a.Y = a.Bottom;
            a.Height = a.Top - a.Bottom;
        }
        if (a.Left > a.Right)
        {
            a.X = a.Right;
            a.Width = a.Left - a.Right;
        }
        return a;
    }
}
internal sealed class EntryBuffer : EntryStoreBase
{
    private List<PageEntry> _entries = new List<PageEntry>();
    internal EntryBuffer(List<PageEntry> a)
        : base(ContextKind.Buffer)
    {
        // The caller's list is kept as is, not copied, so Dispose empties it for the caller too.
        _entries = a;
    }
    internal List<PageEntry> GetEntries()
    {
        List<PageEntry> b2 = _entries;
        return b2;
    }
    internal void SetEntries(List<PageEntry> a)
    {
        _entries = a;
    }
    public override void Dispose()
    {
        _entries.Clear();
    }
}
internal abstract class StreamSerializerBase
{
    internal abstract void WriteContent(ContentWriter a);
    internal MemoryStream SerializeToStream()
    {
        ContentWriter a = null;
        MemoryStream b2 = new MemoryStream();
        ContentWriter a2 = new ContentWriter(b2);
        a = a2;
        // The stream is returned without resetting Position, so readers may need to rewind it
        // first.
        WriteContent(a);
        return b2;
    }
}
