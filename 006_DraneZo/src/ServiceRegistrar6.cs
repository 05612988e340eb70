/// <summary>
/// Registers FrameRenderer for IRenderer2 and SceneRenderer for IPageRenderer2 as transient, with
/// each factory call building a new instance. ApplyOptions does nothing.
/// </summary>
internal struct ServiceRegistrar6 : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
        services.AddTransient<IRenderer2>(provider => new FrameRenderer()).AddTransient<IPageRenderer2>(provider => new SceneRenderer());
    }
    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
