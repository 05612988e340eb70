internal sealed class UrlSigner {
    /// <summary>
    /// Lowercases the whole URL, then signs its UTF-8 bytes with HMAC-SHA1 keyed by the UTF-8 key.
    /// URLs differing only in letter case therefore get the same signature.
    /// </summary>
    public static string SignLowercase(string url, string key)
    {
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
        byte[] keyBytes = encoding.GetBytes(key);
        byte[] data = encoding.GetBytes(url.ToLower());
        System.Security.Cryptography.HMACSHA1 hmac = new System.Security.Cryptography.HMACSHA1(keyBytes);
        try
        {
            // Makes base64 URL-safe: '+' becomes '-', '/' becomes '_', and '=' padding is trimmed.
            // The 20-byte SHA-1 digest encodes to 28 base64 characters with one '=', so the result
            // is 27 characters.
            return System.Convert.ToBase64String(hmac.ComputeHash(data)).Replace('+', '-').Replace('/', '_').TrimEnd(new char[] { '=' });
        }
        finally
        {
            ((System.IDisposable)hmac).Dispose();
        }
    }
    /// <summary>
    /// Uses the same keyed hash and URL-safe encoding as SignLowercase, but on raw bytes with no
    /// lowercasing, so the caller controls the exact bytes signed.
    /// </summary>
    public static string SignBytes(byte[] data, string key)
    {
        byte[] keyBytes = new System.Text.UTF8Encoding().GetBytes(key);
        System.Security.Cryptography.HMACSHA1 hmac = new System.Security.Cryptography.HMACSHA1(keyBytes);
        try
        {
            return System.Convert.ToBase64String(hmac.ComputeHash(data)).Replace('+', '-').Replace('/', '_').TrimEnd(new char[] { '=' });
        }
        finally
        {
            ((System.IDisposable)hmac).Dispose();
        }
    }
    /// <summary>
    /// Adds one query parameter carrying value, then a second parameter carrying the signature.
    /// Both names and both format patterns come from StringTable.
    /// </summary>
    public static string AppendSignedQuery(string url, string value, string key)
    {
        char separator;
        // Uses '?' when the URL has no query yet and '&' otherwise, so an existing query string is
        // extended rather than restarted.
        if (url.IndexOf('?') == -1)
        {
            separator = '?';
        }
        else
        {
            separator = '&';
        }
        url += string.Format(StringTable.GetTagName(-510263478), (object)separator, (object)StringTable.GetTagName(-510264957), (object)value);
        // The signature is computed over url after the value parameter has been appended, so it
        // covers that parameter too. It is computed before the signature parameter itself is
        // added.
        return url + string.Format(StringTable.GetTagName(-510263463), (object)StringTable.GetTagName(-510264909), (object)SignLowercase(url, key));
    }
    /// <summary>
    /// Unlike the static signers, the key is first reduced to its SHA-1 digest, and the HMAC result
    /// is rendered as hex instead of base64.
    /// </summary>
    public string ComputeHmacHex(string key, string data)
    {
        System.Security.Cryptography.HMACSHA1 hmac = new System.Security.Cryptography.HMACSHA1(ComputeSha1Key(key));
        try
        {
            // BitConverter.ToString writes each digest byte as two uppercase hex digits, joined by
            // hyphens. Every occurrence of the StringTable string is then removed from that text.
            return System.BitConverter.ToString(hmac.ComputeHash(System.Text.Encoding.UTF8.GetBytes(data))).Replace(StringTable.GetTagName(-510263510), string.Empty);
        }
        finally
        {
            ((System.IDisposable)hmac).Dispose();
        }
    }
    /// <summary>
    /// Always yields a 20-byte digest, whatever the key length, including for an empty key.
    /// </summary>
    public byte[] ComputeSha1Key(string key)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(key);
        return new System.Security.Cryptography.SHA1CryptoServiceProvider().ComputeHash(bytes);
    }
    private static string RemoveByteOrderMark(string text)
    {
        // 65279 is U+FEFF, the byte order mark. Only one leading mark is removed, and an empty
        // string is returned unchanged.
        if (text.Length > 0 && text[0] == 65279)
        {
            return text.Remove(0, 1);
        }
        return text;
    }
}
internal sealed class ErrorLabels : EnumValueInterpreter<int>
{
    /// <summary>
    /// Maps the integer code 0 to its label text. This table has only that single entry.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<int, string> Names = new System.Collections.Generic.Dictionary<int, string>()
    {
        { 0, StringTable.GetTagName(-510308464) }
    };
}
internal sealed class StatusLabels3 : EnumValueInterpreter<int>
{
    /// <summary>
    /// Maps the integer codes 0 through 5 to label strings.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<int, string> Names = new System.Collections.Generic.Dictionary<int, string>()
    {
        { 0, StringTable.GetTagName(-510310054) },
        { 1, StringTable.GetTagName(-510332123) },
        { 2, StringTable.GetTagName(-510332109) },
        { 3, StringTable.GetTagName(-510322687) },
        { 4, StringTable.GetTagName(-510332103) },
        { 5, StringTable.GetTagName(-510332153) }
    };
}
internal sealed class ModeLabels2 : EnumValueInterpreter<int>
{
    private static readonly System.Collections.Generic.Dictionary<int, string> Names = new System.Collections.Generic.Dictionary<int, string>()
    {
        { 0, StringTable.GetTagName(-510335130) },
        { 1, StringTable.GetTagName(-510335119) },
        { 2, StringTable.GetTagName(-510335165) }
    };
}
internal sealed class HeaderNameMap : DictionaryValueInterpreter
{
    /// <summary>
    /// Maps two key strings to replacement strings. A lookup of any other key finds no entry here.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, string> Map = new System.Collections.Generic.Dictionary<string, string>()
    {
        { StringTable.GetTagName(-510281093), StringTable.GetTagName(-510358382) },
        { StringTable.GetTagName(-510347405), StringTable.GetTagName(-510358427) }
    };
}
internal sealed partial class IntValue : ValueBase
{
    private int value;
    public IntValue(int value)
        : this()
    {
        this.value = value;
    }
    public int GetValue()
    {
        return value;
    }
    public void SetValue(int value)
    {
        this.value = value;
    }
    /// <summary>
    /// The getter returns the stored int boxed, so the value read back is always an int, whatever
    /// type was assigned.
    /// </summary>
    public override object BoxedValue
    {
        get
        {
            return GetValue();
        }
        set
        {
            // Each numeric type is tested separately because a boxed value can only be unboxed to
            // its exact type. The explicit casts convert float and double by truncating toward
            // zero, so 2.7 becomes 2.
            if (value is long)
            {
                SetValue((int)(long)value);
                return;
            }
            if (value is ushort)
            {
                SetValue((int)(ushort)value);
                return;
            }
            if (value is uint)
            {
                SetValue((int)(uint)value);
                return;
            }
            if (value is ulong)
            {
                SetValue((int)(ulong)value);
                return;
            }
            if (value is float)
            {
                SetValue((int)(float)value);
                return;
            }
            if (value is double)
            {
                SetValue((int)(double)value);
                return;
            }
            // All other inputs go through Convert.ToInt32, which rounds fractional values, turns
            // null into 0, and throws on values outside the int range or types it cannot convert.
            SetValue(System.Convert.ToInt32(value));
        }
    }
    public override ValueBase Clone()
    {
        // Builds a fresh instance and copies both the number and the tag, so the copy does not
        // share state with this object.
        IntValue copy = new IntValue();
        copy.SetValue(this.value);
        copy.SetTag(GetTag());
        return copy;
    }
    public override ValueBase CopyFrom(ValueBase source)
    {
        // The tag is copied before the kind is examined, so it is already overwritten even when
        // the switch then throws.
        this.SetTag(source.GetTag());
        // Chooses the conversion by the source's kind code, then casts the source to the matching
        // holder type to read its value.
        switch (source.GetKind())
        {
            case 14:
                SetValue((int)System.Convert.ToByte(((ByteValue)source).GetValue()));
                break;
            case 12:
                SetValue((int)((ByteVariant)source).GetValue());
                break;
            case 16:
                SetValue((int)((CharHolder)source).GetValue());
                break;
            case 7:
                SetValue(((IntValue)source).GetValue());
                break;
            case 20:
                SetValue((int)((SByteWrapper)source).GetSByte());
                break;
            case 26:
                SetValue((int)((FloatHolder)source).GetValue());
                break;
            case 22:
                SetValue(System.Convert.ToInt32(((Int64Holder)source).GetValue()));
                break;
            case 2:
                SetValue(System.Convert.ToInt32((object)((EnumDefaultHolder)source).GetValue()));
                break;
            case 17:
                SetValue(System.Convert.ToInt32(((ObjectHolder)source).GetValue()));
                break;
            case 15:
                SetValue((int)(System.IntPtr)((HandleHolder)source).Handle);
                break;
            case 6:
                SetValue((int)(uint)(System.UIntPtr)((PointerSizedValue)source).GetPointerValue());
                break;
            case 24:
                SetValue((int)((DecimalValue)source).GetValue());
                break;
            case 8:
                SetValue((int)((BooleanValue)source).GetValue());
                break;
            case 25:
                SetValue((int)((UnsignedLongValue)source).GetValue());
                break;
            case 19:
                SetValue((int)((UIntValue)source).GetValue());
                break;
            case 3:
            case 4:
            case 5:
            case 9:
            case 10:
            case 11:
            case 13:
            case 18:
            case 21:
            case 23:
            // The kinds listed here, and any kind not handled above, are rejected with
            // ArgumentOutOfRangeException.
            default:
                throw new System.ArgumentOutOfRangeException();
        }
        // Returns this same instance, not a new one, so the call can be chained.
        return this;
    }
}
