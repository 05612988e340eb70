/*
 * Lays out one line of character items inside a fixed width. The constructor trims spaces off both
 * ends of a copy of the source segment, then measures the glyph and space widths. SetLayout later
 * turns an alignment into an x position and a drawn width for each item, either by shifting the
 * whole run or by stretching the spaces to fill the line.
 */
using System;

internal sealed class ColumnLayout : IDrawingState
{
    private bool visible;
    private double width;
    private double spaceWidth;

    private ListSegment<IGraphicsState> sourceItems;
    private ListSegment<IGraphicsState> items;

    private double fixedWidth;
    private double opacity;
    private double scale;
    private readonly ColorAccumulator extent = new ColorAccumulator();

    public ColumnLayout(double width, ListSegment<IGraphicsState> chars)
    {
        sourceItems = chars;
        this.width = width;

        Trim();
        Measure();
    }

    public void SetLayout(TextAlignment alignment)
    {
        // This is the width of the trimmed content. With width 100, glyphs 60 and spaces 10,
        // Center starts at (100 - 70) / 2 = 15 and Right starts at 30.
        double cumulativeOffset = spaceWidth + fixedWidth;
        switch (alignment)
        {
            case TextAlignment.Left:
                SetLayout(0d);
                break;
            case TextAlignment.Center:
                SetLayout((width - cumulativeOffset) / 2d);
                break;
            case TextAlignment.Right:
                SetLayout(width - cumulativeOffset);
                break;
            case TextAlignment.Justified:
            case TextAlignment.JustifiedLow:
            case TextAlignment.Distributed:
            case TextAlignment.ThaiDistributed:
                // Every justified variant takes the same path, which stretches spaces instead of
                // moving the run.
                Justify();
                break;
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580867310));
        }
    }

    /// <summary>
    /// Must run after Trim, because it sums only the trimmed items. Glyph advances go to fixedWidth
    /// and space advances to spaceWidth, and extent keeps the largest item extent. Any other item
    /// kind raises ArgumentOutOfRangeException.
    /// </summary>
    private void Measure()
    {
        spaceWidth = 0d;
        fixedWidth = 0d;
        extent.Reset();

        for (int i = 0; i < items.Length(); i++)
        {
            IGraphicsState charItem = items.GetItem(i);

            extent.MaxWith(charItem.GetExtent());

            switch (charItem.GetColor())
            {
                case ColorValue3.Glyph:
                    fixedWidth += charItem.GetMiterLimit();
                    break;
                case ColorValue3.Space:
                    spaceWidth += charItem.GetMiterLimit();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    private void Justify()
    {
        // This is the factor applied to every space so the line fills width exactly. With width
        // 100, glyphs 60 and spaces 10 it is 4, so the spaces take 40 in total; glyphs keep their
        // natural width.
        double spaces = (width - fixedWidth) / spaceWidth;
        double cumulativeOffset = 0d;
        for (int i = 0; i < items.Length(); i++)
        {
            IGraphicsState charItem = items.GetItem(i);
            if (charItem.GetColor() == ColorValue3.Space)
            {
                charItem.SetFlatness(charItem.GetMiterLimit() * spaces);
            }
            else
            {
                charItem.SetFlatness(charItem.GetMiterLimit());
            }

            // The position is the running sum of the drawn widths of earlier items, so the first
            // item sits at 0.
            charItem.SetLineWidth(cumulativeOffset);

            cumulativeOffset += charItem.GetFlatness();
        }
    }

    private void SetLayout(double cumulativeOffset)
    {
        int i = 0;
        while (i < items.Length())
        {
            IGraphicsState charItem = items.GetItem(i);
            charItem.SetLineWidth(cumulativeOffset);
            charItem.SetFlatness(charItem.GetMiterLimit());

            cumulativeOffset += charItem.GetFlatness();
            i++;
        }
    }

    private void Trim()
    {
        // Works on a clone, so moving the ends leaves sourceItems as given. Each loop stops at the
        // first glyph from its end, so a line with no glyphs ends up empty.
        items = sourceItems.Clone();
        while (GetItems().HasItems())
        {
            if (items.First().GetColor() == ColorValue3.Glyph)
            {
                break;
            }
            items.Advance(1);
        }

        while (GetItems().HasItems())
        {
            if (items.Last().GetColor() == ColorValue3.Glyph)
            {
                break;
            }
            items.Retreat(1);
        }
    }

    public IPoint3Source GetExtent()
    {
        return extent;
    }

    public bool IsVisible()
    {
        return visible;
    }

    public void SetVisible(bool a)
    {
        visible = a;
    }

    public double GetScale()
    {
        return scale;
    }

    public void SetScale(double by)
    {
        scale = by;
    }

    public double GetOpacity()
    {
        return opacity;
    }

    public void SetOpacity(double a)
    {
        opacity = a;
    }

    public ListSegment<IGraphicsState> GetItems()
    {
        return items;
    }

    internal ListSegment<IGraphicsState> GetSourceItems()
    {
        return sourceItems;
    }
}
