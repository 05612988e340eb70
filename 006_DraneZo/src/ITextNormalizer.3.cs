/// <summary>
/// Maps input text to a normalized string.
/// </summary>
internal interface ITextNormalizer
{
    string Normalize(string text);
}
