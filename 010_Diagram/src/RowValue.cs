using System;

/// <summary>
/// Property value holding an unsigned 32-bit number
/// </summary>
internal sealed class RowValue : PropertyValue
{
    /// <summary>
    /// The stored value
    /// </summary>
    private uint value;

    /// <summary>
    /// Initializes a new instance of the <see cref="RowValue"/> class.
    /// </summary>
    public RowValue() : base(3)
    {
    }

    /// <summary>
    /// Gets the stored value
    /// </summary>
    public uint GetValue()
    {
        return this.value;
    }

    /// <summary>
    /// Sets the stored value
    /// </summary>
    public void SetValue(uint value)
    {
        this.value = value;
    }

    /// <summary>
    /// Gets the value as an object
    /// </summary>
    public override object GetValue5()
    {
        return this.GetValue();
    }

    /// <summary>
    /// Sets the value from an object
    /// </summary>
    public override void SetValue3(object value)
    {
        // These casts are unchecked: -1 becomes 4294967295, and long or ulong keep only the low 32
        // bits, so 0x100000005 becomes 5.
        if (value is short)
        {
            this.SetValue((uint)((short)value));
        }
        else if (value is int)
        {
            this.SetValue((uint)((int)value));
        }
        else if (value is long)
        {
            this.SetValue((uint)((long)value));
        }
        else if (value is ulong)
        {
            this.SetValue((uint)((ulong)value));
        }
        else if (value is float)
        {
            // In range, float and double truncate toward zero, so 3.9 gives 3.
            this.SetValue((uint)((float)value));
        }
        else if (value is double)
        {
            this.SetValue((uint)((double)value));
        }
        else
        {
            // Convert.ToUInt32 checks the range and throws OverflowException for -1; a null value
            // converts to 0.
            this.SetValue(Convert.ToUInt32(value));
        }
    }

    /// <summary>
    /// Implement this method to create memberwise clone of the type.
    /// </summary>
    /// <returns>Returns a memberwise clone of this item.</returns>
    public override PropertyValue Clone()
    {
        RowValue result = new RowValue();

        result.SetValue(this.value);
        // Clone carries the tag as well as the value.
        result.SetTag(this.GetTag());

        return result;
    }

    /// <summary>
    /// Copies the value of another item into this one
    /// </summary>
    /// <param name="item">Source item.</param>
    /// <returns>This item</returns>
    public override PropertyValue CopyFrom(PropertyValue item)
    {
        // The tag is copied before the kind is checked, so an unsupported kind throws after the
        // tag has already been taken from item.
        this.SetTag(item.GetTag());

        switch (item.GetValueKind())
        {
            // Each kind number is paired with the type it is cast to; an item whose kind and type
            // disagree throws InvalidCastException.
            case 15:
                // A boolean converts to 0 or 1.
                this.SetValue((uint)Convert.ToByte(((BooleanValue)item).GetValue2()));
                break;
            case 12:
                this.SetValue((uint)((ShortField)item).GetValue());
                break;
            case 26:
                this.SetValue((uint)((ShortValueCell)item).Value);
                break;
            case 1:
                this.SetValue((uint)((IndexedEntry)item).GetIndex());
                break;
            case 17:
                this.SetValue((uint)((SByteValue)item).ReadValue());
                break;
            case 16:
                this.SetValue((uint)((UShortValue)item).GetValue());
                break;
            case 3:
                this.SetValue(((RowValue)item).GetValue());
                break;
            case 13:
                this.SetValue((uint)((IntegerValue)item).GetValue());
                break;
            case 14:
                this.SetValue((uint)((UInt64Value)item).GetRawValue2());
                break;
            case 19:
                this.SetValue(Convert.ToUInt32((object)((EnumValueHolder)item).GetEnumValue()));
                break;
            case 7:
                this.SetValue(Convert.ToUInt32(((ObjectCarrier)item).GetPayload()));
                break;
            case 0:
                // Going through int first keeps only the low 32 bits.
                this.SetValue((uint)(int)((NativeIntValue)item).Value);
                break;
            case 20:
                this.SetValue((uint)(UIntPtr)((NativeIntegerValue)item).BoxedValue2());
                break;
            case 22:
                this.SetValue((uint)((DoubleField)item).GetValue());
                break;
            case 8:
                this.SetValue((uint)((DoubleNode)item).GetValue3());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}
