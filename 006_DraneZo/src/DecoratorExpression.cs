/*
 * Wraps one AST node as a decorator expression. Rewrite hands the wrapped node, cast to
 * Expression4, to the enumerator's TakeSingle, so an inner node of another type fails that cast.
 * WithInner returns this instance when given the node it already holds, otherwise a new wrapper.
 */
#nullable disable
internal sealed class DecoratorExpression : Expression4
{
  private AstNode inner;

  public DecoratorExpression(AstNode a)
    : base(NodeKind2.Decorator)
  {
    this.SetInner(a);
  }

  internal AstNode GetInner()
  {
    AstNode inner = this.inner;
    return inner;
  }

  private void SetInner(AstNode a) => this.inner = a;

  private static DecoratorExpression Create(AstNode a)
  {
    DecoratorExpression expression = new DecoratorExpression(a);
    return expression;
  }

  internal override Expression4 Rewrite(ref NodeSequence.NodeEnumerator a)
  {
    Expression4 expression = a.TakeSingle((Expression4) this.GetInner());
    return expression;
  }

  protected internal override object AcceptVisitor(IVisitor2 a)
  {
    return a.__n80a363a9527ecffbb7bb91eb(this);
  }

  public DecoratorExpression WithInner(AstNode a)
  {
    // This is a reference comparison, so an equal but distinct node still produces a new wrapper.
    if ((object) a == (object) this.GetInner())
      return this;
    return DecoratorExpression.Create(a);
  }
}
