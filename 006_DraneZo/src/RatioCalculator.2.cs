/*
 * Converts a percentage into a pixel length taken from the bounds' diagonal divided by √2. For a
 * 300×400 px box, 50% gives 0.5 × 500 / 1.4142 ≈ 176.78.
 */
using System;

internal sealed class RatioCalculator : BaseConverter
{
    protected override MeasureValue ComputeDistance(ScriptSource source, double percentage)
    {
        double ratio = percentage / 100d;
        double widthSquared = Math.Pow(source.GetBounds().GetWidth().ToUnit(UnitKind.Pixel), 2d);
        double heightSquared = Math.Pow(source.GetBounds().GetHeight().ToUnit(UnitKind.Pixel), 2d);
        ScriptResult result = ResultFactory.FromDouble(ratio * (Math.Sqrt(widthSquared + heightSquared) / Math.Sqrt(2d)));
        return result;
    }
}
