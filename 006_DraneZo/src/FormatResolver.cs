/// <summary>
/// Abstract base whose subclasses turn a Query within a Scope2 into an object.
/// </summary>
internal abstract class FormatResolver
{
    public abstract object Resolve(Query query, Scope2 scope);
}
