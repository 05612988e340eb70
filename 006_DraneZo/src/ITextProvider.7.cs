/// <summary>
/// Supplies text through its single parameterless GetText method.
/// </summary>
internal interface ITextProvider
{
    string GetText();
}
