/// <summary>
/// Service module that registers TimeSourceBase.Default() as a transient TimeSourceBase and applies
/// no options.
/// </summary>
internal struct NullOperatorHandler : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
        ServiceCollectionExtensions.AddTransient<TimeSourceBase>(services, TimeSourceBase.Default());
    }

    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
