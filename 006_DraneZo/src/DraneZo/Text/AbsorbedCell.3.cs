using System;

namespace DraneZo.Text;

/// <summary>
/// Represents a table cell found on a page: its own copy of the bounding rectangle, a column span,
/// optional border info, and the text fragments gathered into it. Cells sort in reading order, top
/// to bottom and then left to right, and coordinates are floored before comparing so that small
/// vertical jitter does not split a line.
/// </summary>
public class AbsorbedCell : ITableElement, IComparable<AbsorbedCell>
{
	private readonly Rectangle rectangle;
	private readonly int colSpan;
	private readonly BorderInfo borderInfo;
	private readonly TextFragmentCollection textFragments = new TextFragmentCollection();

	/// <summary>
	/// Single-cell form: the span is 1 and the border info stays null.
	/// </summary>
	internal AbsorbedCell(Rectangle rect)
	{
		colSpan = 1;
		rectangle = new Rectangle(rect.LLX, rect.LLY, rect.URX, rect.URY, true);
	}

	internal AbsorbedCell(Rectangle rect, int colspan, BorderInfo borderInfo)
	{
		colSpan = colspan;
		rectangle = new Rectangle(rect.LLX, rect.LLY, rect.URX, rect.URY, true);
		this.borderInfo = borderInfo;
	}

	public TextFragmentCollection TextFragments
	{
		get
		{
			return textFragments;
		}
	}

	internal bool AddTextFragment(TextFragment fragment)
	{
		textFragments.Add(fragment);
		return true;
	}

	internal bool ClearTextFragments()
	{
		textFragments.Clear();
		return true;
	}

	public Rectangle Rectangle
	{
		get
		{
			return rectangle;
		}
	}

	public int ColSpan
	{
		get
		{
			return colSpan;
		}
	}

	public BorderInfo BorderInfo
	{
		get
		{
			return borderInfo;
		}
	}

	public int CompareTo(AbsorbedCell other)
	{
		// Higher tops sort first. For example, tops 700.9 and 700.1 both floor to 700, so they tie
		// and the floored left edges decide.
		int topCompare = Math.Floor(other.Rectangle.URY).CompareTo(Math.Floor(this.Rectangle.URY));
		if (topCompare != 0)
		{
			return topCompare;
		}
		return Math.Floor(this.Rectangle.LLX).CompareTo(Math.Floor(other.Rectangle.LLX));
	}
}
