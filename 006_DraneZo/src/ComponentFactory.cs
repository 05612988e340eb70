/*
 * Factory whose methods each wrap their single argument in a new handler, host or window object.
 * Locate ignores its argument and always returns null, and Open returns a new DefaultPart whatever
 * view it is given.
 */
using System;

internal sealed class ComponentFactory : Base, IDocumentHandler, IRangeSource, IRuleProvider
{
  public ResourceHandler Resolve(SourceInput page)
  {
    return new ResourceHandler(page);
  }

  public IDataCursor Locate(IBrowserWindow3 window)
  {
    // No cursor is ever produced, so callers of Locate must handle null.
    return (IDataCursor) null;
  }

  public Lookup Open(IBrowserWindow3 view)
  {
    return (Lookup) new DefaultPart();
  }

  public ServiceContext __n0d58f0b71b00aceadc3e1656(IServiceProvider serviceProvider)
  {
    return (ServiceContext) new ServiceHost(serviceProvider);
  }

  public IBrowserWindow3 GetRange(Descriptor collection)
  {
    return (IBrowserWindow3) new WindowHost(collection);
  }
}
