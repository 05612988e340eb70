/*
 * Keeps one shared instance per element type T0 and reports typeof(T0) as that type.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class TypeHolder<T0> : ConverterBase3 where T0 : ElementBase
{
    public static readonly TypeHolder<T0> Instance = new TypeHolder<T0>();

    [SpecialName]
    public override Type GetElementType()
    {
        return typeof(T0);
    }
}
