/// <summary>
/// Converts a non-negative amount between Option22 and Option23, the two kinds Evaluate accepts, by
/// a factor of 1000.
/// </summary>
internal sealed class UnitConverter3 : Evaluator2 {
    public override bool Evaluate(TagKind fillMode) {
        return fillMode == TagKind.Option22 || fillMode == TagKind.Option23;
    }
    public override double Combine(double k, TagKind fillMode, TagKind newFillMode) {
        // Negative input is clamped to 0. Option22 to Option23 divides, so 2500 becomes 2.5, and
        // any source other than Option22 takes the multiplying branch.
        if (k <= 0) { k = 0; }
        if (TagKind.Option22 == fillMode) {
            return ConvertFromSmallUnit(k, newFillMode);
        } else {
            return ConvertFromLargeUnit(k, newFillMode);
        }
    }
    private static double ConvertFromSmallUnit(double k, TagKind fillMode) {
        switch (fillMode) {
            case TagKind.Option22:
                return k;
            default:
                return k / 1000;
        }
    }
    private static double ConvertFromLargeUnit(double k, TagKind fillMode) {
        switch (fillMode) {
            case TagKind.Option23:
                return k;
            default:
                return k * 1000;
        }
    }
}
