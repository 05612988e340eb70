/*
 * Represents an object identifier both as dotted decimal text and as encoded bytes. Each arc is
 * written separately in base 128 with a high-bit continuation marker, the first two arcs are not
 * combined, and the universal tag is 13, the relative identifier form. Text input is
 * syntax-checked and capped at 16383 characters and 4096 encoded bytes. Conversion from other
 * objects runs through the ObjectIdentifierType adapter. Equality and hashing use only the bytes.
 */
using System;
using System.IO;
using System.Text;
using Org.BouncyCastle.Math;

internal sealed partial class ObjectIdentifier2
    : BinaryObject
{
    private const int MaxContentsLength = 4096;
    private const int MaxIdentifierLength = 16383;

    private readonly byte[] contents;
    private string identifier;

    public ObjectIdentifier2(string identifier)
    {
        Validate(identifier);
        byte[] contents = EncodeDottedText(identifier);
        CheckContentsLength(contents.Length);
        this.contents = contents;
        this.identifier = identifier;
    }

    private ObjectIdentifier2(byte[] contents, string identifier)
    {
        this.contents = contents;
        this.identifier = identifier;
    }

    public static ObjectIdentifier2 FromBytes4(byte[] contents)
    {
        // A null array throws here. Otherwise FromContents applies the 4096-byte check, with true
        // as its flag.
        return FromContents(contents ?? throw new ArgumentNullException(StringTable.GetString(-301980017)), true);
    }

    /// <summary>
    /// Tried in order. Null gives null, and an instance comes back as it is. A non-BinaryObject
    /// IStreamBase is opened and used if that yields an instance. A byte array is coerced by the
    /// adapter, with IOException rewrapped as ArgumentException. Everything else throws
    /// ArgumentException naming the type.
    /// </summary>
    public static ObjectIdentifier2 FromObject(object obj)
    {
        if (obj == null)
            return null;

        ObjectIdentifier2 oid = obj as ObjectIdentifier2;
        if (oid != null)
            return oid;

        IStreamBase element = obj as IStreamBase;
        if (element != null)
        {
            if (!(obj is BinaryObject))
            {
                ObjectIdentifier2 converted = element.Open() as ObjectIdentifier2;
                if (converted != null)
                    return converted;
            }
        }
        else
        {
            byte[] bytes = obj as byte[];
            if (bytes != null)
            {
                try
                {
                    return (ObjectIdentifier2)ObjectIdentifierType.Instance.CoerceValue(bytes);
                }
                catch (IOException e)
                {
                    throw new ArgumentException(StringTable.GetString(-301980028), StringTable.GetString(-301979959), e);
                }
            }
        }

        throw new ArgumentException(StringTable.GetString(-301979573) + StringHelpers.GetTypeName(obj), StringTable.GetString(-301979962));
    }

    public static ObjectIdentifier2 FromAsn1(CellRangeExpression taggedObject, bool declaredExplicit)
    {
        return (ObjectIdentifier2)ObjectIdentifierType.Instance.CoerceExpression(taggedObject, declaredExplicit);
    }

    /// <summary>
    /// Only a null argument throws; an element of another type gives null.
    /// </summary>
    public static ObjectIdentifier2 FromCastOrNull(WritableContent element)
    {
        if (element == null)
            throw new ArgumentNullException(StringTable.GetString(-301980109));

        ObjectIdentifier2 oid = element as ObjectIdentifier2;
        if (oid != null)
            return oid;

        return null;
    }

    public static ObjectIdentifier2 FromPrimitive(CellRangeExpression taggedObject, bool declaredExplicit)
    {
        return (ObjectIdentifier2)ObjectIdentifierType.Instance.RequireExpression(taggedObject, declaredExplicit);
    }

    public static bool TryParse(string identifier, out ObjectIdentifier2 oid)
    {
        // A null argument still throws, but text that is too long, has bad syntax or encodes to
        // more than 4096 bytes returns false with oid set to null instead of throwing.
        if (identifier == null)
            throw new ArgumentNullException(StringTable.GetString(-301980120));

        if (identifier.Length <= MaxIdentifierLength && IsValidDottedString(identifier, 0))
        {
            byte[] contents = EncodeDottedText(identifier);
            if (contents.Length <= MaxContentsLength)
            {
                oid = new ObjectIdentifier2(contents, identifier);
                return true;
            }
        }

        oid = null;
        return false;
    }

    public ObjectIdentifier2 Branch(string branchID)
    {
        // Validation guarantees that a one- or two-character branch is plain digits with no
        // leading zero. It is therefore a single arc below 100 and fits in one byte: "42" gives
        // 4*10+2 = 42.
        Validate(branchID);

        int subID;
        byte[] contents, branchContents;
        if (branchID.Length <= 2)
        {
            CheckContentsLength(this.contents.Length + 1);
            subID = branchID[0] - '0';
            if (branchID.Length == 2)
            {
                subID *= 10;
                subID += branchID[1] - '0';
            }

            contents = ArrayCopier.Append(this.contents, (byte)subID);
        }
        else
        {
            branchContents = EncodeDottedText(branchID);
            CheckContentsLength(this.contents.Length + branchContents.Length);
            contents = ArrayCopier.Concatenate(this.contents, branchContents);
        }

        string rootID = GetIdentifier() + StringTable.GetString(-301356944) + branchID;
        return new ObjectIdentifier2(contents, rootID);
    }

    public string GetDottedText()
    {
        return GetIdentifier();
    }

    public override string ToString()
    {
        return GetIdentifier();
    }

    protected override bool EqualsCore(BinaryObject other)
    {
        ObjectIdentifier2 that = other as ObjectIdentifier2;
        return that != null && ArrayCopier.AreEqual(this.contents, that.contents);
    }

    protected override int GetHashCodeCore()
    {
        return ArrayCopier.GetHashCode(contents);
    }

    /// <summary>
    /// The default encoding uses tag class 0 and number 13. The variants below take the class and
    /// number from the caller.
    /// </summary>
    internal override IAppendable ResolveTemplate(int encoding)
    {
        return new ByteBlockRecord(0, 13, contents);
    }

    internal override IAppendable ResolveTemplateSpan(int encoding, int tagClass, int tagNo)
    {
        return new ByteBlockRecord(tagClass, tagNo, contents);
    }

    internal sealed override ComparableEntry CreateDescriptor()
    {
        return new ByteArrayValue(0, 13, contents);
    }

    internal sealed override ComparableEntry CreateDescriptorRange(int tagClass, int tagNo)
    {
        return new ByteArrayValue(tagClass, tagNo, contents);
    }

    private static int CheckContentsLength(int length)
    {
        if (length > MaxContentsLength)
            throw new ArgumentException(StringTable.GetString(-301980123));

        return length;
    }

    /// <summary>
    /// Checks run in a fixed order: null gives ArgumentNullException, more than 16383 characters
    /// gives ArgumentException, and bad syntax gives FormatException.
    /// </summary>
    internal static void Validate(string identifier)
    {
        if (identifier == null)
            throw new ArgumentNullException(StringTable.GetString(-301980053));
        if (identifier.Length > MaxIdentifierLength)
            throw new ArgumentException(StringTable.GetString(-301980123));
        if (!IsValidDottedString(identifier, 0))
            throw new FormatException(StringTable.GetString(-301980064) + identifier + StringTable.GetString(-301980078));
    }

    private static bool ContentsEqual(byte[] first, byte[] second, int length)
    {
        return ArrayCopier.AreEqual(first, 0, first.Length, second, 0, length);
    }

    internal static ObjectIdentifier2 ReadBounded(ByteSource2 source, byte[] buffer)
    {
        // The length is checked before any byte is read. Content that fits goes into the caller's
        // reusable buffer and is passed on with its real length; larger content gets its own
        // array.
        int length = CheckContentsLength(source.GetRemaining());

        bool usingBuffer = length <= buffer.Length;
        if (usingBuffer)
        {
            source.ReadFully(buffer);
        }
        else
        {
            buffer = source.ToArray();
        }

        return FromContents(buffer, length, usingBuffer);
    }

    private static ObjectIdentifier2 FromContents(byte[] contents, bool clone)
    {
        return FromContents(contents, CheckContentsLength(contents.Length), clone);
    }

    internal static bool IsValidBytes(byte[] contents, int length)
    {
        // Requires at least one byte and no arc starting with 0x80, which would be a leading zero
        // group. The last byte must have its high bit clear. {0x81,0x00} passes as arc 128;
        // {0x80,0x01} and {0x81} fail.
        if (length < 1)
            return false;

        bool subIDStart = true;
        for (int i = 0; i < length; i++)
        {
            if (subIDStart && contents[i] == 0x80)
                return false;

            subIDStart = (contents[i] & 0x80) == 0;
        }

        return subIDStart;
    }

    internal static bool IsValidDottedString(string identifier, int from)
    {
        // Scans from the right, counting the digits of each arc. At each dot and at the start, the
        // arc must be non-empty, and if it has more than one digit it must not begin with '0'. An
        // empty string fails, and "1.02" fails at the dot.
        int digitCount = 0;

        int pos = identifier.Length;
        while (--pos >= from)
        {
            char ch = identifier[pos];

            if (ch == '.')
            {
                if (0 == digitCount || (digitCount > 1 && identifier[pos + 1] == '0'))
                    return false;

                digitCount = 0;
            }
            else if ('0' <= ch && ch <= '9')
            {
                ++digitCount;
            }
            else
            {
                return false;
            }
        }

        if (0 == digitCount || (digitCount > 1 && identifier[pos + 1] == '0'))
            return false;

        return true;
    }

    /// <summary>
    /// Example: {0x81, 0x00, 0x05} decodes to "128.5". 0x81 adds 1 and shifts to 128, 0x00 ends
    /// that arc, and 0x05 is arc 5. Trailing bytes with the high bit still set are dropped without
    /// error.
    /// </summary>
    internal static string DecodeToDottedText(byte[] contents)
    {
        StringBuilder objId = new StringBuilder();
        long value = 0;
        BigInteger bigValue = null;
        bool first = true;

        for (int i = 0; i != contents.Length; i++)
        {
            int b = contents[i];

            // The threshold is 2^56 - 128, so adding up to 127 and shifting left by 7 still stays
            // below 2^63.
            if (value <= 72057594037927808L)
            {
                value += b & 0x7F;
                if ((b & 0x80) == 0)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        objId.Append('.');
                    }

                    objId.Append(value);
                    value = 0;
                }
                else
                {
                    value <<= 7;
                }
            }
            else
            {
                if (bigValue == null)
                {
                    // The long total is carried over. Or acts as addition because the previous
                    // shift left the low 7 bits zero.
                    bigValue = BigInteger.ValueOf(value);
                }
                bigValue = bigValue.Or(BigInteger.FromInt32(b & 0x7F));
                if ((b & 0x80) == 0)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        objId.Append('.');
                    }

                    objId.Append(bigValue);
                    bigValue = null;
                    value = 0;
                }
                else
                {
                    bigValue = bigValue.ShiftLeft(7);
                }
            }
        }

        return objId.ToString();
    }

    internal static byte[] EncodeDottedText(string identifier)
    {
        MemoryStream bOut = new MemoryStream((identifier.Length + 1) / 2);

        // Input must already be valid. Each dot closes an arc, and setting pos to start makes the
        // next ++pos skip the arc's first character. "1.2.840" encodes to 01 02 86 48, since 840 =
        // 6*128 + 72.
        int start = 0;
        int pos = 0;
        while (++pos < identifier.Length)
        {
            if (identifier[pos] == '.')
            {
                WriteArc(bOut, identifier, start, pos);
                start = pos + 1;
                pos = start;
            }
        }

        WriteArc(bOut, identifier, start, pos);

        return bOut.ToArray();
    }

    internal static void WriteArc(MemoryStream output, string identifier, int start, int end)
    {
        string arc = identifier.Substring(start, end - start);
        // Nineteen digits stay below 10^19, which fits a ulong (maximum about 1.8 * 10^19). Longer
        // arcs go through BigInteger.
        if (arc.Length <= 19)
        {
            WriteBase128(output, ulong.Parse(arc));
            return;
        }

        WriteBigBase128(output, new BigInteger(arc));
    }

    internal static void WriteBase128(MemoryStream output, ulong value)
    {
        // Ten bytes hold 64 bits at 7 per byte. The buffer fills from the end: the last byte has
        // its high bit clear and earlier bytes have it set, so 300 gives 0x82 0x2C.
        byte[] result = new byte[10];
        int pos = result.Length - 1;
        result[pos] = (byte)(value & 0x7F);
        while (value >= 0x80)
        {
            value >>= 7;
            result[--pos] = (byte)(value | 0x80);
        }
        output.Write(result, pos, result.Length - pos);
    }

    internal static void WriteBigBase128(MemoryStream output, BigInteger value)
    {
        // Same layout as WriteBase128 for any size. byteCount is the bit length divided by 7,
        // rounded up, and the continuation bit is cleared on the final byte.
        int byteCount = (value.GetBitLength() + 6) / 7;
        byte[] tmp = new byte[byteCount];
        for (int i = byteCount - 1; i >= 0; i--)
        {
            tmp[i] = (byte)(value.GetIntValue() | 0x80);
            value = value.ShiftRight(7);
        }
        tmp[byteCount - 1] &= 0x7F;
        output.Write(tmp, 0, tmp.Length);
    }

    /// <summary>
    /// Singleton adapter tying this type to tag 13; FromObject, FromAsn1 and FromPrimitive convert
    /// through Instance.
    /// </summary>
    internal sealed class ObjectIdentifierType : ValueAdapter
    {
        private ObjectIdentifierType()
            : base(typeof(ObjectIdentifier2), 13)
        {
        }

        internal static readonly ValueAdapter Instance = new ObjectIdentifierType();
    }
}
