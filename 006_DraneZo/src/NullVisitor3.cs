/// <summary>
/// Registers a Sha1Digest instance as a transient ICodecFilter and applies no options.
/// </summary>
internal struct NullVisitor3 : IServiceModule
{
    public void ConfigureServices(ServiceCollection services)
    {
        ServiceCollectionExtensions.AddTransient<ICodecFilter>(services, new Sha1Digest());
    }

    public void ApplyOptions(ServiceContainer3 container)
    {
    }
}
