/// <summary>
/// Registers two transient factories: zxo built as ContextCreator and IGenericFormatter2 built as
/// ConverterRegistry.
/// </summary>
internal struct ServiceRegistrar5 : IServiceModule
{
public void ConfigureServices(ServiceCollection services)
{
ServiceCollectionExtensions.AddTransient<zxo>(services, _ => new ContextCreator());
ServiceCollectionExtensions.AddTransient<IGenericFormatter2>(services, _ => new ConverterRegistry());
}
}
