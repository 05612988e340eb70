using System;
using System.Collections.Generic;

namespace DraneZo.Text;

/// <summary>
/// Groups absorbed cells into a row whose rectangle is derived from its cells on request, and
/// orders rows by left edge and then by bottom, highest first.
/// </summary>
public class AbsorbedRow : ITableElement, IComparable<AbsorbedRow>
{
	private Rectangle rectangle;
	private readonly List<AbsorbedCell> cells = new List<AbsorbedCell>();

	/// <summary>
	/// The caller's list is adopted, not copied, so later changes to it show up in the row.
	/// </summary>
	internal AbsorbedRow(List<AbsorbedCell> cellList)
	{
		cells = cellList;
	}

	internal AbsorbedRow(AbsorbedCell cell)
	{
		AddCell(cell);
	}

	public System.Collections.Generic.IList<AbsorbedCell> CellList
	{
		get
		{
			return cells.AsReadOnly();
		}
	}

	public Rectangle Rectangle
	{
		get
		{
			return rectangle;
		}
	}

	internal void SetRectangle(Rectangle rect)
	{
		rectangle = rect;
	}

	internal void AddCell(AbsorbedCell cell)
	{
		cells.Add(cell);
	}

	internal void UpdateRectangle()
	{
		// With no cells the previous rectangle is kept. Otherwise the lower-left corner comes from
		// the first cell and the upper-right from the last, which assumes the cells are ordered
		// left to right.
		if (cells.Count == 0) return;
		double left = cells[0].Rectangle.LLX;
		double bottom = cells[0].Rectangle.LLY;
		double right = cells[cells.Count - 1].Rectangle.URX;
		double top = cells[cells.Count - 1].Rectangle.URY;

		rectangle = new Rectangle(left, bottom, right, top, true);
	}

	/// <summary>
	/// Compares raw, unfloored coordinates and needs both rectangles set, via SetRectangle or
	/// UpdateRectangle.
	/// </summary>
	public int CompareTo(AbsorbedRow other)
	{
		int leftCompare = this.Rectangle.LLX.CompareTo(other.Rectangle.LLX);
		if (leftCompare != 0)
		{
			return leftCompare;
		}
		return other.Rectangle.LLY.CompareTo(this.Rectangle.LLY);
	}
}
