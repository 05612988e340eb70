/// <summary>
/// Sanitizes an object dictionary and returns a SanitizationResult.
/// </summary>
internal interface IConverter3
{
    SanitizationResult Sanitize(IObjectDictionary dictionary);
}
