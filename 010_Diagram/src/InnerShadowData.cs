/// <summary>
/// A shadow effect whose measure is stored as an integer produced by UnitConverter4 from inches and
/// converted back when read. GetWeight therefore returns the stored integer's value, which may
/// differ from the exact input.
/// </summary>
internal sealed class InnerShadowData : ShadowEffect {
    internal int truncatedValue;

    internal InnerShadowData(ShadowFormat format) : base(format) {
    }

    internal override ShadowKind CreateGeometry() {
        return ShadowKind.Operator;
    }

    public override double GetWeight() {
        return UnitConverter4.ToInches(truncatedValue);
    }

    public override void SetMeasure(double value) {
        truncatedValue = UnitConverter4.FromInches(value);
    }

    internal override bool IsEquivalentTo(ShadowEffect other) {
        // The cast assumes other is an InnerShadowData. The stored integers are compared before
        // the base comparison runs.
        if (truncatedValue != ((InnerShadowData)other).truncatedValue) {
            return false;
        }
        if (!base.IsEquivalentTo(other)) {
            return false;
        }
        return true;
    }
}
