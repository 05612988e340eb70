/// <summary>
/// Returns a text string held by the implementation.
/// </summary>
internal interface ITextHolder
{
	string GetText();
}
