/*
 * Exposes one element of an array, selected by a long index, as a TypedValue. Read and Write act
 * directly on that slot. Copying and comparison use the array reference and the index, so every
 * copy addresses the same underlying array.
 */
using System;

internal sealed class ArrayAccessor : TypedValue
{
    private Array items;

    private long index;

    public Array Items()
    {
        return items;
    }

    public void Items(Array value)
    {
        items = value;
    }

    public long Index()
    {
        return index;
    }

    public void Index(long value)
    {
        index = value;
    }

    public override object Read()
    {
        return items.GetValue(index);
    }

    public override void Write(object value)
    {
        items.SetValue(value, index);
    }

    public override ValueBase CopyFrom(ValueBase source)
    {
        // This call runs before the type check, so it still takes effect when the exception below
        // is thrown.
        hpy(source.lmz());
        if (source.hpy() == 21)
        {
            ArrayAccessor other = (ArrayAccessor)source;
            Items(other.Items());
            Index(other.Index());
            ValueType(other.ValueType());
            return this;
        }
        throw new ArgumentOutOfRangeException();
    }

    public override ValueBase GetUnsupportedValue()
    {
        ArrayAccessor copy = new ArrayAccessor();
        copy.Items(items);
        copy.Index(index);
        copy.ValueType(ValueType());
        copy.hpy(lmz());
        return copy;
    }

    public override bool IsCompatibleWith(TypedValue value)
    {
        ArrayAccessor other = (ArrayAccessor)value;
        // The cast throws if the value is not an ArrayAccessor. The array test compares
        // references, so a match needs the same array object at the same index.
        return Index() == other.Index() && Items() == other.Items();
    }
}
