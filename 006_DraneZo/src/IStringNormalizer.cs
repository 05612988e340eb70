/// <summary>
/// Normalizes whole strings, with an overload taking two flags, and single chars in two ways, and
/// appends a char into a RegexMatchState passed by reference.
/// </summary>
internal interface IStringNormalizer

{
	string Normalize(string text);

	string Normalize(string text, bool first, bool second);

	char Normalize(char character);

	char Normalize2(char character);

	void Append(char character, ref RegexMatchState state);

}
