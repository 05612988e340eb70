/// <summary>
/// Gets and sets a text string.
/// </summary>
internal interface ITextHolder
{
    void SetText(string text);
    string GetText();
}
