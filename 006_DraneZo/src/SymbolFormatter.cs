/*
 * Returns Symbols.Plain for one character, Symbols.Starred for a character followed by '*',
 * otherwise an empty string.
 */
using System.Text;

internal static class SymbolFormatter
{
	public static string FormatSymbol(StringBuilder builder)
	{
		if (builder.Length == 1)
		{
			return Symbols.Plain;
		}
		if (builder.Length == 2 && builder[1] == '*')
		{
			return Symbols.Starred;
		}

		return string.Empty;
	}
}
