/// <summary>
/// Registers and unregisters services, binds bindings and resolves an event object by type.
/// </summary>
internal interface IServiceRegistry {
  void Register(bps service);
  void Unregister(bps service);
  bool IsRegistered();
  void Bind(rek binding);
  IEventBase Resolve(System.Type type);
}
