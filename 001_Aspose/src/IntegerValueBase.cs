/*
 * Abstract variant base whose Value3 and Value2 accessors always throw InvalidOperationException
 * unless a subclass overrides them.
 */
using System;
using System.Runtime.CompilerServices;

internal abstract class IntegerValueBase : VariantBase
{
    public IntegerValueBase(int kind) : base(kind)
    {
    }

    [SpecialName]
    public override object Value3() => throw new InvalidOperationException();

    [SpecialName]
    public override void Value2(object value) => throw new InvalidOperationException();
}
