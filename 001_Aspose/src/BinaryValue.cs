/*
 * Wraps a byte array as a string-like value. Text constructors turn characters into bytes with
 * TextCodec2, and can first check the text against the restricted character set in IsValidText.
 * Byte-array constructors copy the input unless the internal no-copy path is used. The static
 * From* methods turn objects, streams or expressions into instances through the shared
 * BinaryValueType adapter. The bytes are emitted as records or readers tagged class 0, number 0x13
 * by default, and they drive equality and hashing.
 */
using System;
using System.IO;

internal sealed class BinaryValue : StringValueBase
{
    /// <summary>
    /// The only state. Public paths keep it private: the public byte[] constructor copies it in and
    /// GetBytes copies it out. FromRawBytes and the internal constructor with copy false share the
    /// caller's array instead.
    /// </summary>
    private readonly byte[] contents;

    public BinaryValue(string text) : this(text, false)
    {
    }

    /// <summary>
    /// When validate is true, text failing IsValidText throws ArgumentException before any
    /// conversion. When it is false, any non-null text is passed to TextCodec2.ToBytes.
    /// </summary>
    public BinaryValue(string text, bool validate)
    {
        if (text == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301959103));
        }
        if (validate && !IsValidText(text))
        {
            throw new ArgumentException(StringTable.GetString(-301963924), StringTable.GetString(-301958722));
        }
        this.contents = TextCodec2.ToBytes(text);
    }

    public BinaryValue(byte[] contents) : this(contents, true)
    {
    }

    /// <summary>
    /// When copy is false the array is stored as given, so the caller must not change it afterwards
    /// or the value, its equality and its hash change with it.
    /// </summary>
    internal BinaryValue(byte[] contents, bool copy)
    {
        if (contents == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301958741));
        }
        this.contents = copy ? ArrayCopier.Clone(contents) : contents;
    }

    /// <summary>
    /// Resolution order: null gives null. An existing BinaryValue is returned as is. An IStreamBase
    /// that is not a BinaryObject is opened, and the result is returned if it is a BinaryValue. A
    /// byte[] is parsed by the adapter, with any IOException rewrapped as ArgumentException. Every
    /// other case, including a stream whose Open gives another type, falls through to the
    /// ArgumentException naming the object's type.
    /// </summary>
    public static BinaryValue FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        BinaryValue value = obj as BinaryValue;
        if (value != null)
        {
            return value;
        }
        IStreamBase stream = obj as IStreamBase;
        if (stream != null)
        {
            // BinaryObject instances that are not BinaryValue skip Open and reach the throw below.
            if (!(obj is BinaryObject))
            {
                BinaryValue opened = stream.Open() as BinaryValue;
                if (opened != null)
                {
                    return opened;
                }
            }
        }
        else
        {
            byte[] octets = obj as byte[];
            if (octets != null)
            {
                try
                {
                    return (BinaryValue) BinaryValue.BinaryValueType.Instance.CoerceValue(octets);
                }
                catch (IOException exception)
                {
                    throw new ArgumentException(StringTable.GetString(-301958752), StringTable.GetString(-301958679), exception);
                }
            }
        }
        throw new ArgumentException(StringTable.GetString(-301979573) + StringHelpers.GetTypeName(obj), StringTable.GetString(-301958682));
    }

    /// <summary>
    /// The adapter's result is cast, so any value it produces that is not a BinaryValue raises
    /// InvalidCastException.
    /// </summary>
    public static BinaryValue FromStream(CellRangeExpression source, bool explicitTag)
    {
        return (BinaryValue) BinaryValue.BinaryValueType.Instance.CoerceExpression(source, explicitTag);
    }

    /// <summary>
    /// Unlike FromObject, a non-null argument of another type yields null rather than an exception,
    /// and only null input throws.
    /// </summary>
    public static BinaryValue FromValue(WritableContent content)
    {
        if (content == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301958701));
        }
        BinaryValue value = content as BinaryValue;
        if (value != null)
        {
            return value;
        }
        return null;
    }

    public static BinaryValue FromStreamRaw(CellRangeExpression source, bool explicitTag)
    {
        return (BinaryValue) BinaryValue.BinaryValueType.Instance.RequireExpression(source, explicitTag);
    }

    public override string ToStringValue()
    {
        return TextCodec2.ToText(this.contents);
    }

    /// <summary>
    /// Returns a fresh copy so callers cannot alter the stored bytes.
    /// </summary>
    public byte[] GetBytes()
    {
        return ArrayCopier.Clone(this.contents);
    }

    /// <summary>
    /// start is not used; the record always carries tag class 0 and number 0x13 with the stored
    /// bytes.
    /// </summary>
    internal override IAppendable SliceFrom(int start)
    {
        return new ByteBlockRecord(0, 0x13, this.contents);
    }

    internal override IAppendable SliceRange(int start, int tagClass, int tagNumber)
    {
        return new ByteBlockRecord(tagClass, tagNumber, this.contents);
    }

    internal sealed override ComparableEntry CreateReader()
    {
        return new ByteArrayValue(0, 0x13, this.contents);
    }

    internal sealed override ComparableEntry CreateReaderRange(int tagClass, int tagNumber)
    {
        return new ByteArrayValue(tagClass, tagNumber, this.contents);
    }

    /// <summary>
    /// Equal only to another BinaryValue with identical bytes. GetHashValue hashes the same array,
    /// so equal values hash alike.
    /// </summary>
    protected override bool EqualsValue(BinaryObject other)
    {
        BinaryValue value = other as BinaryValue;
        return ((value != null) && ArrayCopier.AreEqual(this.contents, value.contents));
    }

    protected override int GetHashValue()
    {
        return ArrayCopier.GetHash(this.contents);
    }

    /// <summary>
    /// Every character must be at most 0x7f and be a letter, a digit or one of the listed
    /// punctuation marks. For example "AB 1" passes, "a_b" fails on the underscore, and any
    /// character above 0x7f fails at once. An empty string passes.
    /// </summary>
    public static bool IsValidText(string text)
    {
        string str = text;
        for (int i = 0; i < str.Length; i++)
        {
            char ch = str[i];
            if (ch > 0x7f)
            {
                return false;
            }
            if (!char.IsLetterOrDigit(ch))
            {
                switch (ch)
                {
                    case ' ':
                    case '\'':
                    case '(':
                    case ')':
                    case '+':
                    case ',':
                    case '-':
                    case '.':
                    case '/':
                    case ':':
                    case '=':
                    case '?':
                        continue;
                }
                return false;
            }
        }
        return true;
    }

    internal static BinaryValue FromRawBytes(byte[] contents)
    {
        return new BinaryValue(contents, false);
    }

    internal sealed class BinaryValueType : ValueAdapter
    {
        /// <summary>
        /// Single shared adapter bound to BinaryValue and tag number 0x13, used by all the From*
        /// helpers.
        /// </summary>
        internal static readonly ValueAdapter Instance = new BinaryValue.BinaryValueType();

        private BinaryValueType() : base(typeof(BinaryValue), 0x13)
        {
        }
    }
}
