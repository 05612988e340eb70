/*
 * Represents a block statement as a node holding an ordered list of child statements, and a null
 * list becomes an empty one at construction. Visitors reach it through Accept, child enumeration
 * goes through AcceptVisitor, and WithStatements returns a new node only when the items differ.
 */
using System.Runtime.CompilerServices;

internal sealed class BlockNode2 : FillableResource
{
  private ReadOnlyArray<FillableResource> statements;

  public BlockNode2(ReadOnlyArray<FillableResource> statements)
    : base(NodeKind5.BlockStatement)
  {
    this.SetStatements(statements);
  }

  /// <summary>
  /// Null becomes an empty array, so GetStatements and AcceptVisitor never hand out null.
  /// </summary>
  private void SetStatements(ReadOnlyArray<FillableResource> value)
  {
    if (value == null)
    {
      this.statements = new ReadOnlyArray<FillableResource>();
      return;
    }
    this.statements = value;
  }

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  internal ReadOnlyArray<FillableResource> GetStatements()
  {
    return this.statements;
  }

  [MethodImpl(MethodImplOptions.AggressiveInlining)]
  private static BlockNode2 Create(ReadOnlyArray<FillableResource> value)
  {
    return new BlockNode2(value);
  }

  internal override ElementBase AcceptVisitor(ref ExpressionContext.NodeEnumerator enumerator)
  {
    return enumerator.NextFromList<FillableResource>(this.GetStatements());
  }

  protected internal override object Accept(NodeVisitor visitor)
  {
    return visitor.VisitBlock(this);
  }

  public BlockNode2 WithStatements(ReadOnlyArray<FillableResource> value)
  {
    // When the items match, the current instance is reused and no node is allocated.
    if (value.SameItems(this.GetStatements()))
      return this;
    return BlockNode2.Create(value);
  }
}
