/// <summary>
/// Sanitizes a named-node collection and returns a SanitizationResult.
/// </summary>
internal interface ITransformer2
{
    SanitizationResult Sanitize(INamedNodeCollection p0);
}
