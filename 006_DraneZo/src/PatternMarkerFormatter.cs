using System.Text;

internal static class PatternMarkerFormatter
{
	/// <summary>
	/// One character gives SingleMarker, two ending in '*' give StarredMarker, anything else an
	/// empty string.
	/// </summary>
	public static string GetMarker(StringBuilder pattern)
	{
		if (pattern.Length == 1)
		{
			return FontNames.SingleMarker;
		}
		if (pattern.Length == 2 && pattern[1] == '*')
		{
			return FontNames.StarredMarker;
		}
		return string.Empty;
	}
}
