/*
 * Holds one signed byte as an Exif value. SetBoxedValue and AssignFrom convert other values into
 * it, either by a narrowing cast or through Convert.ToSByte, and Clone copies the value and tag
 * into a new instance.
 */
using GalnoRas.Metadata.Standards.Exif;
using System;

/// <summary>
/// Byte illustration class instance.
/// </summary>
internal sealed class SByteWrapper : ValueBase
{
    /// <summary>
    /// Value of the illustration.
    /// </summary>
    private sbyte storedValue;

    /// <summary>
    /// Gets Illustration value.
    /// </summary>
    public sbyte GetSByte()
    {
        return storedValue;
    }

    /// <summary>
    /// Sets Illustration value.
    /// </summary>
    public void SetSByte(sbyte value)
    {
        this.storedValue = value;
    }

    /// <summary>
    /// Gets Illustration value.
    /// </summary>
    public override object GetBoxedValue()
    {
        return this.GetSByte();
    }

    /// <summary>
    /// Sets Illustration value.
    /// </summary>
    public override void SetBoxedValue(object value)
    {
        // Numeric types are narrowed by explicit casts, which drop the high bits rather than
        // throwing in the default unchecked context, so Int32 200 becomes -56. Floating values
        // truncate toward zero, so 3.7 becomes 3.
        if (value is byte)
        {
            this.SetSByte((sbyte)((byte)value));
        }
        else if (value is Int16)
        {
            this.SetSByte((sbyte)((Int16)value));
        }
        else if (value is Int32)
        {
            this.SetSByte((sbyte)((Int32)value));
        }
        else if (value is Int64)
        {
            this.SetSByte((sbyte)((Int64)value));
        }
        else if (value is UInt16)
        {
            this.SetSByte((sbyte)((UInt16)value));
        }
        else if (value is UInt32)
        {
            this.SetSByte((sbyte)((UInt32)value));
        }
        else if (value is UInt64)
        {
            this.SetSByte((sbyte)((UInt64)value));
        }
        else if (value is float)
        {
            this.SetSByte((sbyte)((float)value));
        }
        else if (value is double)
        {
            this.SetSByte((sbyte)((double)value));
        }
        else
        {
            // Everything else, including sbyte itself, strings and decimal, goes through
            // Convert.ToSByte. It throws OverflowException for out-of-range values and
            // FormatException for non-numeric strings, and it gives 0 for null.
            this.SetSByte(Convert.ToSByte(value));
        }
    }


    public override ValueBase Clone()
    {
        // Only the value and the tag are carried over to the new instance.
        SByteWrapper illustration = new SByteWrapper();
        illustration.SetSByte(this.storedValue);
        illustration.SetTag(this.GetTag());
        return illustration;
    }

    public override ValueBase AssignFrom(ValueBase source)
    {
        // The tag is copied before the type switch, so a source that throws below still leaves its
        // tag on this instance.
        this.SetTag(source.GetTag());

        // Each data type is paired with one holder class, and the source is cast to that class. A
        // source of another class throws InvalidCastException, and a data type with no case throws
        // ArgumentOutOfRangeException.
        switch (source.GetDataType())
        {
            case ExifDataType.ExifTypeSByte:
                this.SetSByte(((SByteWrapper)source).GetSByte());
                break;

            case ExifDataType.ExifTypeUShort:
                this.SetSByte((sbyte)((BooleanValue)source).GetValue());
                break;

            case ExifDataType.ExifTypeSShort:
                this.SetSByte((sbyte)((ByteVariant)source).GetValue());
                break;

            case ExifDataType.ExifTypeULong:
                this.SetSByte((sbyte)((UnsignedLongValue)source).GetValue());
                break;

            case ExifDataType.ExifTypeSLong:
                this.SetSByte((sbyte)((IntValue)source).GetValue());
                break;

            case ExifDataType.ExifTypeFloat:
                this.SetSByte((sbyte)((UIntValue)source).GetValue());
                break;

            case ExifDataType.ExifTypeDouble:
                this.SetSByte((sbyte)((CharHolder)source).GetValue());
                break;

            case ExifDataType.ExifTypeIfdPointer:
                // The Convert.ToSByte cases throw OverflowException on out-of-range values, while
                // the cast cases narrow them instead.
                this.SetSByte(Convert.ToSByte(((EnumDefaultHolder)source).GetValue()));
                break;

            case ExifDataType.ExifTypeRational:
                this.SetSByte((sbyte)((DecimalValue)source).GetValue());
                break;

            case ExifDataType.ExifTypeSRational:
                this.SetSByte((sbyte)((FloatHolder)source).GetValue());
                break;

            case ExifDataType.ExifTypeStringUtf8:
                this.SetSByte((sbyte)((Int64Holder)source).GetValue());
                break;

            case ExifDataType.ExifTypeStringUnicode:
                // The handle is narrowed to int first, then to sbyte.
                this.SetSByte((sbyte)(int)((HandleHolder)source).Handle);
                break;

            case ExifDataType.ExifTypeUndefined:
                this.SetSByte(Convert.ToSByte(((ObjectHolder)source).GetValue()));
                break;

            case ExifDataType.ExifTypeSingle:
                this.SetSByte(Convert.ToSByte(((ByteValue)source).GetValue()));
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        // Returns this instance so the call can be chained.
        return this;
    }
}
