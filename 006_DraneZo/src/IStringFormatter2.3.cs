/// <summary>
/// Normalizes and escapes strings and single chars. Append updates a CharPair that is passed by
/// reference.
/// </summary>
internal interface IStringFormatter2
{
	string Normalize(string text);

	string Escape(string text, bool escapeQuotes, bool escapeNonAscii);

	char NormalizeChar(char value);

	char EscapeChar(char value);

	void Append(char value, ref CharPair pair);
}
