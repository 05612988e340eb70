/// <summary>
/// Service module whose two configuration hooks do nothing.
/// </summary>
internal struct NullVisitor : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
    }

    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
