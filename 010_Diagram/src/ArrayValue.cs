/*
 * Holds an Array as a property value of kind 9 (the kind other values report through jyq), so it
 * can be read or replaced as an object, cloned, or filled from a value of kind 7 or 9.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class ArrayValue : PropertyValue
{
    private Array items;

    public ArrayValue()
        : base(9)
    {
    }

    public Array GetItems()
    {
        return items;
    }

    public void SetItems(Array value)
    {
        items = value;
    }

    [SpecialName]
    public override object GetValue5()
    {
        return GetItems();
    }

    [SpecialName]
    public override void SetValue3(object value)
    {
        SetItems((Array)value);
    }

    /// <summary>
    /// The clone shares the same Array instance, since SetItems only assigns the reference. It also
    /// carries over the jyr value.
    /// </summary>
    public override PropertyValue Clone()
    {
        var copy = new ArrayValue();
        copy.SetItems(items);
        copy.jys(jyr());
        return copy;
    }

    /// <summary>
    /// The jyr value is copied before the kind is checked. A source of any kind other than 7 or 9
    /// therefore throws ArgumentOutOfRangeException only after jys has already run.
    /// </summary>
    public override PropertyValue CopyFrom(PropertyValue other)
    {
        jys(other.jyr());
        switch (other.jyq())
        {
            case 7:
                {
                    ObjectCarrier carrier = (ObjectCarrier)other;
                    SetItems((Array)carrier.GetPayload());
                    break;
                }
            default:
                throw new ArgumentOutOfRangeException();
            case 9:
                {
                    ArrayValue arrayValue = (ArrayValue)other;
                    SetItems(arrayValue.GetItems());
                    break;
                }
        }
        return this;
    }
}
