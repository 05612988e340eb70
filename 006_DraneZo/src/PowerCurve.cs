using System;
using System.Runtime.CompilerServices;
internal sealed class PowerCurve : IScaleAdjuster
{
    private float factor;
    private float exponent;
    private float offset;
    internal PowerCurve(float factor, float exponent, float offset)
    {
        this.factor = factor;
        this.exponent = exponent;
        this.offset = offset;
    }
    /// <summary>
    /// Computes factor * value^exponent + offset in double precision. For example, factor 2,
    /// exponent 0.5, offset 1 turns 9 into 7. A negative value with a fractional exponent gives
    /// NaN.
    /// </summary>
    public float AdjustScale(float value)
    {
        return (float)((double)this.factor * Math.Pow((double)value, (double)this.exponent) + (double)this.offset);
    }
}
