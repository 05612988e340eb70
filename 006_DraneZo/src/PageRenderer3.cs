/*
 * Adds a new page to the writer's document and draws a container's children onto it in one of two
 * modes. Both modes skip null children, separate RenderItem instances from the rest and sort the
 * items before drawing them. Normal mode also sets a scale, marks the first item and may shift
 * item positions. Debug mode draws a red line first.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class PageRenderer3
{
    private static void RenderOffset(FlowContainer container, DocWriter writer)
    {
        // The scale is the container width minus its top and left values; for example, 500 − 20 −
        // 30 gives 450.
        writer.SetScale(container.GetWidth() - container.GetTop() - container.GetLeft());
        List<RenderItem> items = new List<RenderItem>();
        List<IVisitorSink> others = new List<IVisitorSink>();
        foreach (IVisitorSink child in container.GetChildren())
        {
            if (child == null)
                continue;

            if (child is RenderItem item)
                items.Add(item);
            else
                others.Add(child);
        }

        if (items.Count > 0)
        {
            items.Sort();
            // After sorting, only the first item is flagged as selected.
            items[0].IsSelected = true;
            foreach (RenderItem item in items)
            {
                // The shift applies only when the first non-item child is a ResourceList.
                // SetPosition changes the item itself, so (100, 50) with top 10 and right 5
                // becomes (90, 45) and would move again on a second render.
                if (others.Count > 0 && others[0] is ResourceList)
                {
                    PointF position = item.GetPosition();
                    item.SetPosition(new PointF(position.X - container.GetTop(), position.Y - container.GetRight()));
                }
                item.Draw(writer);
            }
        }

        // The other children are drawn after all items, in their original order.
        foreach (IVisitorSink other in others)
        {
            other.Draw(writer);
        }
    }

    private static void RenderDebug(FlowContainer container, DocWriter writer)
    {
        TextFormat format = new TextFormat();
        format.SetName(StringDecoder2.GetString(1580706615));
        format.GetMetrics().SetLineStyle(StringDecoder2.GetString(1580728209));
        format.GetMetrics().SetLineWidth(1f);
        format.SetColor(Color.Red);
        Polyline line = new Polyline();
        line.GetSegments().Add(format);
        line.Draw(writer);

        List<RenderItem> items = new List<RenderItem>();
        foreach (IVisitorSink child in container.GetChildren())
        {
            if (child == null)
                continue;

            if (child is RenderItem item)
                items.Add(item);
            else
                child.Draw(writer);
        }

        if (items.Count == 0)
            return;

        items.Sort();
        foreach (RenderItem item in items)
        {
            ((IVisitorSink)item).Draw(writer);
        }
    }

    internal static void DrawThickRedLine(DocWriter writer)
    {
        TextFormat format = new TextFormat();
        format.SetName(StringDecoder2.GetString(1580726347));
        format.GetMetrics().SetLineStyle(StringDecoder2.GetString(1580728209));
        format.GetMetrics().SetLineWidth(1f);
        format.SetColor(Color.Red);
        Polyline line = new Polyline();
        line.GetSegments().Add(format);
        line.Draw(writer);
    }

    internal static void DrawThinRedLine(DocWriter writer)
    {
        TextFormat format = new TextFormat();
        format.SetName(StringDecoder2.GetString(1580706482));
        format.GetMetrics().SetLineStyle(StringDecoder2.GetString(1580728209));
        format.GetMetrics().SetLineWidth(0.1f);
        format.SetColor(Color.Red);
        Polyline line = new Polyline();
        line.GetSegments().Add(format);
        line.Draw(writer);
    }

    public void Render(FlowContainer container, AlignMode2 mode, DocWriter writer)
    {
        // The page is added before the mode check, so a mode other than Debug or Normal still adds
        // a page with nothing drawn on it.
        writer.GetDocument().GetPages().Add(writer.GetDocument().GetPageSettings().CreatePage());
        if (mode == AlignMode2.Debug)
            RenderDebug(container, writer);
        if (mode == AlignMode2.Normal)
            RenderOffset(container, writer);
    }
}
