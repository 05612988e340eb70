/// <summary>
/// Service module whose configuration and option hooks do nothing, so it registers no services.
/// </summary>
internal struct NullRenderer : IServiceModule {
    public void ConfigureServices(ServiceCollection services) {
    }
    public void ApplyOptions(ServiceContainer3 container) {
    }
}
