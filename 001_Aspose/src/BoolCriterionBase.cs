/// <summary>
/// A criterion that ignores the actual value and only tells empty from non-empty input. Both
/// Matches overloads return ResultForEmpty for empty input and ResultForNonEmpty otherwise. It
/// accepts every value, hashes every value to 0 and compares any two values as equal, so sorting
/// and grouping see all inputs as one.
/// </summary>
internal class BoolCriterionBase : CellAccumulator {
    internal BoolCriterionBase(byte kind) : base(kind, 0) {
    }
    internal BoolCriterionBase(byte kind, int flags) : base(kind, flags) {
    }
    protected BoolCriterionBase(byte kind, BoolCriterionBase source) : base(kind, source) {
    }
    internal override CellAccumulator Copy(byte kind) {
        return new BoolCriterionBase(kind, this);
    }
    public override ValueKind4 GetValueKind() {
        return ValueKind4.Null;
    }
    public override FormulaValue2 GetDefaultValue() {
        return NullTypeMarker.NullRef;
    }
    public override bool Matches(ValueKind5 kind, object value) {
        // A kind of 0 is the empty case; every other kind counts as non-empty.
        if (kind == 0) {
            return ResultForEmpty();
        }
        return ResultForNonEmpty();
    }
    public override bool Matches(FormulaValue2 value) {
        if (value.IsNull()) {
            return ResultForEmpty();
        }
        return ResultForNonEmpty();
    }
    public override bool Accepts(FormulaValue2 value) {
        return true;
    }
    public override int GetHash(FormulaValue2 value) {
        return 0;
    }
    public override int Compare(FormulaValue2 left, FormulaValue2 right) {
        return 0;
    }
}
