/// <summary>
/// Converts chars and ints, including nullable ones, to text and back to indexes, and exposes its
/// text and display text.
/// </summary>
internal interface ITextFormatter
{
	string ToText(char value);

	string ToText(char? value);

	string ToText(int value);

	string ToText(int? value);

	int ToIndex(string text);

	int ToIndex(char value);

	char FirstCharOf(string text);

	string GetText();

	string GetDisplayText();
}
