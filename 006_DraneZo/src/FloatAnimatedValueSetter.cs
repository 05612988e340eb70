/*
 * Creates AnimatedNumber values from a float and a transform, and writes incoming floats to the
 * held value's BaseVal.
 */
using System;

internal sealed class FloatAnimatedValueSetter : ConverterBase4<AnimatedNumber, float>
{
    protected override AnimatedNumber Create(float value, Func<float, float> transform)
    {
        return new AnimatedNumber(value, transform);
    }

    protected override void __n5fedb73cb170a0acb1d745e0(float value)
    {
        GetTypedValue().BaseVal = value;
    }
}
