/*
 * Exposes a byte array value as a 64-bit integer when it holds at most 8 bytes, or as hex text
 * when it is longer.
 */
using System;

internal sealed class ByteArrayValue2 : ValueHolder<byte[]>
{
    public long ToInt64Value()
    {
        if (GetValue().Length > 8)
        {
            throw new ArgumentException(StringTable.GetTagName(-510363594));
        }
        return ValueConverter.BytesToLong(GetValue());
    }

    public override string GetTypeName()
    {
        if (GetValue().Length > 8)
        {
            return ValueConverter.BytesToHexString(GetValue());
        }
        return ValueConverter.BytesToLong(GetValue()).ToString();
    }
}
