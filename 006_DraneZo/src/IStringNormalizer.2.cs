/// <summary>
/// Maps one string to a normalized string through a single method.
/// </summary>
internal interface IStringNormalizer
{
    string Normalize(string value);
}
