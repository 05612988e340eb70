/*
 * Drawing element that uses no outline style. Its opening writes one string-table command and its
 * closing writes nothing. BuildPage sets up a page writer sized to the element, backed by a new
 * memory stream, and writes the shared path into it. WriteDiagonals writes the two diagonals of a
 * rectangle as path commands.
 */
using System.Drawing;
using System.IO;

internal sealed class RectangleOutline : DrawingBase
{
    private PageWriter pageWriter;

    protected override OutlineStyle CreateOutlineStyle()
    {
        return OutlineStyle.None;
    }

    protected override void WriteOpening(ContentWriter writer)
    {
        writer.AppendCommand(StringTable2.GetString2(2121875185), 65536);
    }

    protected override void WriteClosing(ContentWriter writer)
    {
    }

    private void BuildPage()
    {
        pageWriter = new PageWriter(Owner);
        // Only the width and height are kept, so the page starts at 0,0 whatever the element's
        // position.
        pageWriter.SetBounds(new RectangleF(0f, 0f, GetBounds().Width, GetBounds().Height));
        pageWriter.SetStream(new MemoryStream());
        DrawingBase.WritePath(new PathWriter(pageWriter.GetStream()), pageWriter.GetBounds());
    }

    private static void WriteDiagonals(PathWriter writer, RectangleF bounds)
    {
        // The first segment runs from the top-left to the bottom-right corner, and the second from
        // the bottom-left to the top-right. Each coordinate pair is separated by a space.
        writer.Write(StringTable2.GetString2(2121875195));
        writer.Write(bounds.Left);
        writer.WriteSpace();
        writer.Write(bounds.Top);
        writer.Write(StringTable2.GetString2(2121875174));
        writer.Write(bounds.Right);
        writer.WriteSpace();
        writer.Write(bounds.Bottom);
        writer.Write(StringTable2.GetString2(2121875152));
        writer.Write(bounds.Left);
        writer.WriteSpace();
        writer.Write(bounds.Bottom);
        writer.Write(StringTable2.GetString2(2121875174));
        writer.Write(bounds.Right);
        writer.WriteSpace();
        writer.Write(bounds.Top);
        writer.Write(StringTable2.GetString2(2121875152));
    }
}
