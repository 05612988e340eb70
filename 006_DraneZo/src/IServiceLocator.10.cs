/// <summary>
/// Single point for getting value type, encoder, loader, manager, factory and cache objects.
/// </summary>
internal interface IServiceLocator {
  tje GetValueType();
  ecx GetEncoder();
  lvf GetLoader();
  lmx GetManager();
  amp<rqx> GetFactory();
  kfi GetCache();
}
