/// <summary>
/// Supplies a text value through one call.
/// </summary>
interface ITextProvider
{
    string GetText();
}
