/*
 * Converts colour text into red, green and blue floats plus a transparency flag, and keeps a
 * static table of named colours as integer triples. The string constructor reads four input forms:
 * short or long hex after "#", comma lists inside "rgb(...)", and the "color:" prefix, where only
 * "transparent" gets special treatment. Parse failures become black rather than exceptions.
 * GetRgbByName and ContainsName scan a caller-supplied name array with exact, case-sensitive
 * matching. The table itself is filled once by the static constructor before any member is used.
 */
using System;

internal sealed class RgbColor
{
	/// <summary>
	/// Set to 1 only for "color:transparent"; every other path leaves it 0.
	/// </summary>
	public float Transparency;

	public float Blue;

	public float Green;

	public float Red;

	/// <summary>
	/// Entries are lowercase and lookups use exact equality, so a caller passing "Red" or "RED"
	/// finds nothing.
	/// </summary>
	public static readonly string[] ColorNames = ["aliceblue", "antiquewhite", "aqua", "aquamarine", "azure", "beige", "bisque", "black", "blanchedalmond", "blue", "blueviolet", "brown", "burlywood", "cadetblue", "chartreuse", "chocolate", "coral", "cornflowerblue", "cornsilk", "crimson", "cyan", "darkblue", "darkcyan", "darkgoldenrod", "darkgray", "darkgreen", "darkgrey", "darkkhaki", "darkmagenta", "darkolivegreen", "darkorange", "darkorchid", "darkred", "darksalmon", "darkseagreen", "darkslateblue", "darkslategray", "darkslategrey", "darkturquoise", "darkviolet", "deeppink", "deepskyblue", "dimgray", "dimgrey", "dodgerblue", "firebrick", "floralwhite", "forestgreen", "fuchsia", "gainsboro", "ghostwhite", "gold", "goldenrod", "gray", "green", "greenyellow", "grey", "honeydew", "hotpink", "indianred", "indigo", "ivory", "khaki", "lavender", "lavenderblush", "lawngreen", "lemonchiffon", "lightblue", "lightcoral", "lightcyan", "lightgoldenrodyellow", "lightgray", "lightgreen", "lightgrey", "lightpink", "lightsalmon", "lightseagreen", "lightskyblue", "lightslategray", "lightslategrey", "lightsteelblue", "lightyellow", "lime", "limegreen", "linen", "magenta", "maroon", "mediumaquamarine", "mediumblue", "mediumorchid", "mediumpurple", "mediumseagreen", "mediumslateblue", "mediumspringgreen", "mediumturquoise", "mediumvioletred", "midnightblue", "mintcream", "mistyrose", "moccasin", "navajowhite", "navy", "oldlace", "olive", "olivedrab", "orange", "orangered", "orchid", "palegoldenrod", "palegreen", "paleturquoise", "palevioletred", "papayawhip", "peachpuff", "peru", "pink", "plum", "powderblue", "purple", "red", "rosybrown", "royalblue", "saddlebrown", "salmon", "sandybrown", "seagreen", "seashell", "sienna", "silver", "skyblue", "slateblue", "slategray", "slategrey", "snow", "springgreen", "steelblue", "tan", "teal", "thistle", "tomato", "turquoise", "violet", "wheat", "white", "whitesmoke", "yellow", "yellowgreen"];

	/// <summary>
	/// Rows of three integers in 0..255, indexed by position, so GetRgbByName only gives a sensible
	/// row when the names it scans follow the same order.
	/// </summary>
	public static readonly int[][] ColorTable;

	/// <summary>
	/// A null argument throws at the first IndexOf. Strings matching none of the three prefixes
	/// leave all channels at their default 0.
	/// </summary>
	public RgbColor(string a)
	{
		Transparency = 0f;
		// Each hex digit is parsed on its own, so "#f80" gives Red 15/15 = 1, Green 8/15 ≈ 0.533,
		// Blue 0. Each pair in "#ff8000" gives Red 1, Green 128/255 ≈ 0.502, Blue 0.
		if (a.IndexOf("#") == 0)
		{
			try
			{
				switch (a.Length)
				{
				case 4:
					Red = (float)Convert.ToInt32(a.Substring(1, 1), 16) / (float)Convert.ToDecimal(15);
					Green = (float)Convert.ToInt32(a.Substring(2, 1), 16) / (float)Convert.ToDecimal(15);
					Blue = (float)Convert.ToInt32(a.Substring(3, 1), 16) / (float)Convert.ToDecimal(15);
					break;
				case 7:
					Red = (float)Convert.ToInt32(a.Substring(1, 2), 16) / (float)Convert.ToDecimal(255);
					Green = (float)Convert.ToInt32(a.Substring(3, 2), 16) / (float)Convert.ToDecimal(255);
					Blue = (float)Convert.ToInt32(a.Substring(5, 2), 16) / (float)Convert.ToDecimal(255);
					break;
				// Lengths other than 4 or 7, such as "#ff80", are not parsed and fall back to
				// black.
				default:
					Red = 0f;
					Green = 0f;
					Blue = 0f;
					break;
				}
			}
			catch (Exception)
			{
				// A non-hex character, as in "#zz0", makes Convert.ToInt32 throw, and the colour
				// becomes black.
				Red = 0f;
				Green = 0f;
				Blue = 0f;
			}
		}
		else if (a.IndexOf("rgb(") == 0)
		{
			// The "(" is always found at index 3 because of the prefix test, so the real guard is
			// the closing ")". Without it the channels stay 0.
			int num = a.IndexOf("(");
			int num2 = a.IndexOf(")");
			if (num != -1 && num2 != -1)
			{
				a = a.Replace("rgb(", string.Empty).Replace(")", string.Empty);
				// Only the first three parts are read. "rgb(1,2)" throws IndexOutOfRange and
				// becomes black, while extra parts are ignored.
				string[] array = a.Split(',');
				try
				{
					// Values are not divided, so "rgb(255,128,0)" gives Red 255, Green 128, Blue
					// 0. This is a different scale from the 0..1 results of the hex branch.
					// Convert.ToDecimal uses the current culture and accepts surrounding spaces,
					// so "rgb(1, 2, 3)" parses.
					Red = 1f * (float)Convert.ToDecimal(array[0]);
					Green = 1f * (float)Convert.ToDecimal(array[1]);
					Blue = 1f * (float)Convert.ToDecimal(array[2]);
				}
				catch (Exception)
				{
					Red = 0f;
					Green = 0f;
					Blue = 0f;
				}
			}
		}
		else if (a.IndexOf("color:") == 0)
		{
			// The "color:" prefix must already be lowercase to reach here. Lowering only lets
			// "color:TRANSPARENT" also match.
			if (a.ToLower().Equals("color:transparent"))
			{
				Red = 0f;
				Green = 0f;
				Blue = 0f;
				Transparency = 1f;
				return;
			}
			// Any other "color:" value, such as "color:red", is not looked up and yields opaque
			// black.
			Red = 0f;
			Green = 0f;
			Blue = 0f;
		}
	}

	/// <summary>
	/// Returns the ColorTable row at the index of the first exact match of b in a. With no match
	/// the index ends up equal to a.Length.
	/// </summary>
	public static int[] GetRgbByName(string[] a, string b)
	{
		int num = 0;
		foreach (string text in a)
		{
			if (text == b)
			{
				break;
			}
			num++;
		}
		// The index comes from a but is applied to ColorTable, so a's order must match the table's
		// order.
		return ColorTable[num];
	}

	/// <summary>
	/// A linear, case-sensitive scan that returns on the first match and gives false for an empty
	/// array.
	/// </summary>
	public static bool ContainsName(string[] a, string b)
	{
		foreach (string text in a)
		{
			if (text == b)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Stores the three channels as given, with no scaling or range check, and marks the colour as
	/// not transparent.
	/// </summary>
	public RgbColor(float a, float b, float c)
	{
		Transparency = 0f;
		Red = a;
		Green = b;
		Blue = c;
	}

	public float GetTransparency()
	{
		return Transparency;
	}

	public float GetBlue()
	{
		return Blue;
	}

	public float GetGreen()
	{
		return Green;
	}

	public float GetRed()
	{
		return Red;
	}

	/// <summary>
	/// Runs once before first use of the class, so ColorTable is ready before GetRgbByName can read
	/// it.
	/// </summary>
	static RgbColor()
	{
		ColorTable = new int[147][]
		{
			new int[3] { 240, 248, 255 },
			new int[3] { 250, 235, 215 },
			new int[3] { 0, 255, 255 },
			new int[3] { 127, 255, 212 },
			new int[3] { 240, 255, 255 },
			new int[3] { 245, 245, 220 },
			new int[3] { 255, 228, 196 },
			new int[3] { 0, 0, 0 },
			new int[3] { 255, 235, 205 },
			new int[3] { 0, 0, 255 },
			new int[3] { 138, 43, 226 },
			new int[3] { 165, 42, 42 },
			new int[3] { 222, 184, 135 },
			new int[3] { 95, 158, 160 },
			new int[3] { 127, 255, 0 },
			new int[3] { 210, 105, 30 },
			new int[3] { 255, 127, 80 },
			new int[3] { 100, 149, 237 },
			new int[3] { 255, 248, 220 },
			new int[3] { 220, 20, 60 },
			new int[3] { 0, 255, 255 },
			new int[3] { 0, 0, 139 },
			new int[3] { 0, 139, 139 },
			new int[3] { 184, 134, 11 },
			new int[3] { 169, 169, 169 },
			new int[3] { 0, 100, 0 },
			new int[3] { 169, 169, 169 },
			new int[3] { 189, 183, 107 },
			new int[3] { 139, 0, 139 },
			new int[3] { 85, 107, 47 },
			new int[3] { 255, 140, 0 },
			new int[3] { 153, 50, 204 },
			new int[3] { 139, 0, 0 },
			new int[3] { 233, 150, 122 },
			new int[3] { 143, 188, 143 },
			new int[3] { 72, 61, 139 },
			new int[3] { 47, 79, 79 },
			new int[3] { 47, 79, 79 },
			new int[3] { 0, 206, 209 },
			new int[3] { 148, 0, 211 },
			new int[3] { 255, 20, 147 },
			new int[3] { 0, 191, 255 },
			new int[3] { 105, 105, 105 },
			new int[3] { 105, 105, 105 },
			new int[3] { 30, 144, 255 },
			new int[3] { 178, 34, 34 },
			new int[3] { 255, 250, 240 },
			new int[3] { 34, 139, 34 },
			new int[3] { 255, 0, 255 },
			new int[3] { 220, 220, 220 },
			new int[3] { 255, 182, 193 },
			new int[3] { 255, 160, 122 },
			new int[3] { 32, 178, 170 },
			new int[3] { 135, 206, 250 },
			new int[3] { 119, 136, 153 },
			new int[3] { 119, 136, 153 },
			new int[3] { 176, 196, 222 },
			new int[3] { 255, 255, 224 },
			new int[3] { 0, 255, 0 },
			new int[3] { 50, 205, 50 },
			new int[3] { 250, 240, 230 },
			new int[3] { 255, 0, 255 },
			new int[3] { 128, 0, 0 },
			new int[3] { 102, 205, 170 },
			new int[3] { 0, 0, 205 },
			new int[3] { 186, 85, 211 },
			new int[3] { 147, 112, 219 },
			new int[3] { 60, 179, 113 },
			new int[3] { 123, 104, 238 },
			new int[3] { 0, 250, 154 },
			new int[3] { 72, 209, 204 },
			new int[3] { 199, 21, 133 },
			new int[3] { 25, 25, 112 },
			new int[3] { 245, 255, 250 },
			new int[3] { 255, 228, 225 },
			new int[3] { 255, 228, 181 },
			new int[3] { 255, 222, 173 },
			new int[3] { 0, 0, 128 },
			new int[3] { 253, 245, 230 },
			new int[3] { 128, 128, 0 },
			new int[3] { 107, 142, 35 },
			new int[3] { 255, 165, 0 },
			new int[3] { 255, 69, 0 },
			new int[3] { 218, 112, 214 },
			new int[3] { 238, 232, 170 },
			new int[3] { 152, 251, 152 },
			new int[3] { 175, 238, 238 },
			new int[3] { 219, 112, 147 },
			new int[3] { 255, 239, 213 },
			new int[3] { 255, 218, 185 },
			new int[3] { 205, 133, 63 },
			new int[3] { 255, 192, 203 },
			new int[3] { 221, 160, 221 },
			new int[3] { 176, 224, 230 },
			new int[3] { 128, 0, 128 },
			new int[3] { 255, 0, 0 },
			new int[3] { 188, 143, 143 },
			new int[3] { 65, 105, 225 },
			new int[3] { 139, 69, 19 },
			new int[3] { 250, 128, 114 },
			new int[3] { 248, 248, 255 },
			new int[3] { 255, 215, 0 },
			new int[3] { 218, 165, 32 },
			new int[3] { 128, 128, 128 },
			new int[3] { 128, 128, 128 },
			new int[3] { 0, 128, 0 },
			new int[3] { 173, 255, 47 },
			new int[3] { 240, 255, 240 },
			new int[3] { 255, 105, 180 },
			new int[3] { 205, 92, 92 },
			new int[3] { 75, 0, 130 },
			new int[3] { 255, 255, 240 },
			new int[3] { 240, 230, 140 },
			new int[3] { 230, 230, 250 },
			new int[3] { 255, 240, 245 },
			new int[3] { 124, 252, 0 },
			new int[3] { 255, 250, 205 },
			new int[3] { 173, 216, 230 },
			new int[3] { 240, 128, 128 },
			new int[3] { 224, 255, 255 },
			new int[3] { 250, 250, 210 },
			new int[3] { 211, 211, 211 },
			new int[3] { 144, 238, 144 },
			new int[3] { 211, 211, 211 },
			new int[3] { 244, 164, 96 },
			new int[3] { 46, 139, 87 },
			new int[3] { 255, 245, 238 },
			new int[3] { 160, 82, 45 },
			new int[3] { 192, 192, 192 },
			new int[3] { 135, 206, 235 },
			new int[3] { 106, 90, 205 },
			new int[3] { 112, 128, 144 },
			new int[3] { 112, 128, 144 },
			new int[3] { 255, 250, 250 },
			new int[3] { 0, 255, 127 },
			new int[3] { 70, 130, 180 },
			new int[3] { 210, 180, 140 },
			new int[3] { 0, 128, 128 },
			new int[3] { 216, 191, 216 },
			new int[3] { 255, 99, 71 },
			new int[3] { 64, 224, 208 },
			new int[3] { 238, 130, 238 },
			new int[3] { 245, 222, 179 },
			new int[3] { 255, 255, 255 },
			new int[3] { 245, 245, 245 },
			new int[3] { 255, 255, 0 },
			new int[3] { 154, 205, 50 }
		};
	}
}
