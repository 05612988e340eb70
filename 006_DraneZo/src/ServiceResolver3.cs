/// <summary>
/// Fetches the registry's IErrorHandler entry and casts the result to that interface.
/// </summary>
internal sealed class ServiceResolver3
{
    public static IErrorHandler ResolveService(IHandlerRegistry2 registry)
    {
        return (IErrorHandler)registry.Resolve(typeof(IErrorHandler));
    }
}
