/// <summary>
/// Wraps a byte array as a string value with tag number 12 and converts to and from text through
/// TextCodec2. The public byte[] constructor stores a clone, while the string constructor and
/// FromBytesNoCopy keep the array they are given. Equality and hash codes follow the byte contents.
/// The record and descriptor builders use the same array, with class 0 and number 12 unless the
/// caller supplies both. FromObject and the stream helpers turn other values into a ByteString
/// through the shared factory instance.
/// </summary>
internal sealed class ByteString : StringValueBase
{
    internal sealed class ByteStringFactory : ValueAdapter
    {
        private ByteStringFactory()
            : base(typeof(ByteString), 12)
        {
        }

        internal static readonly ValueAdapter Instance = new ByteString.ByteStringFactory();
    }

    public ByteString(string text)
        : this(TextCodec2.GetBytes(text), false)
    {
    }

    public ByteString(byte[] data)
        : this(data, true)
    {
    }

    internal ByteString(byte[] data, bool copy)
    {
        if (data == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString(-301957400));
        }
        // The copy flag chooses between storing ArrayCopier.Clone of the array and storing the
        // caller's reference.
        this.data = (copy ? ArrayCopier.Clone(data) : data);
    }

    /// <summary>
    /// The checks run in order. Null gives null, and a ByteString is returned as is. An IStreamBase
    /// that is not a BinaryObject is opened and accepted if it yields a ByteString. A byte[] goes
    /// to the factory's CoerceValue, with an IOException rethrown as ArgumentException. Every other
    /// case, including a stream that opens to something else, throws ArgumentException naming the
    /// value's type.
    /// </summary>
    public static ByteString FromObject(object value)
    {
        if (value == null)
        {
            return null;
        }
        ByteString result = value as ByteString;
        if (result != null)
        {
            return result;
        }
        IStreamBase stream = value as IStreamBase;
        if (stream != null)
        {
            if (!(value is BinaryObject))
            {
                ByteString opened = stream.Open() as ByteString;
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
                    return (ByteString)ByteString.ByteStringFactory.Instance.CoerceValue(bytes);
                }
                catch (System.IO.IOException innerException)
                {
                    throw new System.ArgumentException(StringTable.GetString(-301957403), StringTable.GetString(-301957589), innerException);
                }
            }
        }
        throw new System.ArgumentException(StringTable.GetString(-301979573) + StringHelpers.GetTypeName(value), StringTable.GetString(-301957600));
    }

    public static ByteString FromStream(CellRangeExpression expression, bool explicitly)
    {
        return (ByteString)ByteString.ByteStringFactory.Instance.CoerceExpression(expression, explicitly);
    }

    /// <summary>
    /// Null content throws, but content of any other non-ByteString type yields null instead of
    /// throwing.
    /// </summary>
    public static ByteString AsByteString(WritableContent content)
    {
        if (content == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString(-301957603));
        }
        ByteString result = content as ByteString;
        if (result != null)
        {
            return result;
        }
        return null;
    }

    public static ByteString FromStreamLenient(CellRangeExpression expression, bool explicitly)
    {
        // Same as FromStream, except that the factory's RequireExpression is called instead of
        // CoerceExpression.
        return (ByteString)ByteString.ByteStringFactory.Instance.RequireExpression(expression, explicitly);
    }

    public override string ToStringValue()
    {
        return TextCodec2.GetString(this.data);
    }

    protected override bool EqualsCore(BinaryObject other)
    {
        ByteString otherString = other as ByteString;
        // A value that is not a ByteString, null included, is never equal.
        return otherString != null && ArrayCopier.AreEqual(this.data, otherString.data);
    }

    protected override int GetHashCodeCore()
    {
        return ArrayCopier.ComputeHashCode(this.data);
    }

    internal override IAppendable ResolveTemplate(int tag)
    {
        // The tag argument is ignored, and class 0 and number 12 are always used.
        return new ByteBlockRecord(0, 12, this.data);
    }

    internal override IAppendable ResolveTemplateSpan(int tag, int tagClass, int tagNumber)
    {
        return new ByteBlockRecord(tagClass, tagNumber, this.data);
    }

    internal sealed override ComparableEntry CreateDescriptor()
    {
        return new ByteArrayValue(0, 12, this.data);
    }

    internal sealed override ComparableEntry CreateDescriptorRange(int tagClass, int tagNumber)
    {
        return new ByteArrayValue(tagClass, tagNumber, this.data);
    }

    internal static ByteString FromBytesNoCopy(byte[] data)
    {
        // The caller's array is kept, so later changes to it show in this value.
        return new ByteString(data, false);
    }

    private readonly byte[] data;
}
