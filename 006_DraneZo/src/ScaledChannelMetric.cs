/*
 * Charge is percent/100 times the dxvj channel of the aljc() color. Percent 25 with a channel
 * value of 80 passes 20 to MetricFactory.cbor.
 */
using System.Runtime.CompilerServices;

internal sealed class ScaledChannelMetric : ColorMetricBase
{
    protected override MetricResult ComputeCharge(ColorSample sample, double percent)
    {
        double num = percent / 100.0;
        return MetricFactory.cbor(num * (double)sample.__n1679f4685bee65f1ca0261c9().aljc().aorq(ColorChannel.dxvj));
    }
}
