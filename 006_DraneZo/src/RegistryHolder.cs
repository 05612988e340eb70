/// <summary>
/// Holds one process-wide instance, built by the static constructor, whose single ResolverFactory
/// is created once and returned by every GetRegistry call.
/// </summary>
internal sealed class RegistryHolder
{
    private ResolverFactory registry;
    private static RegistryHolder instance;

    static RegistryHolder()
    {
        instance = new RegistryHolder();
    }

    private RegistryHolder()
    {
        registry = new ResolverFactory();
    }

    /// <summary>
    /// Get Instance of the singleton class
    /// </summary>
    public static RegistryHolder GetInstance()
    {
        return instance;
    }

    public ResolverFactory GetRegistry()
    {
        return registry;
    }
}
