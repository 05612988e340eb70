/// <summary>
/// CSS property handler that resolves its value through SourceResolver once, at construction, and
/// exposes that cached result.
/// </summary>
internal abstract class ProviderBackedBase : CssPropertyHandler
{
    private ResolvedSource resolvedSource;

    protected ProviderBackedBase(string name, CssValue value) : base(name, value)
    {
        resolvedSource = SourceResolver.Resolve(value);
    }

    protected ResolvedSource GetResolvedSource()
    {
        return resolvedSource;
    }
}
