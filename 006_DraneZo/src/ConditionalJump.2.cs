/// <summary>
/// Pops the else branch, the then branch and the condition, in that order, and runs the chosen
/// branch against the same stack.
/// </summary>
internal sealed class ConditionalJump : ValueValidator2
{
    public override void Accept(OperandStack stack)
    {
        VariantValue elseBranch = stack.Pop();
        VariantValue thenBranch = stack.Pop();
        if ((bool)stack.Pop())
        {
            ((TextTemplate)thenBranch).Accept(stack);
            return;
        }
        ((TextTemplate)elseBranch).Accept(stack);
    }
}
