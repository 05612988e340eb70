internal sealed partial class ScopeReference : ExpressionNode
{
  /// <summary>
  /// Rewriting visits only the identifier and returns whatever node the visitor yields.
  /// </summary>
  internal override Node3 Rewrite(ref VisitorHost.VisitorState a) => a.Visit((Node3) this.GetIdentifier());

  protected internal override object GetValue(NodeVisitor4 a) => a.VisitScopeReference(this);

  /// <summary>
  /// Returns this when the identifier is the same instance; otherwise it wraps the new one.
  /// </summary>
  public ScopeReference Rebase(IdentifierNode a) => (object) a == (object) this.GetIdentifier() ? this : new ScopeReference(a);
}
