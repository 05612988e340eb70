/// <summary>
/// Get and set pair for a single text string.
/// </summary>
internal interface ITextHolder{
void SetText(string text);
string GetText();
}
