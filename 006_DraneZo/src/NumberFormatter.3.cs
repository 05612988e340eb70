/// <summary>
/// Formats chars and ints, including nullable ones, and parses strings or chars back into an int or
/// a char.
/// </summary>
internal interface NumberFormatter
{
	string Format(char p0);

	string Format(char? p0);

	string Format(int p0);

	string Format(int? p0);

	int Parse(string p0);

	int Parse(char p0);

	char ParseChar(string p0);

	string Name();

	string Culture();
}
