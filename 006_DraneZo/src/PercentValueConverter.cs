/// <summary>
/// Turns a percentage into a computed value by scaling a basis. The basis is the parent's value
/// when the input is an aatz that has a parent, and dqlo(16) otherwise. For example, 50 percent
/// with no parent yields dqln of 0.5 times that basis measured in gszx.
/// </summary>
internal sealed class PercentValueConverter : ComputeBase {
    protected override ComputedValue ComputeValue(NumericValue value, double percent) {
        aatz parent = null;
        aatz source = (object)value as aatz;
        if (source != null)
            parent = source.__n731ba03ca28e53104f60aafc();
        // The basis is dqlo(16) both when the input isn't an aatz and when its parent lookup
        // returns null.
        ComputedValue basis = parent == null ? MathHelper2.dqlo(16d) : parent.__n0cd73b047ad314ea208f2c33().__nbcfa096894dacc71aca42b96();
        return MathHelper2.dqln(percent / 100d * basis.bvas(MeasureKind.gszx));
    }
}
