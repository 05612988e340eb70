internal partial class IOutputSink : MemberAccessor
{
    /// <summary>
    /// Selects the byte order used by WriteUInt16 and WriteInt32; script hooks can read and set it
    /// under index 542823803.
    /// </summary>
    public bool LittleEndian;

    /// <summary>
    /// Calls the static InitializeState hook, which is empty here.
    /// </summary>
    public IOutputSink()
    {
        InitializeState(this);
    }

    protected static void InitializeState(IOutputSink sink)
    {
    }

    /// <summary>
    /// Checks the range, passes each byte of data from off up to off+len to the single-byte method
    /// in order, and returns len. Example: off 2 and len 3 on a length-5 buffer sends bytes 2, 3
    /// and 4; off 3 and len 3 throws because 6 &gt; 5.
    /// </summary>
    public virtual int Read(ByteBuffer5 buf, int off, int len)
    {
        if (off < 0 || len < 0 || off + len > buf.length)
        {
            throw ExceptionWrapper.Wrap(ErrorCode2.fhzt);
        }

        byte[] data = buf.data;
        int num = len;
        while (num > 0)
        {
            __n173d2b9e214ce0145a707163(data[off]);
            off++;
            num--;
        }

        return len;
    }

    /// <summary>
    /// Calls Read repeatedly over the whole buffer, advancing by each returned count. A zero count
    /// raises an error so the loop cannot stall. With Read as written, one call covers the buffer,
    /// and an empty buffer makes no call.
    /// </summary>
    public virtual void ReadAll(ByteBuffer5 buf)
    {
        int num = buf.length;
        int num2 = 0;
        while (num > 0)
        {
            int num3 = Read(buf, num2, num);
            if (num3 == 0)
            {
                throw ExceptionWrapper.Wrap(ErrorCode2.fhzr);
            }

            num2 += num3;
            num -= num3;
        }
    }

    /// <summary>
    /// Same advancing loop without the zero check, so it ends only if Read returns a positive count
    /// whenever len is positive.
    /// </summary>
    public virtual void Write(ByteBuffer5 buf, int off, int len)
    {
        while (len > 0)
        {
            int num = Read(buf, off, len);
            off += num;
            len -= num;
        }
    }

    public virtual void WriteUInt16(int s)
    {
        // Only values 0 to 65535 are accepted.
        if (s < 0 || s >= 65536)
        {
            throw ExceptionWrapper.Wrap(ErrorCode2.fhzs);
        }

        // With LittleEndian true the high byte goes first: 0x1234 emits 0x12 then 0x34. Otherwise
        // it emits 0x34 then 0x12.
        if (LittleEndian)
        {
            __n173d2b9e214ce0145a707163(s >> 8);
            __n173d2b9e214ce0145a707163(s & 0xFF);
        }
        else
        {
            __n173d2b9e214ce0145a707163(s & 0xFF);
            __n173d2b9e214ce0145a707163(s >> 8);
        }
    }

    public virtual void WriteInt32(int i)
    {
        // The top byte uses an unsigned shift so negative values still give 0 to 255: -1 emits
        // 0xFF four times. With LittleEndian true, 0x01020304 emits 01, 02, 03, 04; otherwise the
        // order is reversed.
        if (LittleEndian)
        {
            __n173d2b9e214ce0145a707163((int)((uint)i >> 24));
            __n173d2b9e214ce0145a707163((i >> 16) & 0xFF);
            __n173d2b9e214ce0145a707163((i >> 8) & 0xFF);
            __n173d2b9e214ce0145a707163(i & 0xFF);
        }
        else
        {
            __n173d2b9e214ce0145a707163(i & 0xFF);
            __n173d2b9e214ce0145a707163((i >> 8) & 0xFF);
            __n173d2b9e214ce0145a707163((i >> 16) & 0xFF);
            __n173d2b9e214ce0145a707163((int)((uint)i >> 24));
        }
    }

    public virtual void WriteString(string str, Encoding2 encoding)
    {
        // The string is converted to a buffer with the given encoding, which may be null when
        // called from script, and the whole buffer is then written.
        ByteBuffer5 buf = ByteBuffer5.FromString(str, encoding);
        Write(buf, 0, buf.length);
    }

    public override object __nccbf0bf152ed9c36c4ffae95(string propertyName, int index, object value, bool noCache)
    {
        // Index 542823803 converts the value and stores it in LittleEndian; any other index goes
        // to the base class.
        if (index == 542823803)
        {
            LittleEndian = ValueConverter2.cqac(value);
            return value;
        }

        return base.__nccbf0bf152ed9c36c4ffae95(propertyName, index, value, noCache);
    }

    public override object GetField(string name, int index, bool getter, bool enumerable, bool configurable)
    {
        // The flag's index returns its value. Each method index returns a PropertyAccessor bound
        // to this object under the same number that InvokeMethod dispatches on.
        return index switch
        {
            542823803 => LittleEndian,
            640252688 => new PropertyAccessor(this, StringTable5.Lookup(-843929186), 640252688),
            772311838 => new PropertyAccessor(this, StringTable5.Lookup(-843929157), 772311838),
            610723709 => new PropertyAccessor(this, StringTable5.Lookup(-843929015), 610723709),
            1390579183 => new PropertyAccessor(this, StringTable5.Lookup(-843929172), 1390579183),
            1348037855 => new PropertyAccessor(this, StringTable5.Lookup(-845013079), 1348037855),
            1381630732 => new PropertyAccessor(this, StringTable5.Lookup(-843929353), 1381630732),
            1238832007 => new PropertyAccessor(this, StringTable5.Lookup(-843928282), 1238832007),
            _ => base.GetField(name, index, getter, enumerable, configurable),
        };
    }

    public override object InvokeMethod(string propertyName, int index, object[] parameters)
    {
        // Operations without a result return null, and Read returns its count. For WriteString a
        // missing second argument becomes a null encoding.
        switch (index)
        {
            case 1390579183:
                WriteInt32(ValueConverter2.cpzl(parameters[0]));
                break;
            case 1348037855:
                ReadAll((ByteBuffer5)parameters[0]);
                break;
            case 640252688:
                WriteString(ValueConverter2.cpzx(parameters[0]), (Encoding2)((parameters.Length > 1) ? parameters[1] : null));
                break;
            case 772311838:
                WriteUInt16(ValueConverter2.cpzl(parameters[0]));
                break;
            case 610723709:
                Write((ByteBuffer5)parameters[0], ValueConverter2.cpzl(parameters[1]), ValueConverter2.cpzl(parameters[2]));
                break;
            case 1381630732:
                return Read((ByteBuffer5)parameters[0], ValueConverter2.cpzl(parameters[1]), ValueConverter2.cpzl(parameters[2]));
            case 1238832007:
                __n173d2b9e214ce0145a707163(ValueConverter2.cpzl(parameters[0]));
                break;
            default:
                return base.InvokeMethod(propertyName, index, parameters);
        }

        return null;
    }

    public override void ListProperties(ElementList3<string> names)
    {
        // One name is added before the base class lists its own.
        names.Add(StringTable5.Lookup(-843929125));
        base.ListProperties(names);
    }
}
