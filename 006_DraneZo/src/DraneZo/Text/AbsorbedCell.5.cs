/*
 * Represents one table cell found on a page: its bounds, column span, optional border info and the
 * text fragments gathered into it. CompareTo sorts cells in reading order, with higher rows first
 * and then left to right.
 */
using System;

namespace DraneZo.Text;

public class AbsorbedCell : ITableElement, IComparable<AbsorbedCell>
{
    private readonly Rectangle _cellBounds;
    private readonly int _colSpan;
    private readonly TextFragmentCollection _textFragments = new TextFragmentCollection();
    private readonly BorderInfo _borderInfo;

    /// <summary>
    /// Builds its own Rectangle from the given coordinates and assumes a span of one with no border
    /// info.
    /// </summary>
    internal AbsorbedCell(Rectangle rectangle)
    {
        _colSpan = 1;
        _cellBounds = new Rectangle(rectangle.LLX, rectangle.LLY, rectangle.URX, rectangle.URY, true);
    }

    internal AbsorbedCell(Rectangle rectangle, int colSpan, BorderInfo cbi)
    {
        _colSpan = colSpan;
        _cellBounds = new Rectangle(rectangle.LLX, rectangle.LLY, rectangle.URX, rectangle.URY, true);
        _borderInfo = cbi;
    }

    public TextFragmentCollection TextFragments => _textFragments;

    internal bool AddTextFragment(TextFragment textFragment)
    {
        _textFragments.Add(textFragment);
        return true;
    }

    internal bool ClearTextFragments()
    {
        _textFragments.Clear();
        return true;
    }

    public Rectangle Rectangle => _cellBounds;

    public int ColSpan => _colSpan;

    public BorderInfo BorderInfo => _borderInfo;

    /// <summary>
    /// Coordinates are floored, so tops of 700.9 and 700.2 tie at 700 and the left edges decide; a
    /// higher top sorts earlier.
    /// </summary>
    public int CompareTo(AbsorbedCell other)
    {
        var result = Math.Floor(other.Rectangle.URY).CompareTo(Math.Floor(Rectangle.URY));
        if (result != 0)
        {
            return result;
        }

        return Math.Floor(Rectangle.LLX).CompareTo(Math.Floor(other.Rectangle.LLX));
    }
}
