using System;

#nullable disable

/// <summary>
/// Reads integers, strings and raw bytes in either byte order.
/// </summary>
internal class EndianBinaryReader : cso
{
    /// <summary>
    /// Indicates whether the data should be read using big-endian order.
    /// </summary>
    public bool BigEndian;

    /// <summary>
    /// Initializes a new instance of the <see cref="EndianBinaryReader" /> class.
    /// </summary>
    public EndianBinaryReader()
    {
        Initialize(this);
    }

    /// <summary>
    /// Initializes the state of the specified instance.
    /// </summary>
    /// <param name="_this">The <see cref="EndianBinaryReader" /> object to initialize.</param>
    protected static void Initialize(EndianBinaryReader _this)
    {
    }

    /// <summary>
    /// Reads raw byte data.
    /// </summary>
    /// <returns>The number of bytes read.  This may be less than the count
    /// depending on how much data is available.</returns>
    /// <param name="buffer">Buffer.</param>
    /// <param name="offset">Offset.</param>
    /// <param name="count">Count.</param>
    public virtual int Read(TextLayout2 buffer, int offset, int count)
    {
        // num counts the bytes still wanted, so count - num is how many were stored even if
        // reading stops early.
        int num = count;
        byte[] array = buffer.gkto;
        // Negative offsets or counts and ranges past buffer.gktn are rejected before any byte is
        // written.
        if (offset < 0 || count < 0 || offset + count > buffer.gktn)
        {
            throw tro.fazj(ynw.ggrq);
        }
        try
        {
            // Bytes are pulled one per call, so a failure partway leaves the earlier bytes in the
            // buffer.
            while (num > 0)
            {
                array[offset] = (byte)__n2291e02438723885c67c7fa2();
                offset++;
                num--;
            }
        }
        catch (Exception ex)
        {
            // The exception is kept in rfb.endl first. If tro.fazi(ex) yields a miq, the read ends
            // quietly with a partial count; any other exception is rethrown.
            rfb.endl = ex;
            if (!(tro.fazi(ex).__n6bdbd307bcc7411279b5950d() is miq))
            {
                throw;
            }
        }
        // For example, count 10 with a stop after 4 bytes leaves num at 6 and returns 4.
        return count - num;
    }

    /// <summary>
    /// Reads all bytes.
    /// </summary>
    /// <returns>The bytes.</returns>
    public virtual TextLayout2 ReadToEnd(dqg<int> capacity)
    {
        // When capacity has no value (bfbh false), chunks of 16384 bytes are used.
        if (!capacity.bfbh)
        {
            capacity = new dqg<int>(16384, true);
        }
        TextLayout2 buffer = TextLayout2.gktq(capacity.bfbg);
        rbs output = new rbs();
        try
        {
            // This loop has no normal exit. Only an exception the catch accepts ends it with the
            // collected output; any other exception escapes.
            while (true)
            {
                int num = Read(buffer, 0, capacity.bfbg);
                if (num == 0)
                {
                    throw tro.fazj(ynw.ggro);
                }
                // Read is virtual, so an override's result is range-checked before it is used as a
                // copy length.
                if (num < 0 || num > buffer.gktn)
                {
                    throw tro.fazj(ynw.ggrq);
                }
                // Only the first num bytes are copied, because the one buffer is reused for every
                // chunk.
                output.emjp.Write(buffer.gkto, 0, num);
            }
        }
        catch (Exception ex)
        {
            rfb.endl = ex;
            if (!(tro.fazi(ex).__n6bdbd307bcc7411279b5950d() is miq))
            {
                throw;
            }
        }
        return output.__n7740d68bd381c1b3b6df5744();
    }

    /// <summary>
    /// Reads a sequence of count bytes into a specified buffer starting at the specified buffer indicate the index in the array at which to place the first byte read..
    /// </summary>
    /// <param name="buffer">The array to read bytes into.</param>
    /// <param name="offset">The zero-based index in the array to place the first byte read.</param>
    /// <param name="count">The number of bytes to read.</param>
    public virtual void ReadFully(TextLayout2 buffer, int offset, int count)
    {
        // A zero return means no progress, and it throws ggro instead of looping forever.
        while (count > 0)
        {
            int num = Read(buffer, offset, count);
            if (num == 0)
            {
                throw tro.fazj(ynw.ggro);
            }
            offset += num;
            count -= num;
        }
    }

    /// <summary>
    /// The buffer is sized to exactly totalBytes. num is the write offset, and a totalBytes of 0
    /// returns an empty buffer without reading.
    /// </summary>
    public virtual TextLayout2 ReadBytes(int totalBytes)
    {
        TextLayout2 buffer = TextLayout2.gktq(totalBytes);
        int num = 0;
        while (totalBytes > 0)
        {
            int num2 = Read(buffer, num, totalBytes);
            if (num2 == 0)
            {
                throw tro.fazj(ynw.ggro);
            }
            num += num2;
            totalBytes -= num2;
        }
        return buffer;
    }

    /// <summary>
    /// Reads a 16-bit signed integer.
    /// </summary>
    /// <returns>The integer.</returns>
    public virtual int ReadInt16()
    {
        int num = __n2291e02438723885c67c7fa2();
        int num2 = __n2291e02438723885c67c7fa2();
        // Bytes 0x12 then 0x34 give 0x1234 big-endian and 0x3412 little-endian.
        int num3 = (BigEndian ? (num2 | (num << 8)) : (num | (num2 << 8)));
        // Bit 15 set means negative: 0xFFFE is 65534, and 65534 - 65536 gives -2.
        if ((num3 & 0x8000) != 0)
        {
            return num3 - 65536;
        }
        return num3;
    }

    /// <summary>
    /// Reads a 16-bit unsigned integer.
    /// </summary>
    /// <returns>The integer.</returns>
    public virtual int ReadUInt16()
    {
        int num = __n2291e02438723885c67c7fa2();
        int num2 = __n2291e02438723885c67c7fa2();
        if (BigEndian)
        {
            return num2 | (num << 8);
        }
        return num | (num2 << 8);
    }

    /// <summary>
    /// Reads a 32-bit integer.
    /// </summary>
    /// <returns>The integer.</returns>
    public virtual int ReadInt32()
    {
        int num = __n2291e02438723885c67c7fa2();
        int num2 = __n2291e02438723885c67c7fa2();
        int num3 = __n2291e02438723885c67c7fa2();
        int num4 = __n2291e02438723885c67c7fa2();
        if (BigEndian)
        {
            // The top byte shifted by 24 fills bit 31, so the sign comes out right with no
            // adjustment.
            return num4 | (num3 << 8) | (num2 << 16) | (num << 24);
        }
        return num | (num2 << 8) | (num3 << 16) | (num4 << 24);
    }

    /// <summary>
    /// Reads a string.
    /// </summary>
    /// <returns>The string.</returns>
    /// <param name="length">Length.</param>
    public virtual string ReadString(int length, fqd encoding)
    {
        // All length bytes must arrive before decoding, and short data throws ggro.
        TextLayout2 buffer = TextLayout2.gktq(length);
        ReadFully(buffer, 0, length);
        return buffer.__na35f7ac33a82a85b4cfdd3cf(0, length, encoding);
    }

    public override object SetOption(string key, int hashCode, object value, bool clone)
    {
        // This hash is the same one GetMember answers with BigEndian, so setting and getting stay
        // paired.
        if (hashCode == 542823803)
        {
            BigEndian = ssv.euvi(value);
            return value;
        }
        return base.SetOption(key, hashCode, value, clone);
    }

    public override object GetMember(string id, int hashCode, bool isCache, bool clone, bool orig)
    {
        switch (hashCode)
        {
            case 252174360:
                // Each hash gives a mud bound to this reader. The same hashes select the call in
                // the dispatch method below.
                return new mud(this, StringTable2.eqpa(735641473), 252174360);
            case 252173918:
                return new mud(this, StringTable2.eqpa(735641504), 252173918);
            case 243225909:
                return new mud(this, StringTable2.eqpa(735640523), 243225909);
            case 311106773:
                return new mud(this, StringTable2.eqpa(735641521), 311106773);
            case 1269254998:
                return new mud(this, StringTable2.eqpa(734752486), 1269254998);
            case 1309344294:
                return new mud(this, StringTable2.eqpa(735641424), 1309344294);
            case 1763375486:
                return new mud(this, StringTable2.eqpa(735640571), 1763375486);
            case 179047623:
                return new mud(this, StringTable2.eqpa(735641582), 179047623);
            case 46374763:
                return new mud(this, StringTable2.eqpa(735641412), 46374763);
            case 542823803:
                return BigEndian;
            default:
                return base.GetMember(id, hashCode, isCache, clone, orig);
        }
    }

    public override object __n351c891938babf8ccaac68f4(string name, int hashCode, object[] args)
    {
        switch (hashCode)
        {
            case 252174360:
                return ReadInt32();
            case 311106773:
                return ReadUInt16();
            case 1763375486:
                return __n2291e02438723885c67c7fa2();
            case 252173918:
                return ReadInt16();
            case 243225909:
                return Read((TextLayout2)args[0], ssv.euur(args[1]), ssv.euur(args[2]));
            case 1269254998:
                return ReadBytes(ssv.euur(args[0]));
            case 1309344294:
                // ReadFully returns nothing, so this case falls through to the null return.
                ReadFully((TextLayout2)args[0], ssv.euur(args[1]), ssv.euur(args[2]));
                break;
            case 179047623:
                // The encoding argument is optional and becomes null when only a length is passed.
                return ReadString(ssv.euur(args[0]), (fqd)((args.Length > 1) ? args[1] : null));
            case 46374763:
                // With no argument null is converted, and ReadToEnd uses 16384 when the result has
                // bfbh false.
                return ReadToEnd(dqg<object>.bfbj<int>((args.Length == 0) ? null : args[0]));
            default:
                return base.__n351c891938babf8ccaac68f4(name, hashCode, args);
        }
        return null;
    }

    public override void ListMembers(biw<string> map)
    {
        // Own members go in before the base list.
        map.anyo(StringTable2.eqpa(735641458));
        base.ListMembers(map);
    }
}
