/*
 * Converts a value into a T0 built with a converter from CreateConverter. Applying a T0 forwards
 * its BaseVal to an overridable hook that does nothing.
 */
using System;

internal abstract class ConverterBase4<T0, T1> : ConverterBase2<T0, T1> where T0 : AnimatedValue<T1>
{
    protected abstract T0 Create(T1 value, Func<T1, T1> converter);

    protected override T0 Convert(T1 value)
    {
        return Create(value, this.CreateConverter<T1>());
    }

    protected override void ApplyValue(T0 value)
    {
        ApplyValue(value.BaseVal);
    }

    protected virtual void ApplyValue(T1 value)
    {
    }
}
