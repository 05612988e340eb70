/*
 * Combines the mean values of the sample's A and B components as sqrt(A² + B²) / sqrt(2), scaled
 * by scale/100. For example, A = 3, B = 4 and scale 100 give 5 / 1.414 ≈ 3.54.
 */
using System;

internal sealed class ColorDifferenceMetric : ColorMetricBase
{
    protected override MetricResult ComputeDifference(ColorSample sample, double scale)
    {
        double factor = scale / 100d;
        double first = Math.Pow(sample.GetComponents().GetA().GetValue(ColorChannel.Mean), 2d);
        return MetricFactory.Create(factor * (Math.Sqrt(first + Math.Pow(sample.GetComponents().GetB().GetValue(ColorChannel.Mean), 2d)) / Math.Sqrt(2d)));
    }
}
