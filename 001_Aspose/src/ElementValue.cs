/// <summary>
/// Builds two operations from chains of SquareTimes, Square and Add on a field element, each driven
/// by the binary digits of GetFieldSize(). IsResidue always returns false at this level.
/// </summary>
internal abstract class ElementValue : FieldElement2 {
    protected ElementValue() {
    }
    /// <summary>
    /// Requires an odd field size and throws otherwise. With half = (size + 1) / 2, each pass
    /// doubles the number of summed terms, and an odd bit of half adds this once more. For size 7,
    /// half is 4, and the result sums this squared 0, 2, 4 and 6 times via SquareTimes.
    /// </summary>
    public virtual FieldElement2 SquareRoot() {
        int fieldSize = GetFieldSize();
        if ((fieldSize & 1) == 0) {
            throw new System.InvalidOperationException(StringTable.GetString(-301851364));
        }
        int half = fieldSize + 1 >> 1;
        int bit = BitOperations.BitLength(half) - 1;
        int step = 1;
        FieldElement2 result = this;
        while (bit > 0) {
            result = result.SquareTimes(step << 1).Add(result);
            step = half >> (bit = bit - 1);
            if ((step & 1) != 0) {
                result = result.SquareTimes(2).Add((FieldElement2)this);
            }
        }
        return result;
    }
    public virtual bool IsResidue() {
        return false;
    }
    /// <summary>
    /// Runs the same chain over the bits of fieldSize with single-step shifts; for size 5 the term
    /// count goes 1, 2, 4, then 5. The sum must come out zero or one, and anything else throws
    /// InvalidOperationException.
    /// </summary>
    public virtual int LegendreSymbol() {
        int fieldSize = GetFieldSize();
        int bit = BitOperations.BitLength(fieldSize) - 1;
        int step = 1;
        FieldElement2 result = this;
        while (bit > 0) {
            result = result.SquareTimes(step).Add(result);
            step = fieldSize >> (bit = bit - 1);
            if ((step & 1) != 0) {
                result = result.Square().Add((FieldElement2)this);
            }
        }
        if (result.IsZero()) {
            return 0;
        }
        if (result.IsOne()) {
            return 1;
        }
        throw new System.InvalidOperationException(StringTable.GetString(-301851276));
    }
}
