/// <summary>
/// Fetches the IErrorListener component from a provider; a component of another type throws
/// InvalidCastException.
/// </summary>
internal sealed class ServiceLocator4
{
    public static IErrorListener ResolveService(ServiceProvider provider)
    {
        return (IErrorListener)provider.GetComponent(typeof(IErrorListener));
    }
}
