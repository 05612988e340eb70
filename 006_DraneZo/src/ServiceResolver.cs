/// <summary>
/// Fetches the abmp component from a provider and casts it, so an object of any other type makes
/// the cast throw.
/// </summary>
internal sealed class ServiceResolver
{
    public static abmp ResolveService(ServiceProvider provider)
    {
        return (abmp)provider.GetComponent(typeof(abmp));
    }
}
