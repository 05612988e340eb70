/// <summary>
/// Pops the divisor first, then the dividend, and pushes their double quotient back onto the stack.
/// </summary>
internal sealed class DivideOperation : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack stack)
    {
        double divisor = (double)stack.Pop();
        double dividend = (double)stack.Pop();
        stack.Push((StackValue)(dividend / divisor));
    }
}
