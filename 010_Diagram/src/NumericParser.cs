/// <summary>
/// Returns f only for null input; any other string, including an empty one, goes to
/// ValueFormatter.ParseDoubleOrZero.
/// </summary>
internal static class NumericParser
	{
		public static double ParseDoubleOrDefault(string e, double f)
		{
			if (e == null)
			{
				return f;
			}
			return ValueFormatter.ParseDoubleOrZero(e);
		}
	}
