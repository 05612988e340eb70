/// <summary>
/// Declares registering services and applying options to a container.
/// </summary>
internal interface IServiceModule {
    void ConfigureServices(ServiceCollection parentElement);
    void ApplyOptions(ServiceContainer3 documentStructure);
}
