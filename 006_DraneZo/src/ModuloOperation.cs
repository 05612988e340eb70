/// <summary>
/// Pops the divisor and then the dividend, and pushes their double remainder, which takes the
/// dividend's sign: -7 % 3 gives -1.
/// </summary>
internal sealed class ModuloOperation : ValidatedArgumentBase {
    
    public override void Execute(OperandStack stack) {
        double divisor = (double) stack.Pop();
        double dividend = (double) stack.Pop();
        stack.Push((StackValue) (dividend % divisor));
    }
}
