/// <summary>
/// Generic visit that passes a caller-chosen context value through to an IPathVisitor.
/// </summary>
internal interface IContextVisitor
{
    void Visit<TContext>(ITypeResolver3 resolver, IPathVisitor<TContext> visitor, TContext context);
}
