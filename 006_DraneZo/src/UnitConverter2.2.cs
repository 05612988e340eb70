internal sealed class UnitConverter2 : ValueFunction {
    /// <summary>
    /// True only for Unit.dflb and Unit.dflc; every other unit gives false.
    /// </summary>
    public override bool __n9b2223e69837a3bebd8cbd41(Unit unit) {
        return unit == Unit.dflb || unit == Unit.dflc;
    }
    public override double Interpolate(double value, Unit from, Unit to) {
        // Negative input is clamped, so -5 converts as 0.
        if (value <= 0.0) value = 0.0;
        if (from == Unit.dflb) return ConvertFromSmallUnit(value, to);
        // Any source unit other than Unit.dflb is treated as Unit.dflc.
        return ConvertFromLargeUnit(value, to);
    }
    private static double ConvertFromSmallUnit(double value, Unit to) {
        if (to == Unit.dflb) return value;
        // Any target other than Unit.dflb divides by 1000, e.g. 2500 becomes 2.5.
        return value / 1000.0;
    }
    private static double ConvertFromLargeUnit(double value, Unit to) {
        if (to == Unit.dflc) return value;
        // Any target other than Unit.dflc multiplies by 1000, e.g. 2.5 becomes 2500.
        return value * 1000.0;
    }
}
