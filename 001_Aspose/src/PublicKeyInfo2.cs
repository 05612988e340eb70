/*
 * Boolean value object holding one content byte, where 0 means false and any other value means
 * true. FalseValue (0) and TrueValue (255) are shared instances. Factories map 0 and 255 to those
 * instances and give any other nonzero byte its own instance, so that byte is kept. Byte-array
 * input must be exactly one byte long. Encoding output returns the stored byte, except that mode 3
 * forces true to 255. Equality and hashing look only at truth, so instances holding 1 and 255
 * compare equal.
 */
using System;
using System.IO;

internal sealed class PublicKeyInfo2 : BinaryObject
{
    public static readonly PublicKeyInfo2 FalseValue = new PublicKeyInfo2(0);

    public static readonly PublicKeyInfo2 TrueValue = new PublicKeyInfo2(byte.MaxValue);

    private readonly byte contents;

    private PublicKeyInfo2(byte c)
    {
        contents = c;
    }

    /// <summary>
    /// Unlike FromBytes6, this always allocates, even for 0 or 255. It still requires a length of
    /// exactly 1.
    /// </summary>
    [Obsolete("Use 'FromContents(byte[])' instead")]
    public PublicKeyInfo2(byte[] c)
    {
        if (c == null)
        {
            throw new ArgumentNullException("contents");
        }

        CheckLength(c.Length);
        contents = c[0];
    }

    public static PublicKeyInfo2 FromByte(byte c)
    {
        return CreatePrimitive(c);
    }

    public static PublicKeyInfo2 FromBytes6(byte[] c)
    {
        return CreatePrimitive(c ?? throw new ArgumentNullException("contents"));
    }

    /// <summary>
    /// Null returns null, and an existing instance returns itself. A byte array is decoded through
    /// BooleanValueFactory, with an IOException rethrown as ArgumentException.
    /// </summary>
    public static PublicKeyInfo2 FromObject(object c)
    {
        if (c == null)
        {
            return null;
        }

        if (c is PublicKeyInfo2 result)
        {
            return result;
        }

        // A non-BinaryObject stream is accepted only when Open() yields this type. Any other
        // opened result falls through to the final throw.
        if (c is IStreamBase streamBase)
        {
            if (!(c is BinaryObject))
            {
                if (streamBase.Open() is PublicKeyInfo2 opened)
                {
                    return opened;
                }
            }
        }
        else if (c is byte[] array)
        {
            try
            {
                return (PublicKeyInfo2)PublicKeyInfo2.BooleanValueFactory.Instance.CoerceValue(array);
            }
            catch (IOException innerException)
            {
                throw new ArgumentException("Failed to read DER encoded object", "obj",
                    innerException);
            }
        }

        throw new ArgumentException(
            "Illegal object in BooleanValue: " + StringHelpers.GetTypeName(c), "obj");
    }

    public static PublicKeyInfo2 FromBool(bool c)
    {
        if (!c)
        {
            return FalseValue;
        }

        return TrueValue;
    }

    /// <summary>
    /// Any nonzero value, negatives included, maps to TrueValue.
    /// </summary>
    public static PublicKeyInfo2 FromInt(int c)
    {
        if (c == 0)
        {
            return FalseValue;
        }

        return TrueValue;
    }

    public static PublicKeyInfo2 FromEncoded(CellRangeExpression c, bool e)
    {
        return (PublicKeyInfo2)PublicKeyInfo2.BooleanValueFactory.Instance.CoerceExpression(c, e);
    }

    /// <summary>
    /// A non-null element of another type gives null rather than an exception.
    /// </summary>
    public static PublicKeyInfo2 FromValue(WritableContent c)
    {
        if (c == null)
        {
            throw new ArgumentNullException("element");
        }

        return c as PublicKeyInfo2;
    }

    public static PublicKeyInfo2 ReadEncoded(CellRangeExpression c, bool e)
    {
        return (PublicKeyInfo2)PublicKeyInfo2.BooleanValueFactory.Instance.RequireExpression(c, e);
    }

    public bool IsFalse()
    {
        return contents == 0;
    }

    public bool IsTrue()
    {
        return contents != 0;
    }

    internal override IAppendable ResolveTemplate(int c)
    {
        return new ByteBlockRecord(0, 1, GetContents(c));
    }

    internal override IAppendable ResolveTemplateSpan(int c, int e, int g)
    {
        return new ByteBlockRecord(e, g, GetContents(c));
    }

    internal sealed override ComparableEntry CreateDescriptor()
    {
        return new ByteArrayValue(0, 1, GetContents(3));
    }

    internal sealed override ComparableEntry CreateDescriptorRange(int c, int e)
    {
        return new ByteArrayValue(c, e, GetContents(3));
    }

    /// <summary>
    /// Compares truth only, not the stored byte.
    /// </summary>
    protected override bool EqualsCore(BinaryObject c)
    {
        if (c is PublicKeyInfo2 other)
        {
            return IsTrue() == other.IsTrue();
        }

        return false;
    }

    protected override int GetHashCodeCore()
    {
        return IsTrue().GetHashCode();
    }

    public override string ToString()
    {
        if (!IsTrue())
        {
            return "FALSE";
        }

        return "TRUE";
    }

    private static void CheckLength(int c)
    {
        if (c != 1)
        {
            throw new ArgumentException("malformed boolean value", "length");
        }
    }

    /// <summary>
    /// The length from bkku() is checked to be 1 before the single content byte is read.
    /// </summary>
    internal static PublicKeyInfo2 ReadFrom(ByteSource2 c)
    {
        CheckLength(c.bkku());
        return CreatePrimitive(Convert.ToByte(c.ReadByte()));
    }

    private static PublicKeyInfo2 CreatePrimitive(byte[] c)
    {
        CheckLength(c.Length);
        return CreatePrimitive(c[0]);
    }

    /// <summary>
    /// 255 and 0 reuse the shared instances. Other bytes keep their value in a new instance that
    /// still counts as true.
    /// </summary>
    private static PublicKeyInfo2 CreatePrimitive(byte c)
    {
        switch (c)
        {
            case byte.MaxValue:
                return TrueValue;
            case 0:
                return FalseValue;
            default:
                return new PublicKeyInfo2(c);
        }
    }

    /// <summary>
    /// Mode 3 normalizes any true byte to 255, while other modes keep the stored byte. Example:
    /// stored 1 gives 255 in mode 3 and 1 in mode 0. A new one-byte array is returned on each call.
    /// </summary>
    private byte[] GetContents(int c)
    {
        byte b = contents;
        if (3 == c && IsTrue())
        {
            b = byte.MaxValue;
        }

        return new byte[1] { b };
    }

    /// <summary>
    /// Singleton adapter built with this type and 1. It serves FromObject, FromEncoded and
    /// ReadEncoded.
    /// </summary>
    internal sealed class BooleanValueFactory : ValueAdapter
    {
        internal static readonly ValueAdapter Instance = new BooleanValueFactory();

        private BooleanValueFactory() : base(typeof(PublicKeyInfo2), 1)
        {
        }
    }
}
