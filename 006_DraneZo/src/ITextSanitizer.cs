/// <summary>
/// Trims and pads strings or single chars, and appends a char to an rgo builder passed by ref.
/// </summary>
internal interface ITextSanitizer
{
	string Trim(string text);

	string Pad(string text, bool left, bool right);

	char Trim(char c);

	char Pad(char c);

	void Append(char c, ref rgo builder);
}
