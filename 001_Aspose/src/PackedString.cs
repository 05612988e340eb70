/*
 * String-valued token (Peek reports ValueKind6.String) plus helpers that write strings in a
 * length-prefixed byte layout. The Create factories pick an empty, repeated or plain variant, and
 * the nested EncodedString holds already-encoded bytes. All variants share formatFlags, which
 * FromIndex merges and Reset clears. The ToString overrides put the flags, rendered by
 * BitOps.AppendFlags, in front of the text.
 */
using System;
using System.Text;

internal abstract class PackedString : VisitableNode2
{
    // 字符串基类

    public static PackedString Create(int value, int count)
    {
        // A zero count yields the empty variant whatever the value.
        if (count == 0)
        {
            return new EmptyString();
        }
        return new RepeatString(value, count);
    }

    public static PackedString Create(string t)
    {
        // Empty text yields the empty variant; a null string throws on Length.
        if (t.Length == 0)
        {
            return new EmptyString();
        }
        return new PlainString(t);
    }

    /// <summary>
    /// The layout is offset leading zero bytes, a 2-byte character count, one flag byte in
    /// compressed form only, the text bytes, then padding zero bytes. E.g. "abc" uncompressed with
    /// offset 1 and padding 2 gives 1 + 2 + 6 + 2 = 11 bytes, with the count 3 at index 1.
    /// </summary>
    internal static byte[] EncodeString(string t, bool compress, int offset, int padding)
    {
        byte[] bytes;
        byte[] byteWithTail;
        if (compress)
        {
            bytes = StringCodec.Encode(t);
            byteWithTail = new byte[offset + 3 + bytes.Length + padding];
            // The flag byte becomes 1 when StringCodec's output isn't one byte per character;
            // otherwise it stays 0.
            if (bytes.Length != t.Length)
            {
                byteWithTail[offset + 2] = 1;
            }
            Array.Copy(bytes, 0, byteWithTail, offset + 3, bytes.Length);
        }
        else
        {
            bytes = Encoding.Unicode.GetBytes(t);
            byteWithTail = new byte[offset + 2 + bytes.Length + padding];
            Array.Copy(bytes, 0, byteWithTail, offset + 2, bytes.Length);
        }
        // The count is in characters, not bytes, and is cast to short, so lengths above 32767
        // wrap.
        ValueConverter.WriteInt16(byteWithTail, offset, (short)t.Length);
        return byteWithTail;
    }

    /// <summary>
    /// Writes the same layout as EncodeString, without padding, into the caller's buffer and
    /// returns the index just past the text. From offset, the buffer needs 3 + encoded length bytes
    /// (compressed) or 2 + 2 * length bytes (uncompressed), or the copy throws.
    /// </summary>
    internal static int WriteString(string t, bool compress, byte[] buffer, int offset)
    {
        if (compress)
        {
            byte[] bytesAchar = StringCodec.Encode(t);
            ValueConverter.WriteInt16(buffer, offset, (short)t.Length);
            offset += 2;
            // Only a 1 is ever written here. When the lengths match, the byte keeps whatever the
            // buffer already held, but offset still advances past it.
            if (bytesAchar.Length != t.Length)
            {
                buffer[offset] = 1;
            }
            offset++;
            Array.Copy(bytesAchar, 0, buffer, offset, bytesAchar.Length);
            offset += bytesAchar.Length;
        }
        else
        {
            byte[] bytesUnicode = Encoding.Unicode.GetBytes(t);
            ValueConverter.WriteInt16(buffer, offset, (short)t.Length);
            offset += 2;
            Array.Copy(bytesUnicode, 0, buffer, offset, bytesUnicode.Length);
            offset += bytesUnicode.Length;
        }
        return offset;
    }

    public override byte PeekByte()
    {
        return 23;
    }

    public override ValueKind6 Peek()
    {
        return ValueKind6.String;
    }

    public override int Index()
    {
        return formatFlags;
    }

    /// <summary>
    /// Zero leaves the flags untouched; any other value is merged by BitOps.CombineFlags. Returns
    /// this, so calls can be chained.
    /// </summary>
    public override Token2 FromIndex(int i)
    {
        if (i != 0)
        {
            formatFlags = BitOps.CombineFlags(formatFlags, i);
        }

        return this;
    }

    public override Token2 Reset()
    {
        formatFlags = 0;

        return this;
    }

    /// <summary>
    /// Decodes with the variant's Decode and wraps the result as a StringValue2.
    /// </summary>
    public override FormulaValue2 ReduceTo(char[] achars, FormulaParser3 clone)
    {
        return new StringValue2(Decode(achars, clone));
    }

    private sealed class EncodedString : PackedString
    {
        private int charCount;

        private byte[] data;

        /// <summary>
        /// isUnicode true sends the chars through StringCodec.EncodeChars, false through UTF-16.
        /// ptgs becomes the starting formatFlags.
        /// </summary>
        internal EncodedString(char[] achars, int ichars, int charCount, bool isUnicode, int ptgs)
        {
            this.charCount = charCount;
            if (isUnicode)
            {
                this.data = StringCodec.EncodeChars(achars, ichars, charCount);
            }
            else
            {
                this.data = Encoding.Unicode.GetBytes(achars, ichars, charCount);
            }
            this.formatFlags = ptgs;
        }

        internal EncodedString(string text, bool compress, int flags)
        {
            this.charCount = text.Length;
            if (compress)
            {
                this.data = StringCodec.Encode(text);
            }
            else
            {
                this.data = Encoding.Unicode.GetBytes(text);
            }
            this.formatFlags = flags;
        }

        /// <summary>
        /// The decoding is chosen from the byte count: equal to charCount means ASCII, anything
        /// else UTF-16. E.g. "ab" stored as UTF-16 is 4 bytes against 2 chars, so it decodes as
        /// UTF-16.
        /// </summary>
        public override string ToString()
        {
            if (this.formatFlags != 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                BitOps.AppendFlags(this.formatFlags, stringBuilder);

                if (this.data.Length == this.charCount)
                {
                    stringBuilder.Append(Encoding.ASCII.GetString(this.data));
                }
                else
                {
                    stringBuilder.Append(Encoding.Unicode.GetString(this.data));
                }
                return stringBuilder.ToString();
            }
            if (this.data.Length == this.charCount)
            {
                return Encoding.ASCII.GetString(this.data);
            }
            return Encoding.Unicode.GetString(this.data);
        }
    }

    private sealed class PlainString : PackedString
    {
        private readonly string text;

        internal PlainString(string t)
        {
            this.text = t;
        }

        public override string ToString()
        {
            if (this.formatFlags != 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                BitOps.AppendFlags(this.formatFlags, stringBuilder);
                stringBuilder.Append(this.text);
                return stringBuilder.ToString();
            }
            return this.text;
        }
    }

    private sealed class RepeatString : PackedString
    {
        private readonly int value;

        private readonly int count;

        internal RepeatString(int value, int count)
        {
            this.value = value;
            this.count = count;
        }
    }

    private sealed class EmptyString : PackedString
    {
        /// <summary>
        /// Renders a fixed table string, with the flags in front when any are set.
        /// </summary>
        public override string ToString()
        {
            if (this.formatFlags != 0)
            {
                StringBuilder stringBuilder = new StringBuilder();
                BitOps.AppendFlags(this.formatFlags, stringBuilder);
                stringBuilder.Append(StringTable.Get(-301352354));
                return stringBuilder.ToString();
            }
            return StringTable.Get(-301352354);
        }
    }
    /// <summary>
    /// Shared by every variant. It is set by EncodedString's constructors and FromIndex, cleared by
    /// Reset, and printed ahead of the text when nonzero.
    /// </summary>
    internal int formatFlags;

    public abstract int GetLength();

    public abstract string Decode(char[] achars, FormulaParser3 clone);

    protected PackedString()
    {
    }
}
