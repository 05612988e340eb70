/// <summary>
/// Appends strings and returns all the accumulated text.
/// </summary>
internal interface ITextBuffer
{
	void Append(string text);

	string ToText();
}
