/*
 * Converts integer line-cap codes to System.Drawing LineCap values through a static dictionary
 * that is built once.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

/// <summary>Provides values defined for LineCap parameter for Graphic State</summary>
internal static class LineCapLookup
{
	private static Dictionary<int, LineCap> LineCapCollection;

	static LineCapLookup()
	{
		LineCapLookup.LineCapCollection = new Dictionary<int, LineCap>();
		LineCapLookup.LineCapCollection.Add(0, LineCap.Flat);
		LineCapLookup.LineCapCollection.Add(1, LineCap.Round);
		LineCapLookup.LineCapCollection.Add(2, LineCap.Square);
	}

	internal static LineCap GetLineCap(int i)
	{
		LineCap result;
		if (!LineCapLookup.LineCapCollection.TryGetValue(i, out result))
		{
			// Unknown codes, negatives included, fall back to Flat, the same result as code 0, so
			// callers never get an exception.
			return LineCap.Flat;
		}
		return result;
	}
}
