using System;
using System.Collections.Generic;

namespace DraneZo.Text;

/// <summary>
/// Groups absorbed rows into a table with a page number and a rectangle derived from its rows.
/// Tables order like cells: floored top edge first, highest first, then floored left edge.
/// </summary>
public class AbsorbedTable : ITableElement, IComparable<AbsorbedTable>
{
	private Rectangle rectangle;
	private int pageNum;
	private readonly List<AbsorbedRow> rows = new List<AbsorbedRow>();

	/// <summary>
	/// Adopts the caller's list by reference rather than copying it.
	/// </summary>
	internal AbsorbedTable(List<AbsorbedRow> rowList)
	{
		rows = rowList;
	}

	internal AbsorbedTable(AbsorbedRow row)
	{
		AddRow(row);
	}

	public IList<AbsorbedRow> RowList
	{
		get
		{
			return rows.AsReadOnly();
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

	public int PageNum
	{
		get
		{
			return pageNum;
		}
	}

	internal void SetPageNum(int number)
	{
		pageNum = number;
	}

	internal void AddRow(AbsorbedRow row)
	{
		rows.Add(row);
	}

	internal void UpdateRectangle()
	{
		// An empty table keeps its previous rectangle. Right and top come from the first row, left
		// and bottom from the last, so the rows must run top to bottom. For example, a first row
		// reaching (500, 700) and a last row starting at (50, 400) give the rectangle (50,
		// 400)-(500, 700).
		if (rows.Count == 0) return;

		double right = rows[0].Rectangle.URX;
		double top = rows[0].Rectangle.URY;
		double left = rows[rows.Count - 1].Rectangle.LLX;
		double bottom = rows[rows.Count - 1].Rectangle.LLY;

		rectangle = new Rectangle(left, bottom, right, top, true);
	}

	public int CompareTo(AbsorbedTable other)
	{
		int topCompare = Math.Floor(other.Rectangle.URY).CompareTo(Math.Floor(this.Rectangle.URY));
		if (topCompare != 0)
		{
			return topCompare;
		}
		return Math.Floor(this.Rectangle.LLX).CompareTo(Math.Floor(other.Rectangle.LLX));
	}
}
