/*
 * A window, set by offset and count, over a char array that acts as a string-valued document item
 * and can also be read as a byte stream, written to and parsed. SegmentStream reads by moving this
 * segment's own offset forward and its count down, and it can restore the pair it saw when it was
 * built. CharWriter stores bytes just past the window and grows count, so the bytes it writes
 * become readable. The lexer is built lazily over that same stream, so parsing, GetVersion and
 * Read all consume one shared position. Equality, hashing and ordering go by the window's text.
 */
using System;
using System.IO;

[System.Serializable]
internal sealed partial class TextSegment6 : AttributeBase, IPartFactory, IStreamSource, IStreamProvider, System.IComparable<object>, System.Runtime.Serialization.ISerializable, IFlagHolder2
{
    /// <summary>
    /// Not copied by the constructors, Slice or Clone, so SetCharAt through one segment shows in
    /// all segments over the same array.
    /// </summary>
    private char[] chars;

    /// <summary>
    /// The nested streams and Flush move offset and count, so after reading they describe the
    /// unread rest of the text, not the range first given.
    /// </summary>
    private int offset;

    private int count;

    /// <summary>
    /// Created by whichever of GetInputStream, GetVersion, Reset or EnsureLexer runs first; its
    /// restore point is the offset and count at that moment.
    /// </summary>
    private TextSegment6.SegmentStream inputStream;

    private PostScriptLexer lexer;

    private TextSegment6.CharWriter writer;

    /// <summary>
    /// GetObjectData does not store this flag or the parent, so a deserialized segment starts
    /// unmarked and without a parent.
    /// </summary>
    private bool marked;

    private IFlagHolder2 parent;

    protected bool readOnly;

    protected internal TextSegment6(char[] chars, int offset, int count, bool readOnly)
    : base(StringTable5.Lookup(-845022683), true)
    {
        this.chars = chars;
        this.offset = offset;
        this.count = count;
        this.readOnly = readOnly;
    }

    protected internal TextSegment6(char[] chars, int offset, int count, bool readOnly, bool marked)
    : base(StringTable5.Lookup(-845022683), true)
    {
        this.chars = chars;
        this.offset = offset;
        this.count = count;
        this.readOnly = readOnly;
        this.marked = marked;
    }

    protected internal TextSegment6(char[] chars, int offset, int count, int flags, bool readOnly)
    : base(StringTable5.Lookup(-845022683), flags, true)
    {
        this.chars = chars;
        this.offset = offset;
        this.count = count;
        this.readOnly = readOnly;
    }

    public TextSegment6(string value, bool readOnly, bool marked)
    : this(value.Length, readOnly)
    {
        value.CopyTo(0, this.chars, 0, value.Length);
        this.marked = marked;
    }

    /// <summary>
    /// Reads back the four entries that GetObjectData writes, under the same looked-up keys.
    /// </summary>
    public TextSegment6(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    : base(StringTable5.Lookup(-845022683), true)
    {
        this.chars = (char[])info.GetValue(StringTable5.Lookup(-844755475), typeof(char[]));
        this.offset = (int)info.GetValue(StringTable5.Lookup(-844727532), typeof(int));
        this.count = (int)info.GetValue(StringTable5.Lookup(-844736312), typeof(int));
        this.readOnly = (bool)info.GetValue(StringTable5.Lookup(-845023748), typeof(bool));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.IO.Stream GetInputStream()
    {
        if (this.inputStream == null)
        {
            this.inputStream = new TextSegment6.SegmentStream(this);
        }

        return this.inputStream;
    }

    /// <summary>
    /// Consumes one byte from the front of the window, or returns -1 when the window is empty.
    /// </summary>
    public int GetVersion()
    {
        if (this.inputStream == null)
        {
            this.inputStream = new TextSegment6.SegmentStream(this);
        }

        return this.inputStream.ReadBufferedByte();
    }

    /// <summary>
    /// Offset 2 with count 5 becomes offset 7 with count 0, which is also where the next CharWriter
    /// byte lands.
    /// </summary>
    public void Flush()
    {
        this.offset += this.count;
        this.count = 0;
    }

    /// <summary>
    /// If the stream is created right here, its restore point is the current state, so nothing
    /// moves.
    /// </summary>
    public void Reset()
    {
        if (this.inputStream == null)
        {
            this.inputStream = new TextSegment6.SegmentStream(this);
        }

        this.inputStream.RestoreState();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.IO.Stream OpenStream()
    {
        if (this.writer == null)
        {
            this.writer = new TextSegment6.CharWriter(this);
        }

        return this.writer;
    }

    /// <summary>
    /// A false flag throws before the writer is created.
    /// </summary>
    public void WriteByte(int value, bool writable)
    {
        if (!writable)
        {
            throw new System.IO.IOException();
        }

        if (this.writer == null)
        {
            this.writer = new TextSegment6.CharWriter(this);
        }

        this.writer.WriteByte(value);
    }

    public DocumentItem CreatePart(bool option, ITransformer3 transformer)
    {
        this.EnsureLexer();
        return this.lexer.ReadObject(option, transformer);
    }

    /// <summary>
    /// When IsEnabled holds, a clone sharing the array is pushed and nothing is parsed. Otherwise
    /// an IOException from building the lexer is reported on the stack, and processing still goes
    /// on through ReaderFactory2.TryProcess.
    /// </summary>
    public override bool Apply(EvalStack stack)
    {
        if (IsEnabled())
        {
            ((ObjectList)stack).Push(this.Clone());
            return true;
        }

        try
        {
            this.EnsureLexer();
        }
        catch (System.IO.IOException)
        {
            DocumentItem.ReportError(stack, new ErrorInfo());
        }

        return ReaderFactory2.TryProcess(stack, this);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName() => StringTable5.Lookup(-845022680);

    public int GetCount()
    {
        return this.count;
    }

    /// <summary>
    /// The index is counted from offset and is not checked against count; only the array bounds can
    /// throw.
    /// </summary>
    public char GetCharAt(int index)
    {
        return this.chars[this.offset + index];
    }

    public void SetCharAt(int index, sbyte value)
    {
        this.SetCharAt(index, (char)value);
    }

    public void SetCharAt(int index, int value)
    {
        this.SetCharAt(index, (char)value);
    }

    public void SetCharAt(int index, char value)
    {
        this.chars[this.offset + index] = value;
    }

    /// <summary>
    /// Overwrites from the start of the window rather than adding at its end, and non-ASCII
    /// characters become '?'. The writes happen before Slice checks the length, so text longer than
    /// count is still written and null is returned.
    /// </summary>
    public TextSegment6 AppendAscii(string text)
    {
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
        for (int i = 0; i < bytes.Length; i++)
        {
            this.SetCharAt(i, bytes[i]);
        }

        return this.Slice(0, bytes.Length);
    }

    /// <summary>
    /// With count 5, Slice(2, 3) covers offset+2 to offset+4 and Slice(3, 3) returns null. The
    /// result shares the array and readOnly but not marked.
    /// </summary>
    public TextSegment6 Slice(int start, int length)
    {
        if (start + length > this.count || start < 0 || start > this.count)
        {
            return null;
        }

        return new TextSegment6(this.chars, this.offset + start, length, this.readOnly);
    }

    /// <summary>
    /// Tail(count) gives an empty segment, and a start beyond count gives null.
    /// </summary>
    public TextSegment6 Tail(int start)
    {
        return this.Slice(start, this.count - start);
    }

    /// <summary>
    /// Ordinal search; the result is relative to the window start, or -1 when the text is not
    /// found.
    /// </summary>
    public int IndexOf(TextSegment6 other)
    {
        string value = other.GetString();
        return this.GetString().IndexOf(value, System.StringComparison.Ordinal);
    }

    /// <summary>
    /// string.CompareTo compares by the current culture, unlike the ordinal IndexOf. An argument of
    /// any other type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj)
    {
        string strB = ((TextSegment6)obj).GetString();
        return this.GetString().CompareTo(strB);
    }

    public override int GetHashCode()
    {
        return this.GetString().GetHashCode();
    }

    /// <summary>
    /// Segments over different arrays or offsets are equal when their windows read the same. A
    /// NamedKey also counts as equal when its Name() matches.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is TextSegment6)
        {
            return this.GetString().Equals(((TextSegment6)obj).GetString());
        }

        return obj is NamedKey && this.GetString().Equals(((NamedKey)obj).Name());
    }

    public bool IsReadOnly()
    {
        return this.readOnly;
    }

    /// <summary>
    /// The clone has its own offset and count, so reads through one do not move the other, but
    /// character changes show in both.
    /// </summary>
    public override object Clone()
    {
        return new TextSegment6(this.chars, this.offset, this.count, this.readOnly, this.marked);
    }

    /// <summary>
    /// Only a new string of the window is passed, so the result cannot reach this array.
    /// </summary>
    public override DocumentItem Copy()
    {
        return new TextSegment6(new string(this.chars, this.offset, this.count), this.readOnly);
    }

    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue(StringTable5.Lookup(-844755475), this.chars, typeof(char[]));
        info.AddValue(StringTable5.Lookup(-844727532), this.offset, typeof(int));
        info.AddValue(StringTable5.Lookup(-844736312), this.count, typeof(int));
        info.AddValue(StringTable5.Lookup(-845023748), this.readOnly, typeof(bool));
    }

    public override string GetKind()
    {
        return this.GetString();
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-844758401) + this.GetString() + StringTable5.Lookup(-844758521);
    }

    public string GetString()
    {
        return new string(this.chars, this.offset, this.count);
    }

    /// <summary>
    /// Setting the flag also passes it up to the parent, which may pass it further.
    /// </summary>
    public void SetMarked(bool value)
    {
        this.marked = value;
        if (this.parent != null)
        {
            this.parent.SetMarked(value);
        }
    }

    public bool IsMarked()
    {
        return this.marked;
    }

    public IFlagHolder2 Parent
    {
        get
        {
            return this.parent;
        }

        set
        {
            this.parent = value;
        }
    }

    /// <summary>
    /// Building the lexer may also create the input stream, which fixes the point that Reset and
    /// Close go back to.
    /// </summary>
    private void EnsureLexer()
    {
        if (this.lexer == null)
        {
            if (this.inputStream == null)
            {
                this.inputStream = new TextSegment6.SegmentStream(this);
            }

            this.lexer = new PostScriptLexer((BufferedStreamBase)this.inputStream, 0);
        }
    }

    /// <summary>
    /// Writes at chars[offset + count], just past the window. Once offset + count reaches the
    /// array length it throws IOException; the array never grows.
    /// </summary>
    internal sealed class CharWriter : BufferedStreamBase
    {
        private readonly TextSegment6 segment;

        public CharWriter(TextSegment6 segment)
        : base(null)
        {
            this.segment = segment;
        }

        public override void WriteByte(int value)
        {
            if (this.segment.offset + this.segment.count >= this.segment.chars.Length)
            {
                throw new IOException();
            }

            this.segment.chars[this.segment.offset + this.segment.count] = (char)(value & 255);
            this.segment.count++;
        }
    }

    /// <summary>
    /// Each read or skip moves the owning segment's offset forward and its count down. The saved
    /// fields hold the pair to go back to.
    /// </summary>
    internal sealed class SegmentStream : PushbackBufferStream
    {
        private readonly TextSegment6 segment;

        internal int savedOffset;

        internal int savedCount;

        public SegmentStream(TextSegment6 segment)
        : base((BufferedStreamBase)null, 1)
        {
            this.segment = segment;
            this.savedOffset = segment.offset;
            this.savedCount = segment.count;
        }

        /// <summary>
        /// Returns 1 for any non-empty window, not the number of bytes left.
        /// </summary>
        public override int HasBytes()
        {
            return (this.segment.count <= 0) ? 0 : 1;
        }

        /// <summary>
        /// Closing rewinds to the saved state, so the segment can be read again afterward.
        /// </summary>
        public override void Close()
        {
            this.RestoreState();
        }

        public override void SetPositionLocked(int position)
        {
            lock (this)
            {
            }
        }

        public override bool CanTimeout()
        {
            return false;
        }

        public override int ReadBufferedByte()
        {
            if (this.segment.count <= 0)
            {
                return -1;
            }

            int value = (int)this.segment.chars[this.segment.offset] & 255;
            this.segment.offset++;
            this.segment.count--;
            return value;
        }

        public int ReadInto(byte[] buffer)
        {
            return this.Read(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Returns -1, not 0, once the window is empty: with 2 bytes left, Read(buf, 0, 5) returns
        /// 2 and the next call returns -1.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                throw new System.NullReferenceException();
            }

            // The check that offset + count is below zero catches an int overflow when both values
            // are large.
            if (offset < 0 || offset > buffer.Length || count < 0 || offset + count > buffer.Length || offset + count < 0)
            {
                throw new System.IndexOutOfRangeException();
            }

            if (count == 0)
            {
                return 0;
            }

            for (int i = 0; i < count; i++)
            {
                int value = this.ReadBufferedByte();
                if (value == -1)
                {
                    return i == 0 ? -1 : i;
                }

                buffer[offset + i] = (byte)value;
            }

            return count;
        }

        /// <summary>
        /// Offset and count are reset together under the stream's lock, the same lock that
        /// SetPositionLocked takes.
        /// </summary>
        public override void RestoreState()
        {
            lock (this)
            {
                this.segment.offset = this.savedOffset;
                this.segment.count = this.savedCount;
            }
        }

        /// <summary>
        /// Position is the absolute index into chars, not a distance into the window, and setting
        /// it leaves count unchanged; a window starting at 4 reports Position 4 before any read.
        /// </summary>
        public override long Position
        {
            get
            {
                return (long)this.segment.offset;
            }

            set
            {
                this.segment.offset = (int)value;
            }
        }

        public override long Length
        {
            get
            {
                return (long)this.segment.count;
            }
        }

        /// <summary>
        /// All or nothing: an amount larger than count moves nothing and returns -1, while an
        /// amount equal to count empties the window.
        /// </summary>
        public override int Skip(int amount)
        {
            int result;
            if (amount > this.segment.count)
            {
                result = -1;
            }
            else
            {
                this.segment.offset += amount;
                this.segment.count -= amount;
                result = amount;
            }

            return result;
        }

        /// <summary>
        /// The value is ignored: the window just grows back by one over the char already there, and
        /// at offset 0 nothing happens.
        /// </summary>
        public override void UnreadByte(int value)
        {
            if (this.segment.offset > 0)
            {
                this.segment.offset--;
                this.segment.count++;
            }
        }

        public override void UnreadBytes(byte[] buffer)
        {
            this.UnreadRange(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// The buffer contents are ignored and the window moves back by length; with offset 3, a
        /// length of 4 throws IOException.
        /// </summary>
        public override void UnreadRange(byte[] buffer, int offset, int length)
        {
            if (length > this.segment.offset)
            {
                throw new IOException();
            }

            this.segment.offset -= length;
            this.segment.count += length;
        }

        public override bool CanRead
        {
            get
            {
                return true;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return true;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }
    }
}
