/*
 * Part of an operand that loads a numeric value from its buffer according to its format and
 * reports how many bytes that value occupies. Integers are read using the format's bit count. Real
 * values are read as fixed-point or floating-point at 32 or 64 bits, depending on the width.
 * MeasureSize builds a temporary operand only to ask for its byte size.
 */
using System;
using System.IO;

internal sealed partial class NumericOperand : ValueOperandBase
{
    private double value;

    public override void LoadScalar()
    {
        if (GetFormat().GetKind() == OperandKind.Integer)
        {
            value = NumericHelper.ReadInteger(GetBuffer(), GetFormat().GetBitCount());
            return;
        }
        // A kind other than integer or real, or a real width outside the four below, leaves the
        // previous value untouched.
        if (GetFormat().GetKind() == OperandKind.Real)
        {
            if (GetFormat().GetWidth() == ValueWidth.Fixed32)
            {
                value = NumericHelper.ReadFixed(GetBuffer(), 32);
                return;
            }
            if (GetFormat().GetWidth() == ValueWidth.Fixed64)
            {
                value = NumericHelper.ReadFixed(GetBuffer(), 64);
                return;
            }
            if (GetFormat().GetWidth() == ValueWidth.Single)
            {
                value = NumericHelper.ReadFloat(GetBuffer(), 32);
                return;
            }
            if (GetFormat().GetWidth() == ValueWidth.Double)
            {
                value = NumericHelper.ReadFloat(GetBuffer(), 64);
            }
        }
    }

    public override int GetByteSize()
    {
        if (GetFormat().GetKind() == OperandKind.Integer)
        {
            // Integer division truncates, so a 12-bit integer reports 1 byte.
            return GetFormat().GetBitCount() / 8;
        }
        ValueWidth width = GetFormat().GetWidth();
        if (width == ValueWidth.Fixed32)
        {
            return GetFixed32Size();
        }
        if (width == ValueWidth.Fixed64)
        {
            return GetFixed64Size();
        }
        if (width == ValueWidth.Single)
        {
            return GetSingleSize();
        }
        // Any width not matched above falls through to 8 bytes.
        return GetDoubleSize();
    }

    public double GetValue()
    {
        return value;
    }

    public static int MeasureSize(ReaderContext context)
    {
        Stream stream = null;
        // A null stream is enough, because GetByteSize consults only the format.
        return new NumericOperand(stream, context, false).GetByteSize();
    }

    private static int GetFixed32Size()
    {
        return 4;
    }

    private static int GetFixed64Size()
    {
        return 8;
    }

    private static int GetSingleSize()
    {
        return 4;
    }

    private static int GetDoubleSize()
    {
        return 8;
    }
}
