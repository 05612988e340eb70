/// <summary>
/// Maps integer cap codes 0, 1 and 2 to the Flat, Round and Square line caps through a dictionary
/// built once in the static constructor.
/// </summary>
internal static class LineCapMap
{
	private static System.Collections.Generic.Dictionary<int, System.Drawing.Drawing2D.LineCap>  capsByCode;
	
	static LineCapMap()
	{
		capsByCode  = new System.Collections.Generic.Dictionary<int, System.Drawing.Drawing2D.LineCap> ();
		capsByCode.Add(0, System.Drawing.Drawing2D.LineCap.Flat);
		capsByCode.Add(1, System.Drawing.Drawing2D.LineCap.Round);
		capsByCode.Add(2, System.Drawing.Drawing2D.LineCap.Square);
	}

	internal  static System.Drawing.Drawing2D.LineCap  ToLineCap(int  a)
	{
		System.Drawing.Drawing2D.LineCap  b;

		if(capsByCode.TryGetValue(a, out b))
		{
			return b;
		}

		// Unmapped codes, such as 3 or -1, fall back to Flat, the same as code 0.
		return System.Drawing.Drawing2D.LineCap.Flat;
	}
}
