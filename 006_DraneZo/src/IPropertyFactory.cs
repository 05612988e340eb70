/// <summary>
/// Builds a SanitizationResult from a mutable dictionary.
/// </summary>
internal interface IPropertyFactory
{
    SanitizationResult CreateProperty(IMutableDictionary dictionary);
}
