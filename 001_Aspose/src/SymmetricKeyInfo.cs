/*
 * Holds key bytes together with an even size from 4 to 16. Open encodes them as a DerSequence
 * holding the key alone when the size is 12, and the key plus the size otherwise. FromObject and
 * the two FromSource helpers turn an existing instance or a parsed Asn1Collection into one.
 */
using System;

internal partial class SymmetricKeyInfo : WritableContent
{
    private readonly BodyBlock keyData;
    private readonly int keySize;

    public SymmetricKeyInfo(byte[] key, int size)
    {
        keyData = BigIntegerValue.bbqx(key);
        keySize = ValidateKeySize(size);
    }

    public static SymmetricKeyInfo FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        SymmetricKeyInfo info = obj as SymmetricKeyInfo;
        if (info != null)
        {
            return info;
        }
        return new SymmetricKeyInfo(Asn1Collection.FromObject(obj));
    }

    public static SymmetricKeyInfo FromSource(CellRangeExpression source, bool flag)
    {
        return new SymmetricKeyInfo(Asn1Collection.FromStream(source, flag));
    }

    public static SymmetricKeyInfo FromSourceAlt(CellRangeExpression source, bool flag)
    {
        return new SymmetricKeyInfo(Asn1Collection.FromStreamOptional(source, flag));
    }

    public byte[] GetKeyBytes()
    {
        return ArrayCopier.acrp(keyData.annh());
    }

    public int GetKeySize()
    {
        return keySize;
    }

    public override BinaryObject Open()
    {
        // Size 12 is left out because ParseKeySize reads a missing size back as 12.
        if (keySize != 12)
        {
            return new DerSequence(keyData, Asn1Integer.axft(keySize));
        }
        return new DerSequence(keyData);
    }

    private static int ParseKeySize(Asn1Integer value)
    {
        if (value == null)
        {
            return 12;
        }
        int size;
        // A value that axfu cannot convert throws ArgumentException.
        if (!value.axfu(out size))
        {
            throw new ArgumentException(StringTable.xjd(-301985885));
        }
        return ValidateKeySize(size);
    }

    private static int ValidateKeySize(int size)
    {
        // Accepts 4, 6, 8, 10, 12, 14 and 16; 13 fails as odd and 18 as too large, with the size
        // appended to the message.
        if (size < 4 || size > 16 || (size & 1) != 0)
        {
            throw new ArgumentException(StringTable.xjd(-301985806) + size.ToString());
        }
        return size;
    }
}
