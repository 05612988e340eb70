using System;

internal sealed class CssTextParser : CssParserBase
{
	///
	/// Creates a value from the given text.
	///
	/// <param name="baseUrl">The text to parse.</param>
	/// Returns the created value.
	private static CssValueFactory CreateValue(string baseUrl)
	{
		// replace any null characters
		baseUrl = baseUrl.Replace('\0', '�');
		// Null characters never reach the factory. A null string throws before this line.
		return CssValueFactory.fqnz(baseUrl);
	}
}
