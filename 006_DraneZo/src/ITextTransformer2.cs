/// <summary>
/// Normalizes a string, with a strict flag passed in.
/// </summary>
internal interface ITextTransformer2
{
    string Normalize(string text, bool strict);
}
