/// <summary>
/// Transforms one string into another string.
/// </summary>
internal interface ITextTransform
{
    string Transform(string text);
}
