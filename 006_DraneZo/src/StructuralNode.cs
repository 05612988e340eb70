/// <summary>
/// Base for query results that report emptiness and a query kind.
/// </summary>
internal abstract class StructuralNode : IQueryResult
{
    public abstract bool IsEmpty();
    public abstract QueryKind GetKind();
}
