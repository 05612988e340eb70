/// <summary>
/// Supplies text through one GetText call.
/// </summary>
internal interface ITextProvider2
{
    string GetText();
}
