/// <summary>
/// Hooks into services by registering with a registry and attaching to a container.
/// </summary>
internal interface ILayoutSink {
  void Register(IServiceRegistry registry);
  void Attach(ServiceContainer container);
}
