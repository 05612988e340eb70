/// <summary>
/// Pops the right operand and then the left. When the left value's kind is 0, both are converted to
/// int and combined with a bitwise AND; otherwise both are converted to bool and combined with a
/// logical AND.
/// </summary>
internal sealed class AndOperation : ValidatedArgumentBase
{
    public override void __n89f8defa740ab4e6c546777a(OperandStack context)
    {
        StackValue right = context.Pop();
        StackValue left = context.Pop();
        if ((int)left.GetKind() == 0)
        {
            int val = (int)left;
            int val2 = (int)right;
            context.Push((StackValue)(val & val2));
        }
        else
        {
            bool val3 = (bool)left;
            bool val4 = (bool)right;
            context.Push((StackValue)(val3 & val4));
        }
    }
}
