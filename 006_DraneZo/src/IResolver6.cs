/// <summary>
/// Resolves a named-object collection into a SanitizationResult.
/// </summary>
internal interface IResolver6
{
    SanitizationResult Resolve(INamedObjectCollection collection);
}
