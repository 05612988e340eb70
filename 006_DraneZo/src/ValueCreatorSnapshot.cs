/*
 * Creates AnimatedInteger values from a long and an index function, and sets a length by writing
 * the typed value's BaseVal.
 */
using System;

#nullable disable

internal sealed class ValueCreatorSnapshot : ConverterBase4<AnimatedInteger, long>
{
    protected override AnimatedInteger Create(long value, Func<long, long> indexer)
    {
        AnimatedInteger element = new AnimatedInteger(value, indexer);
        return element;
    }

    protected override void InternalSetLength(long value)
    {
        GetTypedValue().BaseVal = value;
    }
}
