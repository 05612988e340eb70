/// <summary>
/// Returns a text string.
/// </summary>
internal interface ITextProvider3
{
	string GetText();
}
