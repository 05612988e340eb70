/// <summary>
/// Pops two values and pushes the logical negation of whether the first is SameAs the second.
/// </summary>
internal sealed class NotEvaluator : ValidatedArgumentBase {
    public override void __n89f8defa740ab4e6c546777a(OperandStack stack) {
        StackValue value = stack.Pop();
        stack.Push((StackValue)!value.SameAs(stack.Pop()));
    }
}
