/*
 * Orders Shape objects by ID for non-generic sorts.
 */
using System;
using Aspose.Diagram;

internal sealed class ShapeIdComparer : System.Collections.IComparer
{
	/// <summary>
	/// Default Constructor
	/// </summary>
	public ShapeIdComparer()
	{
	}

	public int Compare(object x, object y)
	{
		// Null or non-Shape arguments leave this at 0, so they count as equal.
		int c = 0;
		Shape s1 = x as Shape;
		Shape s2 = y as Shape;
		if (s1 != null && s2 != null)
		{
			c = s1.ID.CompareTo(s2.ID);
		}

		return c;
	}
}
