/// <summary>
/// Supplies a text string.
/// </summary>
internal interface ITextProvider2
{
    string GetText();
}
