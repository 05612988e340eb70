/// <summary>
/// Registers ICompressionFactory as transient, so every resolve builds a new DefaultService2;
/// Initialize does nothing.
/// </summary>
internal struct ServiceRegistration2 : IElementRewriter {
    public void Configure(IServiceCollection services) {
        ServiceCollectionExtensions.AddTransient<ICompressionFactory>(services, provider => new DefaultService2());
    }
    public void Initialize(ConfigurationOptions options) {
    }
}
