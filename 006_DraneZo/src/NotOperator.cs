/// <summary>
/// Pops one operand and pushes its bitwise complement if it is an int, so 5 becomes -6. Any other
/// operand goes through the bool cast, which throws unless it is a bool, and its logical negation
/// is pushed.
/// </summary>
internal sealed class NotOperator : ValidatedArgumentBase {
    public override void Execute(OperandStack a) {
        StackValue operand = a.Pop();
        if (operand.GetKind() == ArgumentKind2.Int) {
            a.Push((StackValue)~(int)operand);
            return;
        }

        bool value = (bool)operand;
        a.Push((StackValue)(!value));
    }
}
