/// <summary>
/// Wraps a byte array as a value and builds it from text through TextCodec2.ncm, from a caller's
/// array, or by coercing arbitrary objects. Equality and hashing use ArrayCopier.acro over the byte
/// contents, and DecodeText turns the bytes back into text. Descriptor and template methods wrap
/// the same array in ByteArrayValue or ByteBlockRecord. These use 0 and 27 for the whole value, or
/// the caller's offset and length for a span. The nested BinaryValueFactory is a single adapter
/// registered with this type and 27, and the static From* helpers and Coerce delegate to it.
/// </summary>
internal sealed class BinaryValue2 : StringValueBase
{
    private readonly byte[] data;
    public BinaryValue2(string text)
    {
        if (text == null)
        {
            throw new System.ArgumentNullException(StringTable.xjd(-301964220));
        }
        data = TextCodec2.ncm(text);
    }
    public BinaryValue2(byte[] bytes) : this(bytes, true)
    {
    }
    internal BinaryValue2(byte[] bytes, bool copy)
    {
        if (bytes == null)
        {
            throw new System.ArgumentNullException(StringTable.xjd(-301963855));
        }
        // With copy false, the caller's array is kept as is, so later changes the caller makes to
        // it show through this value.
        data = copy ? ArrayCopier.acrp(bytes) : bytes;
    }
    public static BinaryValue2 Coerce(object value)
    {
        // Coerce returns null for null and the same instance for a BinaryValue2.
        if (value == null)
        {
            return null;
        }
        BinaryValue2 result = value as BinaryValue2;
        if (result != null)
        {
            return result;
        }
        IStreamBase stream = value as IStreamBase;
        if (stream != null)
        {
            // A stream object is opened only if it is not a BinaryObject. If it is a BinaryObject,
            // or if Open yields anything other than a BinaryValue2, control falls through to the
            // final ArgumentException.
            if (!(value is BinaryObject))
            {
                BinaryValue2 opened = (object)stream.Open() as BinaryValue2;
                if (opened != null)
                {
                    return opened;
                }
            }
        }
        else
        {
            byte[] bytes = value as byte[];
            if (bytes != null)
            {
                try
                {
                    // The factory converts raw bytes. An IOException it raises is rethrown as an
                    // ArgumentException with the original as the inner exception.
                    return (BinaryValue2)BinaryValue2.BinaryValueFactory.Instance.CoerceValue(bytes);
                }
                catch (System.IO.IOException ex)
                {
                    throw new System.ArgumentException(StringTable.xjd(-301963858), StringTable.xjd(-301963791), ex);
                }
            }
        }
        // Reached for any other type, and the message includes the value's type name.
        throw new System.ArgumentException(StringTable.xjd(-301979573) + StringHelpers.GetTypeName(value), StringTable.xjd(-301963794));
    }
    public static BinaryValue2 FromSource(CellRangeExpression expression, bool flag)
    {
        return (BinaryValue2)BinaryValue2.BinaryValueFactory.Instance.CoerceExpression(expression, flag);
    }
    public static BinaryValue2 FromCast(WritableContent content)
    {
        // Null content throws, but non-null content of another type returns null instead of
        // throwing.
        if (content == null)
        {
            throw new System.ArgumentNullException(StringTable.xjd(-301963813));
        }
        BinaryValue2 result = content as BinaryValue2;
        if (result != null)
        {
            return result;
        }
        return null;
    }
    public static BinaryValue2 FromSourceLoose(CellRangeExpression expression, bool flag)
    {
        return (BinaryValue2)BinaryValue2.BinaryValueFactory.Instance.RequireExpression(expression, flag);
    }
    public override string DecodeText()
    {
        return TextCodec2.ncm(data);
    }
    public byte[] ToBytes()
    {
        // Returns the array after passing it through acrp, unlike FromRawBytes, which keeps the
        // caller's array.
        return ArrayCopier.acrp(data);
    }
    internal override IAppendable ResolveTemplate(int tag)
    {
        // The tag argument is not used here.
        return new ByteBlockRecord(0, 27, data);
    }
    internal override IAppendable ResolveTemplateSpan(int tag, int offset, int length)
    {
        return new ByteBlockRecord(offset, length, data);
    }
    internal sealed override ComparableEntry CreateDescriptor()
    {
        return new ByteArrayValue(0, 27, data);
    }
    internal sealed override ComparableEntry CreateDescriptorRange(int offset, int length)
    {
        return new ByteArrayValue(offset, length, data);
    }
    protected override bool EqualsCore(BinaryObject other)
    {
        BinaryValue2 value = other as BinaryValue2;
        // Returns false for null or for any other BinaryObject type, and compares contents only
        // against another BinaryValue2.
        return value != null && ArrayCopier.acro(data, value.data);
    }
    protected override int GetHashCodeCore()
    {
        return ArrayCopier.acro(data);
    }
    internal static BinaryValue2 FromRawBytes(byte[] bytes)
    {
        // Skips the acrp step, so the new value shares the caller's array.
        return new BinaryValue2(bytes, false);
    }
    internal sealed class BinaryValueFactory : ValueAdapter
    {
        private BinaryValueFactory() : base(typeof(BinaryValue2), 27)
        {
        }
        internal static readonly ValueAdapter Instance = new BinaryValue2.BinaryValueFactory();
    }
}
