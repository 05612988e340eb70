/*
 * Runs one of two procedures against the same stack, chosen by a boolean condition that sits
 * beneath both procedures.
 */
#nullable disable
internal sealed class ConditionalJump : ValidatedArgumentBase
{
  public override void Execute(OperandStack stack)
  {
    // Pops run from the top, so the caller pushes the condition, then the then procedure, then the
    // else procedure.
    StackValue elseProcedure = stack.Pop();
    StackValue thenProcedure = stack.Pop();
    if ((bool) stack.Pop())
    {
      ((TransformFilter) thenProcedure).Execute(stack);
    }
    else
    {
      ((TransformFilter) elseProcedure).Execute(stack);
    }
  }
}
