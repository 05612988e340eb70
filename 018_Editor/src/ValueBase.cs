/*
 * Base for ValueWrapper kinds that hold no value: both GetValue5 and SetValue2 throw
 * InvalidOperationException.
 */
using System;
using System.Runtime.CompilerServices;

internal abstract class ValueBase : ValueWrapper
{
    public ValueBase(int kind) : base(kind)
    {
    }

    [SpecialName]
    public override object GetValue5()
    {
        throw new InvalidOperationException();
    }

    [SpecialName]
    public override void SetValue2(object value)
    {
        throw new InvalidOperationException();
    }
}
