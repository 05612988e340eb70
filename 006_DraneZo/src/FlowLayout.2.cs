/*
 * Lays out visible children left to right in rows and starts a new row when a child would go past
 * the available extent. It tracks the widest row as content width and the bottom of the last row
 * as content height.
 */
using System;
using System.Drawing;

internal class FlowLayout : LayoutElement2
{
    protected float rowTop;

    protected float rowHeight;

    protected float cursorX;

    internal override void Prepare()
    {
        if (base.Margins != null)
        {
            rowTop += base.Margins.GetTop();
        }

        foreach (LayoutElement3 child in base.Children)
        {
            LayoutElement3 current = child;
            if (current.IsHidden())
            {
                continue;
            }

            (current as LayoutElement2)?.Prepare();
            // Rounding to two decimals stops float noise from forcing a wrap. A child at the start
            // of a row is placed even when it is too wide, so no row is left empty.
            if (Math.Round(cursorX + current.GetSize().Width, 2) <= Math.Round(base.GetAvailableHeight(), 2) || cursorX.Equals(0f))
            {
                current.SetPosition(new PointF(cursorX, rowTop));
                cursorX += current.GetSize().Width;
                ContentWidth = Math.Max(cursorX, ContentWidth);
                rowHeight = Math.Max(rowHeight, current.GetSize().Height);
                continue;
            }

            // The new row begins below the tallest child of the previous row.
            rowTop += rowHeight;
            current.SetPosition(new PointF(0f, rowTop));
            cursorX = current.GetSize().Width;
            rowHeight = current.GetSize().Height;
            ContentWidth = Math.Max(cursorX, ContentWidth);
        }

        base.ContentHeight = rowTop + rowHeight;
        AccumulateMargins();
    }
}
