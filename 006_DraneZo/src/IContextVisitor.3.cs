/// <summary>
/// Takes a type mapper and a node visitor together with its context, for any context type the
/// caller picks.
/// </summary>
internal interface IContextVisitor
{
    void Visit<TContext>(ITypeMapper mapper, INodeVisitor<TContext> visitor, TContext context);
}
