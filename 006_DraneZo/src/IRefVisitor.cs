/// <summary>
/// Registers services into a ServiceCollection and applies lgk options.
/// </summary>
internal interface IRefVisitor
{
    void RegisterServices(ServiceCollection services);
    void Configure(lgk options);
}
