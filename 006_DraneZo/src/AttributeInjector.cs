/// <summary>
/// Registers one DefaultAttributeSource instance as the IDataTransform service; Initialize ignores
/// its options.
/// </summary>
internal struct AttributeInjector : IElementRewriter
{
    public void Configure(IServiceCollection services)
    {
        ServiceCollectionExtensions.AddInstance<IDataTransform>(services, new DefaultAttributeSource());
    }

    public void Initialize(ConfigurationOptions options)
    {
    }
}
