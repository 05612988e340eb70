/// <summary>
/// Operator that converts the top value of the stack to a number.
/// </summary>
internal sealed class DoubleCastHandler : BinaryOperator2
{
    /// <summary>
    /// Replaces the top value of the stack with its numeric conversion.
    /// </summary>
    /// <param name="stack">The evaluation stack.</param>
    public override void __neb0d45cdeb2067f5fd63b0eb(EvalStack stack)
    {
        // One value is popped and one is pushed, so the stack depth is unchanged.
        stack.Push((BoolValue)(double)stack.Pop());
    }
}
