/// <summary>
/// Abstract factory that turns an IFinder of a reference type into a ValueHolder6 of that type.
/// </summary>
internal abstract class ResourceFactory
{
  public abstract ValueHolder6<T> Create<T>(IFinder<T> finder) where T : class;
}
