/*
 * Reads fields of the protocol-buffer style wire encoding from an in-memory byte array, advancing
 * Position as each value is consumed. ReadTag splits a varint tag into a field number and a wire
 * type, and callers choose a typed read or SkipField based on that type. Nested length-delimited
 * messages are bounded by Limit. ApplyLimit saves outer limits on LimitStack, and ReadTag or
 * PopLimit restores them. When the buffer ends early, fixed-width and varint reads rely on the
 * runtime's bounds checks to throw.
 */
using System;

internal sealed class RecordReader4
{
    private readonly int fixed32Size = 4;

    private readonly int fixed64Size = 8;

    private readonly int maxVarint32Size = 5;

    private readonly int maxVarint64Size = 10;

    /// <summary>
    /// Varint skipping stops with a malformed error after this many bytes.
    /// </summary>
    private readonly int maxVarintSkip = 10;

    private byte[] buffer;

    internal int Position;

    /// <summary>
    /// Every ReadTag call returns this same token object, so callers must read its fields before
    /// calling again.
    /// </summary>
    private ParseToken token;

    internal int Limit;

    internal IndexList LimitStack;

    internal RecordReader4(byte[] c, WireOptions e)
    {
        this.buffer = c;
        this.Limit = c.Length;
        this.LimitStack = new IndexList();
        this.token = new ParseToken();
    }

    /// <summary>
    /// Compares against the whole buffer, not the current Limit.
    /// </summary>
    internal bool IsAtEnd()
    {
        return this.Position >= this.buffer.Length;
    }

    internal ParseToken ReadTag()
    {
        // Reaching the limit ends the current message: one saved outer limit is restored, and Kind
        // 0 is returned as the end marker.
        if (this.Position >= this.Limit)
        {
            if (this.LimitStack.GetCount() > 0)
            {
                int c = this.LimitStack.GetCount() - 1;
                this.Limit = this.LimitStack[c];
                this.LimitStack.RemoveAt(c);
            }
            this.token.Kind = 0;
            return this.token;
        }
        else
        {
            int e = this.ReadRawVarint32();
            // The low three bits are the wire type and the rest is the field number, so tag byte
            // 0x0A gives Kind 1 and wire type 2.
            this.token.Kind = e >> 3;
            this.token.Payload = (FormatCode)(e & 7);
            return this.token;
        }
    }

    internal void SkipBytes(int c)
    {
        this.Position += c;
    }

    internal void SkipField(FormatCode c)
    {
        switch (c)
        {
            case FormatCode.VARINT:
                this.SkipVarint();
                break;

            case FormatCode.FIXED32:
                this.Position += this.fixed32Size;
                break;

            case FormatCode.FIXED64:
                this.Position += this.fixed64Size;
                break;

            case FormatCode.LENGTH_DELIMITED:
                // Length-prefixed fields are checked against the remaining bytes before they are
                // skipped.
                int g = this.ReadRawVarint32();
                this.EnsureAvailable(g);
                this.Position += g;
                break;

            default:
                throw WireException.Malformed;
        }
    }

    private void EnsureAvailable(int c)
    {
        // Rejects negative lengths and any length that runs past the buffer end, not past the
        // Limit.
        if (c < 0 || c > this.buffer.Length - this.Position)
        {
            throw WireException.Malformed;
        }
    }

    private void SkipVarint()
    {
        for (int c = 0; c < this.maxVarintSkip; c++)
        {
            // A byte below 128 has no continuation bit and ends the varint.
            if (this.buffer[this.Position++] < 128)
            {
                return;
            }
        }
        throw WireException.Malformed;
    }

    public double ReadDouble()
    {
        double c = BitConverter.ToDouble(this.buffer, this.Position);
        this.Position += 8;
        return c;
    }

    public float ReadFloat()
    {
        float c = BitConverter.ToSingle(this.buffer, this.Position);
        this.Position += 4;
        return c;
    }

    public long ReadInt64()
    {
        return this.ReadRawVarint64();
    }

    public long ReadUInt64()
    {
        return this.ReadRawVarint64();
    }

    public int ReadInt32()
    {
        return this.ReadRawVarint32();
    }

    public long ReadFixed64()
    {
        long c = BitConverter.ToInt64(this.buffer, this.Position);
        this.Position += 8;
        return c;
    }

    public uint ReadFixed32()
    {
        uint c = BitConverter.ToUInt32(this.buffer, this.Position);
        this.Position += 4;
        return c;
    }

    public bool ReadBool()
    {
        return this.ReadRawVarint64() != 0;
    }

    public string ReadString()
    {
        int c = this.ReadRawVarint32();
        this.EnsureAvailable(c);
        byte[] e = new byte[c];
        Array.Copy((Array)this.buffer, this.Position, (Array)e, 0, c);
        this.Position += c;
        // Decodes the bytes as UTF-8 and then removes every occurrence of a string-table string
        // from the result.
        return System.Text.Encoding.UTF8.GetString(e).Replace(StringTable.GetString(-301179142), string.Empty);
    }

    internal byte[] ReadBytes()
    {
        int c = this.ReadRawVarint32();
        this.EnsureAvailable(c);
        byte[] e = new byte[c];
        System.Buffer.BlockCopy(this.buffer, this.Position, e, 0, e.Length);
        this.Position += c;
        return e;
    }

    internal byte[] ReadRawBytes(int c)
    {
        this.EnsureAvailable(c);
        byte[] e = new byte[c];
        System.Buffer.BlockCopy(this.buffer, this.Position, e, 0, e.Length);
        this.Position += c;
        return e;
    }

    public uint ReadUInt32()
    {
        return (uint)(this.ReadRawVarint32());
    }

    internal global::System.Collections.ArrayList ReadPackedUInt32s()
    {
        try
        {
            global::System.Collections.ArrayList c = new global::System.Collections.ArrayList();
            // A packed list starts with its byte length. Values are read until Position reaches
            // the end that length marks, and any exception is rethrown as ArgumentException.
            int e = this.ReadInt32();
            int g = this.Position + e;
            while (this.Position < g)
            {
                c.Add(this.ReadUInt32());
            }
            return c;
        }
        catch (Exception)
        {
            throw new ArgumentException(StringTable.GetString(-301179151));
        }
    }

    internal global::System.Collections.ArrayList ReadPackedInt32s()
    {
        try
        {
            global::System.Collections.ArrayList c = new global::System.Collections.ArrayList();
            int e = this.ReadInt32();
            int g = this.Position + e;
            while (this.Position < g)
            {
                c.Add(this.ReadInt32());
            }
            return c;
        }
        catch (Exception)
        {
            throw new ArgumentException(StringTable.GetString(-301179151));
        }
    }

    internal global::System.Collections.ArrayList ReadPackedInt64s()
    {
        try
        {
            global::System.Collections.ArrayList c = new global::System.Collections.ArrayList();
            int e = this.ReadInt32();
            int g = this.Position + e;
            while (this.Position < g)
            {
                // 64-bit values come from the same raw varint reader that ReadInt64 uses.
                c.Add(this.ReadUInt64());
            }
            return c;
        }
        catch (Exception)
        {
            throw new ArgumentException(StringTable.GetString(-301179151));
        }
    }

    public int ReadEnum()
    {
        return this.ReadRawVarint32();
    }

    public int ReadSFixed32()
    {
        int c = BitConverter.ToInt32(this.buffer, this.Position);
        this.Position += 4;
        return c;
    }

    public long ReadSFixed64()
    {
        long c = BitConverter.ToInt64(this.buffer, this.Position);
        this.Position += 8;
        return c;
    }

    public int ReadSInt32()
    {
        return WireException.DecodeZigZag(this.ReadRawVarint32());
    }

    public long ReadSInt64()
    {
        return WireException.DecodeZigZag(this.ReadRawVarint64());
    }

    internal int ReadLengthAndPush()
    {
        int c = this.ReadRawVarint32();
        this.ApplyLimit(c);
        return c;
    }

    internal void ApplyLimit(int c)
    {
        // Saves the current limit and bounds the next reads; for example, Position 10 and length 5
        // set Limit to 15.
        this.LimitStack.Add(this.Limit);
        this.Limit = this.Position + c;
    }

    internal void PopLimit()
    {
        // Restores only while more than one limit is saved, leaving the bottom entry in place.
        if (this.LimitStack.GetCount() > 1)
        {
             int c = this.LimitStack.GetCount() - 1;
             this.Limit = this.LimitStack[c];
             this.LimitStack.RemoveAt(c);
        }
    }

    internal long ReadRawVarint64()
    {
        long c;
        byte i;
        // Each byte carries seven value bits, least significant group first, so 0xAC 0x02 gives 44
        // + 2·128 = 300.
        c = this.buffer[this.Position++];
        if (c < 128L)
            return c;
        c &= 127L;
        int e = 7;
        do
        {
            i = this.buffer[this.Position++];
            c |= (i & 127L) << e;
            if (i < 128)
                return c;
            e += 7;
        } while (e < 64);
        return c;
    }

    internal int ReadRawVarint32()
    {
        int c;
        byte i;
        // Unrolled form of the same decoding for int. Up to five bytes carry value bits, and bits
        // of the fifth byte beyond the 32-bit range are shifted out.
        c = this.buffer[this.Position++];
        if (c < 128)
            return c;
        int e = c & 127;
        i = this.buffer[this.Position++];
        c = i;
        if (i < 128)
            e |= c << 7;
        else
        {
            e |= (c & 127) << 7;
            c = this.buffer[this.Position++];
            if (c < 128)
                e |= c << 14;
            else
            {
                e |= (c & 127) << 14;
                c = this.buffer[this.Position++];
                if (c < 128)
                    e |= c << 21;
                else
                {
                    e |= (c & 127) << 21;
                    e |= ((c = this.buffer[this.Position++]) & 127) << 28;
                    if (c >= 128)
                    {
                        // Up to five more continuation bytes, as seen in sign-extended negative
                        // values, are consumed and ignored. The value is returned even if the last
                        // of them still has its high bit set.
                        for (int g = 0; g < 5; ++g)
                        {
                            c = this.buffer[this.Position++];
                            if (c < 128)
                                return e;
                        }
                    }
                }
            }
        }
        return e;
    }
}
