/// <summary>
/// Fetches the ResolutionReporter component from a provider and casts it to that type.
/// </summary>
internal sealed class ServiceLocator3
{
    public static global::ResolutionReporter ResolveService(global::ServiceProvider provider)
    {
        return (global::ResolutionReporter)provider.GetComponent(typeof(global::ResolutionReporter));
    }
}
