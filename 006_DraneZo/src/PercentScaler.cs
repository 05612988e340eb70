/// <summary>
/// Turns a percent into an absolute length, as that share of the target owner's width in points.
/// </summary>
internal sealed class PercentScaler : ScalerBase {
    protected override Length ApplyPercent(ScaleTarget target, double percent) {
        double factor = percent / 100d;
        // For example, 50 percent of a 200-point width yields 100.
        AbsoluteLength result = LengthFactory.Create(factor * target.GetOwner().GetWidth().ToUnits(LengthUnit.Point));
        return result;
    }
}
