/// <summary>
/// Supplies text through a single GetText call.
/// </summary>
internal interface ITextSource
{
    string GetText();
}
