/*
 * Reads a byte source one byte at a time through __n39bc8c1261ceff4548e08509 and builds block
 * reads, 16- and 32-bit integers and strings on it, with BigEndian setting the integer byte order.
 * ReadFully, ReadBuffer and ReadAllBytes loop over ReadBytes and treat a zero count as error fhzr.
 * The overrides at the end expose these readers and BigEndian by numeric id, which GetField and
 * InvokeMethod must keep in step.
 */
using System;

internal partial class ByteStreamReader : MemberAccessor {
    /// <summary>
    /// True puts the most significant byte first; false puts it last. Settable and readable by id
    /// 542823803.
    /// </summary>
    public bool BigEndian;

    public ByteStreamReader() {
        InitializeInstance(this);
    }

    protected static void InitializeInstance(ByteStreamReader a) {
    }

    /// <summary>
    /// Fills c bytes of a starting at b and returns how many were stored. An EndOfData raised while
    /// reading ends the loop early instead of propagating, so asking for 10 bytes with 4 left
    /// leaves d at 6 and returns 10 - 6 = 4, and with none left returns 0.
    /// </summary>
    public virtual int ReadBytes(ByteBuffer5 a, int b, int c) {
        int d = c;
        byte[] e = a.data;
        // Checks the whole range before consuming any byte.
        if (b < 0 || (c < 0 || b + c > a.length)) {
            throw ( System.Exception ) ExceptionWrapper. Wrap (ErrorCode2 . fhzt );
        }
        try {
            while (d > 0) {
                e[b] = (byte) __n39bc8c1261ceff4548e08509();
                int g = b + 1 ;
                d--;
                b = g;
            }
        } catch (System.Exception f) {
            ExceptionCapture.LastException = f;
            if (!( ExceptionWrapper. FromObject (f).GetExceptionObject()   is EndOfData)) {
                throw;
            }
        }
        return c - d;
    }

    /// <summary>
    /// Collects the rest of the source in chunks of a.ctdp bytes. The loop has no normal exit: it
    /// ends only through an exception, and the gathered bytes are returned only when that
    /// exception's object is EndOfData; any other exception propagates.
    /// </summary>
    public virtual ByteBuffer5 ReadAllBytes(Tolerance<int> a) {
        int d = default ;
        // When the argument's ctdq is false, the chunk size falls back to 16384.
        if (! a.ctdq ) {
            a = new Tolerance<int> (16384,  true );
        }
        ByteBuffer5 b = ByteBuffer5.CreateEmpty(a.ctdp);
        MemoryBufferWriter c = new MemoryBufferWriter ( );
        try {
            while (true) {
                int f = ReadBytes(b, 0, a.ctdp);
                d = f;
                if (d == 0) {
                    throw ( System.Exception ) ExceptionWrapper. Wrap (ErrorCode2 . fhzr );
                }
                if (d < 0 || d > b.length) {
                    throw ( System.Exception ) ExceptionWrapper. Wrap (ErrorCode2 . fhzt );
                }
                c.ContentStream.Write(b.data, 0, d);
            }
        } catch (System.Exception e) {
            ExceptionCapture.LastException = e;
            if (!( ExceptionWrapper. FromObject (e).GetExceptionObject()   is EndOfData)) {
                throw;
            }
        }
        return c.TakeBytes();
    }

    /// <summary>
    /// Keeps calling ReadBytes, advancing the offset by each partial count, until c bytes are
    /// stored; a read of 0 means the source ran out first and throws fhzr.
    /// </summary>
    public virtual void ReadFully(ByteBuffer5 a, int b, int c) {
        int d;
        for (; c > 0; c -= d) {
            d = ReadBytes(a, b, c);
            if (d == 0) {
                throw ( System.Exception ) ExceptionWrapper. Wrap (ErrorCode2 . fhzr );
            }
            b += d;
        }
    }

    /// <summary>
    /// Same loop as ReadFully, but into a fresh buffer of exactly a bytes, which is returned once
    /// full.
    /// </summary>
    public virtual ByteBuffer5 ReadBuffer(int a) {
        ByteBuffer5 b = ByteBuffer5.CreateEmpty(a);
        int c = 0;
        while (a > 0) {
            int d = ReadBytes(b, c, a);
            if (d == 0) {
                throw ( System.Exception ) ExceptionWrapper. Wrap (ErrorCode2 . fhzr );
            }
            c += d;
            a -= d;
        }
        return b;
    }

    public virtual int ReadInt16() {
        int a = __n39bc8c1261ceff4548e08509();
        int b = __n39bc8c1261ceff4548e08509();
        // Worked example: bytes 0xFF then 0xFE in big-endian order give 0xFFFE = 65534; bit 15 is
        // set, so 65534 - 65536 = -2 is returned.
        int c = BigEndian ? b | a << 8 : a | b << 8;
        if ((c & 32768) != 0) {
            return c - 65536;
        }
        return c;
    }

    public virtual int ReadUInt16() {
        int a = __n39bc8c1261ceff4548e08509();
        int b = __n39bc8c1261ceff4548e08509();
        if (BigEndian) {
            return b | a << 8;
        }
        return a | b << 8;
    }

    public virtual int ReadInt32() {
        int a = __n39bc8c1261ceff4548e08509();
        int b = __n39bc8c1261ceff4548e08509();
        int c = __n39bc8c1261ceff4548e08509();
        int d = __n39bc8c1261ceff4548e08509();
        // The first or last byte read, depending on order, is shifted by 24, so a value of 0x80 or
        // above there sets the int's sign bit and the result is negative without a separate sign
        // step.
        if (BigEndian) {
            return d | c << 8 | b << 16 | a << 24;
        }
        return a | b << 8 | c << 16 | d << 24;
    }

    /// <summary>
    /// Reads exactly a bytes through ReadFully, so a short source throws instead of decoding a
    /// partial string, then decodes them with b.
    /// </summary>
    public virtual string ReadString(int a, Encoding2 b) {
        ByteBuffer5 c = ByteBuffer5.CreateEmpty(a);
        ReadFully(c, 0, a);
        return c.DecodeString(0, a, b);
    }

    public override object __nccbf0bf152ed9c36c4ffae95(string a, int b, object c, bool d) {
        int e = b;
        if (e == 542823803) {
            BigEndian = ValueConverter2.cqac(c);
            return c;
        }
        return base. __nccbf0bf152ed9c36c4ffae95 ( a,  b,  c,  d );
    }

    /// <summary>
    /// Reader method ids yield a PropertyAccessor bound to this instance and carrying the same id
    /// that InvokeMethod dispatches on; id 542823803 returns BigEndian's current value.
    /// </summary>
    public override object GetField(string a, int b, bool c, bool d, bool e) {
        int f = b;
        if (f <= 252174360) {
            switch (f) {
            case 46374763:
                return new PropertyAccessor( this,  StringTable5.Lookup( -843929143), 46374763);
            case 179047623:
                return new PropertyAccessor( this,  StringTable5.Lookup( -843929217), 179047623);
            case 243225909:
                return new PropertyAccessor( this,  StringTable5.Lookup( -843928217), 243225909);
            case 252173918:
                return new PropertyAccessor( this,  StringTable5.Lookup( -843929299), 252173918);
            case 252174360:
                return new PropertyAccessor( this,  StringTable5.Lookup( -843929330), 252174360);
            }
        }
        else {
            switch (f) {
            case 311106773:
                return new PropertyAccessor( this,  StringTable5.Lookup( -843929314), 311106773);
            case 1269254998:
                return new PropertyAccessor( this,  StringTable5.Lookup( -845022312), 1269254998);
            case 1309344294:
                return new PropertyAccessor( this,  StringTable5.Lookup( -843929283), 1309344294);
            case 1763375486:
                return new PropertyAccessor( this,  StringTable5.Lookup( -843928201), 1763375486);
            case 542823803:
                return BigEndian;
            }
        }
        return base. GetField ( a,  b,  c,  d,  e );
    }

    /// <summary>
    /// Unpacks the argument array for the reader matching the id. ReadAllBytes and ReadString
    /// accept a missing trailing argument and pass null in its place; ReadFully returns null
    /// because it has no result.
    /// </summary>
    public override object InvokeMethod(string a, int b, object[] c) {
        int d = b;
        if (d <= 252173918) {
            switch (d) {
            case 46374763:
                return ReadAllBytes(Tolerance<object>.ctds<int>( c.Length > 0 ? c[0] : null));
            case 179047623:
                return ReadString(ValueConverter2.cpzl(c[0]),  (Encoding2)(c.Length > 1 ? c[1] : null) );
            case 243225909:
                return ReadBytes((ByteBuffer5)c[0], ValueConverter2.cpzl(c[1]), ValueConverter2.cpzl(c[2]));
            case 252173918:
                return ReadInt16();
            default: break;
            }
        }
        else {
            switch (d) {
            case 252174360:
                return ReadInt32();
            case 311106773:
                return ReadUInt16();
            case 1269254998:
                return ReadBuffer(ValueConverter2.cpzl(c[0]));
            case 1309344294:
                ReadFully(( ByteBuffer5 )c[0], ValueConverter2.cpzl(c[1]), ValueConverter2.cpzl(c[2]));
                return null;
            case 1763375486:
                return __n39bc8c1261ceff4548e08509();
            default: break;
            }
        }
        return base. InvokeMethod ( a,  b,  c );
    }

    public override void ListProperties(ElementList3<string> a) {
        a.Add(StringTable5.Lookup( -843929125));
        base. ListProperties (a);
    }
}
