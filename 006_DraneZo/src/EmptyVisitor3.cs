/// <summary>
/// Passes the service collection to ServiceExtensions2.GetService; ApplyOptions does nothing.
/// </summary>
internal struct EmptyVisitor3 : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
        ServiceExtensions2.GetService(services);
    }

    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
