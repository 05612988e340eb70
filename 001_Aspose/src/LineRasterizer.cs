/*
 * Rasterizes the line between two points into per-row point lists, then can paint them onto a
 * bitmap. The constructor orders the endpoints by Y and fills one list per row from top.Y through
 * bottom.Y with an incremental error-term walk. Row i holds the points with Y equal to top.Y + i,
 * with the leftmost point kept at index 0.
 */
using System;
using System.Collections;
using System.Drawing;

internal sealed class LineRasterizer
{
	private Point top;

	private Point bottom;

	/// <summary>
	/// Each entry is an ArrayList of Points; index 0 is row top.Y.
	/// </summary>
	private ArrayList rows = new ArrayList();

	public LineRasterizer(Point start, Point end)
	{
		if (start.Y < end.Y)
		{
			top = start;
			bottom = end;
		}
		else
		{
			top = end;
			bottom = start;
		}
		BuildRows(top, bottom);
	}

	public Point GetTopPoint()
	{
		return top;
	}

	public Point GetBottomPoint()
	{
		return bottom;
	}

	public int GetRowCount()
	{
		return rows.Count;
	}

	/// <summary>
	/// Returns the stored list itself, so changes made by callers affect later lookups and
	/// painting.
	/// </summary>
	public ArrayList this[int index] => (ArrayList)rows[index];

	/// <summary>
	/// Appends an entry after the built rows; the indexer and GetRowCount include it.
	/// </summary>
	public void AddRowEntry(object entry)
	{
		rows.Add(entry);
	}

	/// <summary>
	/// Rows outside top.Y..bottom.Y give a new empty list rather than throwing.
	/// </summary>
	public ArrayList GetRowPoints(int y)
	{
		if (y >= top.Y && y <= bottom.Y)
		{
			int num = y - top.Y;
			if (num > -1 && num < GetRowCount())
			{
				return this[num];
			}
		}
		return new ArrayList();
	}

	/// <summary>
	/// Example: (0,0) to (4,2) gives slope 0.5 and yields rows [(0,0)], [(1,1),(2,1)],
	/// [(3,2),(4,2)]; equal endpoints give one row with one point.
	/// </summary>
	private void BuildRows(Point c, Point e)
	{
		rows.Clear();
		for (int i = 0; i <= bottom.Y - top.Y; i++)
		{
			AddRowEntry(new ArrayList());
		}
		int num = Math.Abs(e.X - c.X);
		int num2 = Math.Abs(e.Y - c.Y);
		bool flag = false;
		// Steep lines swap X and Y so the loop always steps along the longer axis; the swap is
		// undone when each point is stored.
		if (num2 > num)
		{
			int x = c.X;
			c.X = c.Y;
			c.Y = x;
			x = e.X;
			e.X = e.Y;
			e.Y = x;
			flag = true;
		}
		// Walks from the smaller coordinate so the step along the main axis is always +1.
		if (c.X > e.X)
		{
			Point point = c;
			c = e;
			e = point;
		}
		num = e.X - c.X;
		int num3 = e.Y - c.Y;
		double num4 = (double)Math.Abs(num3) / (double)num;
		int num5 = ((num3 >= 0) ? 1 : (-1));
		// The error starts at -0.5, so the minor coordinate moves once the accumulated slope
		// reaches half a pixel.
		double num6 = -0.5;
		int num7 = c.X;
		int num8 = c.Y;
		for (int j = 0; j <= num; j++)
		{
			Point value = default(Point);
			if (flag)
			{
				value.X = num8;
				value.Y = num7;
			}
			else
			{
				value.X = num7;
				value.Y = num8;
			}
			int num9 = value.Y - top.Y;
			if (num9 > -1 && num9 < GetRowCount())
			{
				ArrayList arrayList = this[num9];
				// Only index 0 is compared, so the first point is the leftmost and the rest stay
				// in insertion order.
				if (arrayList.Count == 0)
				{
					arrayList.Add(value);
				}
				else if (value.X < ((Point)arrayList[0]).X)
				{
					arrayList.Insert(0, value);
				}
				else
				{
					arrayList.Add(value);
				}
			}
			num7++;
			num6 += num4;
			if (num6 >= 0.0)
			{
				num8 += num5;
				num6 -= 1.0;
			}
		}
	}

	/// <summary>
	/// Sets every stored point to white; points outside the bitmap make SetPixel throw.
	/// </summary>
	public void PaintOnto(Bitmap bitmap)
	{
		foreach (object row in rows)
		{
			foreach (Point item in (ArrayList)row)
			{
				bitmap.SetPixel(item.X, item.Y, Color.White);
			}
		}
	}
}
