internal sealed class SubtractOperator : ValidatedArgumentBase
{
  public override void Apply(OperandStack stack)
  {
    // Pops the subtrahend first, so with a then b pushed the result is a - b.
    double operand = (double) stack.Pop();
    stack.Push((StackValue) ((double) stack.Pop() - operand));
  }
}
