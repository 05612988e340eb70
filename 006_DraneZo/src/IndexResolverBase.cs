/// <summary>
/// Abstract base that maps one integer index to another.
/// </summary>
internal abstract class IndexResolverBase
{
    public abstract int ResolveIndex(int index);
}
