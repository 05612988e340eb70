/*
 * Places child items in rows from left to right and starts a new row when the next item would pass
 * the maximum width. The node's width becomes the widest row and its height becomes the last row's
 * top plus that row's height.
 */
using System;
using System.Drawing;

internal class LineLayout : LayoutNode
{
    protected float currentY;

    protected float lineHeight;

    protected float currentX;

    internal override void LayoutLines()
    {
        if (Margin != null)
            currentY += Margin.GetTop();
        foreach (LayoutItem line in Items)
        {
            if (line.IsHidden())
                continue;

            // Nested nodes are laid out first, so their size is known before they are placed.
            LayoutNode current = line as LayoutNode;
            if (current != null)
                current.LayoutLines();

            // Both sides are rounded to two decimals before comparing, so tiny float differences
            // do not force a wrap. An item at the start of a row (currentX 0) never wraps, so an
            // over-wide item still gets a row of its own.
            if (Math.Round(currentX + line.GetSize().Width, 2) > Math.Round(GetMaxWidth(), 2) && !currentX.Equals(0f))
            {
                // The row moves down by the tallest height of the previous row. The item then
                // opens the new row at x 0, and that row's height restarts from it.
                currentY += lineHeight;

                line.SetLocation(new PointF(x: 0f, y: currentY));
                currentX = line.GetSize().Width;
                lineHeight = line.GetSize().Height;
                Width = Math.Max(currentX, Width);
                continue;
            }
            line.SetLocation(new PointF(x: currentX, y: currentY));
            currentX += line.GetSize().Width;
            Width = Math.Max(currentX, Width);
            lineHeight = Math.Max(lineHeight, line.GetSize().Height);


        }

        Height = (currentY + lineHeight);
        FinishLayout();
    }
}
