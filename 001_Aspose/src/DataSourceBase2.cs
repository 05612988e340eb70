/// <summary>
/// Abstract base whose subclasses each supply a WebQueryFlag through ResolveResult.
/// </summary>
internal abstract class DataSourceBase2
{
    internal abstract WebQueryFlag ResolveResult();
}
