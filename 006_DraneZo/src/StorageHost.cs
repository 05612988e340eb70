/// <summary>
/// Hands out the Logger it creates, the same instance every call.
/// </summary>
internal sealed class StorageHost : IResourceProvider
{
  private Logger logger = new Logger();

  public ILogger2 GetResource() => (ILogger2) this.logger;
}
