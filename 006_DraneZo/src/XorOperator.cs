/// <summary>
/// Pops two operands and pushes their XOR. When the operand popped second has kind 0 it is the
/// integer bitwise XOR; otherwise both operands are cast to bool and the boolean XOR is pushed.
/// </summary>
internal sealed class XorOperator : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack context)
    {
        var obj = context.Pop();
        var obj2 = context.Pop();
        if (obj2.GetKind() == 0)
        {
            var num = (int)obj2;
            var num2 = (int)obj;
            context.Push(num ^ num2);
        }
        else
        {
            var flag = (bool)obj2;
            var flag2 = (bool)obj;
            context.Push(flag ^ flag2);
        }
    }
}
