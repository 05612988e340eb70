/// <summary>
/// Returns the implementer's text as an IObjectStore.
/// </summary>
internal interface ITextProvider
{
    IObjectStore GetText();
}
