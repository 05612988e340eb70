/*
 * Represents an identifier node of the Identifier kind and holds its name. It takes part in
 * visitor double dispatch and never resolves to a referenced element.
 */
using System.Runtime.CompilerServices;

internal sealed class IdentifierNode : ProcessorBase
{
  private string name;

  public IdentifierNode(string name)
    : base(JsxNodeKind.Identifier) => this.SetName(name);

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  internal string GetName() => this.name;

  private void SetName(string value) => this.name = value;

  /// <summary>
  /// Returns null whatever the enumerator holds, and leaves the enumerator untouched.
  /// </summary>
  internal override ElementBase ResolveReference(ref ExpressionContext.NodeEnumerator enumerator) => null;

  protected internal override object Accept(IVisitor visitor) => visitor.Visit(this);
}
