/// <summary>
/// Maps an input string to an output string.
/// </summary>
internal interface ITextTransformer
{
    string Transform(string text);
}
