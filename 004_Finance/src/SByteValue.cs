/// <summary>
/// Holds an sbyte under code 17 and accepts numbers from boxed objects or from other ValueBase
/// holders. Integer and floating-point inputs are cast. Other inputs go through Convert.ToSByte,
/// which throws OverflowException when the value is out of range.
/// </summary>
internal sealed class SByteValue : ValueBase {
    private sbyte value;
    public SByteValue() : base(17) {
    }
    public sbyte ReadValue() {
        return value;
    }
    public void WriteValue(sbyte newValue) {
        value = newValue;
    }
    public override object GetValue() {
        return ReadValue();
    }
    /// <summary>
    /// In an unchecked context a cast keeps only the low 8 bits of an integer, so int 200 stores
    /// -56. Floats truncate toward zero, so 3.9 stores 3.
    /// </summary>
    public override void SetValue(object source) {
        if (source is byte) {
            WriteValue((sbyte)(byte)source);
            return;
        }
        if (source is short) {
            WriteValue((sbyte)(short)source);
            return;
        }
        if (source is int) {
            WriteValue((sbyte)(int)source);
            return;
        }
        if (source is long) {
            WriteValue((sbyte)(long)source);
            return;
        }
        if (source is ushort) {
            WriteValue((sbyte)(ushort)source);
            return;
        }
        if (source is uint) {
            WriteValue((sbyte)(uint)source);
            return;
        }
        if (source is ulong) {
            WriteValue((sbyte)(ulong)source);
            return;
        }
        if (source is float) {
            WriteValue((sbyte)(float)source);
            return;
        }
        if (source is double) {
            WriteValue((sbyte)(double)source);
            return;
        }
        // Any other input, including a boxed sbyte, decimal, bool or string, goes through
        // Convert.ToSByte; for example, the string "-5" gives -5 and decimal 200 throws.
        WriteValue(System.Convert.ToSByte(source));
    }
    public override ValueBase Clone() {
        SByteValue copy = new SByteValue();
        copy.WriteValue(value);
        // Besides the number, the clone receives mzk() through byl, as AssignFrom also does.
        copy.byl(mzk());
        return copy;
    }
    public override ValueBase AssignFrom(ValueBase source) {
        // This state is copied before the switch, so it has already changed when an unknown code
        // throws ArgumentOutOfRangeException.
        this.byl(source.mzk());
        switch (source.byl()) {
        // Cases that use Convert.ToSByte throw on out-of-range values, while the cast cases keep
        // the low 8 bits. Case 17 is another SByteValue, which is the code this class passes to
        // its base.
        case 15:
            WriteValue(System.Convert.ToSByte(((ByteVariant)source).eyb()));
            break;
        case 17:
            WriteValue(((SByteValue)source).ReadValue());
            break;
        case 19:
            WriteValue(System.Convert.ToSByte((object)((EnumSetting)source).abi()));
            break;
        case 12:
            WriteValue((sbyte)((ByteValue)source).Value2());
            break;
        case 26:
            WriteValue((sbyte)((SizedValue)source).dyk());
            break;
        case 1:
            WriteValue((sbyte)((Int32Value)source).Value());
            break;
        case 16:
            WriteValue((sbyte)((UShortValue)source).GetValue());
            break;
        case 3:
            WriteValue((sbyte)((BranchTarget)source).gbt());
            break;
        case 13:
            WriteValue((sbyte)((LongVariant)source).GetLong());
            break;
        case 14:
            WriteValue((sbyte)((ByteArrayVariant)source).gbj());
            break;
        case 7:
            WriteValue(System.Convert.ToSByte(((ValueNode)source).ReadValue()));
            break;
        case 0:
            WriteValue((sbyte)(int)((IntPtrValue)source).GetNativeValue());
            break;
        case 22:
            WriteValue((sbyte)((DecimsytaFennt)source).ecr());
            break;
        case 8:
            WriteValue((sbyte)((DoubleValueNode)source).NumberValue());
            break;
        default:
            throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}
