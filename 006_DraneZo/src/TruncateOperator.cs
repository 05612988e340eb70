/// <summary>
/// An operator that truncates the number on top of the stack.
/// </summary>
internal sealed class TruncateOperator : ValueValidator2
{
  /// <summary>
  /// Replaces the top of the stack with its truncated value.
  /// </summary>
  /// <param name="stack">
  /// The stack.
  /// </param>
  public override void Accept(OperandStack stack)
  {
    // Truncates toward zero, so 2.7 gives 2 and -2.7 gives -2.
    stack.Push((VariantValue)System.Math.Truncate((double)stack.Pop()));
  }
}
