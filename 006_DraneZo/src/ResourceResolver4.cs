/// <summary>
/// Asks the provider for the IExceptionLogger component and casts the result to that interface.
/// </summary>
internal sealed class ResourceResolver4
{
    public static IExceptionLogger ResolveType(ServiceProvider provider)
    {
        IExceptionLogger result = (IExceptionLogger)provider.GetComponent(typeof(IExceptionLogger));
        return result;
    }
}
