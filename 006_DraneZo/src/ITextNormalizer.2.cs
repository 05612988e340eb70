/// <summary>
/// Normalizes a string and returns the resulting string.
/// </summary>
internal interface ITextNormalizer
{
	string Normalize(string text);
}
