/// <summary>
/// Merges the left operand with the right operand, prepared then finished.
/// </summary>
internal sealed class MergeOperation : BinaryOperation {
    protected override Operand2 Evaluate(Operand2 left, Operand2 right) {
        // C# evaluates arguments left to right, so CombineInner runs before Finish.
        return Combine(CombineInner(left, Prepare(right)), Finish(right));
    }
}
