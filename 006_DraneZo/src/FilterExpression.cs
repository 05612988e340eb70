using System.Runtime.CompilerServices;

/// <summary>
/// Operand with an inversion flag and a filter list. Nodes are immutable, and WithOperand returns a
/// new node only when something changed.
/// </summary>
internal sealed class FilterExpression : ProcessorBase
{
  private readonly ReadOnlyArray<ProcessorBase> filter;
  private ProcessorBase operand;
  private bool inverted;

  public FilterExpression(ProcessorBase operand, bool inverted, ReadOnlyArray<ProcessorBase> filter)
    : base(JsxNodeKind.OpeningElement)
  {
    this.SetOperand(operand);
    this.SetInverted(inverted);
    this.filter = filter;
  }

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  internal ProcessorBase GetOperand() => this.operand;

  private void SetOperand(ProcessorBase value) => this.operand = value;

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  internal bool IsInverted() => this.inverted;

  private void SetInverted(bool value) => this.inverted = value;

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  internal ReadOnlyArray<ProcessorBase> GetFilter() => this.filter;

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  private FilterExpression CreateCopy(ProcessorBase operand, ReadOnlyArray<ProcessorBase> filter)
  {
    return new FilterExpression(operand, this.IsInverted(), filter);
  }

  /// <summary>
  /// Visits the operand first, then each filter element in order.
  /// </summary>
  internal override ElementBase RewriteWith(ref ExpressionContext.NodeEnumerator enumerator)
  {
    return enumerator.NextThenList<ProcessorBase>((ElementBase) this.GetOperand(), this.GetFilter());
  }

  protected internal override object Accept(IVisitor visitor)
  {
    return visitor.Visit(this);
  }

  /// <summary>
  /// Returns this when the operand is the same reference and the filter holds the same items, which
  /// avoids allocating a copy.
  /// </summary>
  public FilterExpression WithOperand(ProcessorBase operand, ReadOnlyArray<ProcessorBase> filter)
  {
    if (operand == this.GetOperand())
    {
      if (filter.SameItems(this.GetFilter()))
        return this;
    }
    return this.CreateCopy(operand, filter);
  }
}
