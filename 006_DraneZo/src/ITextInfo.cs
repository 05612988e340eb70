/// <summary>
/// Exposes a text string together with its length as an int.
/// </summary>
internal interface ITextInfo
{
    int GetLength();
    string GetText();
}
