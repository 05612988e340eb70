/// <summary>
/// Keyword descriptor of the endpoint kind, which reports itself as the default. A static
/// constructor runs once per type and registers two named endpoints, mapped to the first and second
/// values of Registry6.Defaults. GetDefaultEndpoint returns the second, and GetEndpoints returns
/// the shared registry.
/// </summary>
internal sealed class EndpointRegistry : ColorKeywordBase
{
    private static Registry2<CssValue> endpoints;
    static EndpointRegistry()
    {
        endpoints = new Registry2<CssValue>();
        endpoints.Register(StringTable5.Lookup(-844700494), Registry6.Defaults.First);
        endpoints.Register(StringTable5.Lookup(-844989302), Registry6.Defaults.Second);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string Label()
    {
        return StringTable5.Lookup(-844737029);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 Kind()
    {
        return ValueKind3.Endpoint;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsDefault()
    {
        return true;
    }
    public override CssValue GetDefaultEndpoint()
    {
        return Registry6.Defaults.Second;
    }
    public override Registry2<CssValue> GetEndpoints()
    {
        return endpoints;
    }
}
