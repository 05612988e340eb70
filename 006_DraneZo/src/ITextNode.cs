/// <summary>
/// Stream object exposing raw text and settable text.
/// </summary>
internal interface ITextNode : IStreamObject
{
string GetRawText();
string GetText();
void SetText(string text);
string ToString();
}
