/// <summary>
/// Service module whose ConfigureServices passes the collection to
/// ProviderExtensions.ResolveService and whose ApplyOptions does nothing.
/// </summary>
internal struct PassThroughVisitor2 : IServiceModule
{
    public void ConfigureServices(ServiceCollection strokePath)
    {
        ServiceCollection path = strokePath;
        ProviderExtensions.ResolveService(path);
    }

    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
