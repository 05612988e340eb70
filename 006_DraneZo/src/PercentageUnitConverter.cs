/// <summary>
/// Turns a percent into a length: 25 of a reference value of 400, read from the context at
/// DimensionKeys.buzy, yields 100.
/// </summary>
internal sealed class PercentageUnitConverter : LengthResolverBase
{
    protected override ResolvedLength ComputePercentLength(ViewportContext context, double percent)
    {
        double fraction = percent / 100d;
        ComputedLength length = LengthFactory.eawf(fraction * context.beqt().dcte().atzh(DimensionKeys.buzy));
        return length;
    }
}
