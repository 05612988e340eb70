/// <summary>
/// Pops a value and pushes its natural logarithm, using Math.Log with base e.
/// </summary>
internal sealed class NaturalLogOperation : ValidatedArgumentBase
{
  #nullable enable
  public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
  {
    stack.Push((StackValue) global::System.Math.Log((double) stack.Pop(), 2.718281828459045));
  }
}
