/// <summary>
/// Visits a bix node with a visitor, passing caller context of any type.
/// </summary>
internal interface IVisitor3
{
  void Visit<TContext>(bix node, IObjectVisitor<TContext> visitor, TContext context);
}
