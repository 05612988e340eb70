/*
 * Stores a short packed into an int: the value is shifted left one bit and the low bit is set as a
 * tag. Unpacking rejects any int without that tag. Equality compares the packed forms; for
 * example, 5 packs to 11 and -3 packs to -5.
 */
using System;

internal sealed class PackedShortValue : PackedBase
{
    private short value;

    protected override int ToPacked() => value << 1 | 1;

    protected override void FromPacked(int packed)
    {
        if ((packed & 1) != 1)
        {
            throw new Exception(StringDecoder2.GetString(1579471236));
        }
        value = (short)(packed >> 1);
    }

    public override bool Equals(object obj)
    {
        PackedShortValue other = obj as PackedShortValue;
        if (other == null)
        {
            return false;
        }
        return other.ToPacked().Equals(ToPacked());
    }
}
