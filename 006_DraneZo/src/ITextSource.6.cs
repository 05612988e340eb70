/// <summary>
/// Supplies source text as a string.
/// </summary>
internal interface ITextSource
{
    string GetSource();
}
