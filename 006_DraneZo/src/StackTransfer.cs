/// <summary>
/// Before starting, replaces the stack's top value with its double conversion.
/// </summary>
internal sealed class StackTransfer : ValidatedArgumentBase
{
  public override void BeforeStart(OperandStack stack)
  {
    stack.Push((StackValue) (double) stack.Pop());
  }
}
