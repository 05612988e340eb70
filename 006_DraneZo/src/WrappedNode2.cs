using System;
using System.Diagnostics;

#nullable disable
[Serializable]
internal sealed class WrappedNode2 : TypeNode, IVisitable2
{
  private TypeNode inner;

  public WrappedNode2(TypeNode inner)
  {
    this.SetInner(inner);
  }

  public TypeNode GetInner() => this.inner;

  public void SetInner(TypeNode inner) => this.inner = inner;

  /// <summary>
  /// The text is the inner node's text wrapped in a fixed prefix and suffix, so the inner node must
  /// not be null.
  /// </summary>
  public override string ToString()
  {
    return StringDecoder2.GetString(1580709942) + this.GetInner().ToString() + StringDecoder2.GetString(1580709332);
  }

  [DebuggerStepThrough]
  public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor)
  {
    visitor.VisitArrayType(this);
  }
}
