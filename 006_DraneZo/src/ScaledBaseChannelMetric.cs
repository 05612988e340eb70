/*
 * Charge is percent/100 times the dxvj channel of the alja() color. Percent 50 with a channel
 * value of 200 passes 100 to MetricFactory.cbor.
 */
using System.Runtime.CompilerServices;

internal sealed class ScaledBaseChannelMetric : ColorMetricBase
{
    protected override MetricResult ComputeCharge(ColorSample sample, double percent)
    {
        double num = percent / 100.0;
        return MetricFactory.cbor(num * (double)sample.__n1679f4685bee65f1ca0261c9().alja().aorq(ColorChannel.dxvj));
    }
}
