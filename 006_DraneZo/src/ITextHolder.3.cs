/// <summary>
/// Stores and returns one text string.
/// </summary>
internal interface ITextHolder
{
    void SetText(string p0);

    string GetText();
}
