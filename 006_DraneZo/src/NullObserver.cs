/// <summary>
/// Service module whose two hooks both do nothing, so registering it changes no services or
/// options.
/// </summary>
internal struct NullObserver : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
    }

    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
