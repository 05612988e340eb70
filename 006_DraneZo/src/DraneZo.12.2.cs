/// <summary>
/// Turns names, encoded bytes and document nodes into values and output records. NameResolver2 maps
/// names through lazily built dictionaries held in EncodingTables2. BinaryDataReader2 copies a
/// record payload, plain or split into chunks, from a source stream into a memory buffer. It then
/// decodes big-endian integers, fixed-point numbers and IEEE floats from that buffer and hands the
/// same buffer and tag table to typed sub-readers. ShapeDrawer and ColorWriter append fields in a
/// fixed order to a shared context, and GradientFillWriter gathers gradient nodes and re-encodes an
/// image with blend settings.
/// </summary>
internal sealed class NameResolver2 : ResourceBase
{
    /// <summary>
    /// Returned by MapName both for a null name and for a name that no table key matches.
    /// </summary>
    private static string defaultName=StringTable5.Lookup(-844885327);
    /// <summary>
    /// Resolve later matches the stored name, and for one special name reads attribute text from
    /// the stored action's bnfe member.
    /// </summary>
    public NameResolver2(string name,ActionBase3 action)
    {
        ancq=name;
        anco=action;
        anct=true;
    }
    /// <summary>
    /// fontName is not read. The name is matched exactly, so case counts, against six keys; codes 3
    /// and 4 return the same strings as codes 1 and 2.
    /// </summary>
    public static string MapName(string fontName,string name)
    {
        string key=name;
        // This check has to stay ahead of TryGetValue, because Dictionary throws
        // ArgumentNullException for a null key.
        if (name==null)
        {
            return defaultName;
        }

        // The dictionary is built on the first call and kept in a static field, so every later
        // call reuses it.
        if (EncodingTables2.ZapfCodes==null)
        {
            EncodingTables2.ZapfCodes=new System.Collections.Generic.Dictionary<string, int>(6)
            {
                { StringTable5.Lookup(-844727839), 0 },
                { StringTable5.Lookup(-844736838), 1 },
                { StringTable5.Lookup(-844726658), 2 },
                { StringTable5.Lookup(-844727532), 3 },
                { StringTable5.Lookup(-844711993), 4 },
                { StringTable5.Lookup(-844745423), 5 }
            };
        }

        if (EncodingTables2.ZapfCodes.TryGetValue(key,out int value))
        {
            switch (value)
            {
                case 0:
                    return StringTable5.Lookup(-844727839);
                case 1:
                    return StringTable5.Lookup(-844736838);
                case 2:
                    return StringTable5.Lookup(-844726658);
                case 3:
                    return StringTable5.Lookup(-844736838);
                case 4:
                    return StringTable5.Lookup(-844726658);
                case 5:
                    return StringTable5.Lookup(-844745423);
            }
        }

        return defaultName;
    }
    /// <summary>
    /// The result goes to ancr rather than being returned. Callers read the field after this method
    /// runs.
    /// </summary>
    public override void Resolve()
    {
        ancr=StringTable5.Lookup(-844727532);
        // This comparison uses the name as given, so unlike the table lookup below it is
        // case-sensitive.
        if (ancq.Equals(StringTable5.Lookup(-844740205)))
        {
            ancr=DocumentLoader2.GetAttributeText(anco.bnfe,StringTable5.Lookup(-844738536));
            return;
        }

        // ToLower uses the current culture, so a mixed-case name matches a key only when its
        // lower-case form equals that key.
        string text=ancq.ToLower();
        string item = text;
        if (EncodingTables2.ExpertCodes == null)
        {
            EncodingTables2.ExpertCodes = new System.Collections.Generic.Dictionary<string, int>(8)
            {
                { StringTable5.Lookup(-844727839), 0 },
                { StringTable5.Lookup(-844736838), 1 },
                { StringTable5.Lookup(-844726658), 2 },
                { StringTable5.Lookup(-844727532), 3 },
                { StringTable5.Lookup(-844711993), 4 },
                { StringTable5.Lookup(-844707648), 5 },
                { StringTable5.Lookup(-844707605), 6 },
                { StringTable5.Lookup(-844745423), 7 }
            };
        }

        int value;
        if (EncodingTables2.ExpertCodes.TryGetValue(item, out value))
        {
            switch (value)
            {
                case 0:
                    ancr = StringTable5.Lookup(-844727839);
                    return;
                case 1:
                    ancr = StringTable5.Lookup(-844736838);
                    return;
                case 2:
                    ancr = StringTable5.Lookup(-844726658);
                    return;
                case 3:
                    ancr = StringTable5.Lookup(-844736838);
                    return;
                case 4:
                    ancr = StringTable5.Lookup(-844726658);
                    return;
                case 5:
                    ancr = StringTable5.Lookup(-844736838);
                    return;
                case 6:
                    ancr = StringTable5.Lookup(-844726658);
                    return;
                case 7:
                    ancr = StringTable5.Lookup(-844745423);
                    return;
            }
        }
        // A name missing from the table gets the same string as codes 1, 3 and 5.
        ancr=StringTable5.Lookup(-844736838);
    }
    /// <summary>
    /// Deliberately empty; this resolver needs no setup from the action.
    /// </summary>
    public override void Initialize(ActionBase3 action)
    {
    }
}
/// <summary>
/// Holds one record's payload in a MemoryStream so that reads can check for the end and seek, which
/// the source stream may not allow.
/// </summary>
internal sealed class BinaryDataReader2 : System.IDisposable
{
    /// <summary>
    /// Comes from the record reader's tag table and is passed to every sub-reader created over the
    /// buffer.
    /// </summary>
    private ByteSource2 byteSource;
    private RecordReader recordReader;
    private System.IO.Stream source;
    private System.IO.MemoryStream buffer;
    /// <summary>
    /// The declared payload size; the value 31 marks the chunked form that Decompress reads.
    /// </summary>
    private int length;
    /// <summary>
    /// With decompress false the buffer stays empty until CopyBytes or Decompress fills it.
    /// </summary>
    public BinaryDataReader2(RecordReader reader,System.IO.Stream stream,int size,bool decompress)
    {
        byteSource=reader.GetTagTable();
        recordReader=reader;
        source=stream;
        length=size;
        buffer=new System.IO.MemoryStream();
        if (decompress)
        {
            Decompress();
        }
    }
    public ByteSource2 GetContext()
    {
        return byteSource;
    }
    public bool IsAtEnd()
    {
        return buffer.Position==buffer.Length;
    }
    public System.IO.MemoryStream GetBuffer()
    {
        return buffer;
    }
    public System.IO.Stream GetSource()
    {
        return source;
    }
    /// <summary>
    /// Appends at the end of the buffer and then restores the read position, so reads already in
    /// progress carry on. For example, at position 4 with length 10, copying 3 bytes gives length
    /// 13 and position 4.
    /// </summary>
    public void CopyBytes(int count)
    {
        long position=buffer.Position;
        buffer.Seek(0L,System.IO.SeekOrigin.End);
        for (int i=0; i<count; i++)
        {
            // At end of stream ReadByte returns -1, and the byte cast stores that as 255.
            buffer.WriteByte((byte)source.ReadByte());
        }

        buffer.Seek(position,System.IO.SeekOrigin.Begin);
    }
    /// <summary>
    /// Copies bytes from the source without transforming them. A plain payload is copied in one
    /// run, while a size of 31 makes it read length-prefixed chunks until one has a clear top bit.
    /// </summary>
    public void Decompress()
    {
        int num=length;
        if (num!=31)
        {
            for (int i=0; i<num; i++)
            {
                buffer.WriteByte((byte)source.ReadByte());
            }

            // An odd count is followed by one pad byte, which is skipped so the source stays on a
            // 16-bit boundary.
            if (num%2==1)
            {
                source.ReadByte();
            }
        }
        else
        {
            bool flag=true;
            while (flag)
            {
                num=ReadUInt16BE(source);
                // ReadUInt16BE gives -1 whenever either byte read hits end of stream, since
                // -1<<8|-1 and x<<8|-1 both equal -1. That negative value stops the loop.
                if (num<0)
                {
                    break;
                }

                // A set top bit means more chunks follow, and the low 15 bits are the count. A
                // header of 0x8004 copies 4 bytes and continues; a header of 0x0003 copies 3
                // bytes, skips a pad byte and stops.
                if (num>>15==0)
                {
                    flag=false;
                }
                else
                {
                    num&=32767;
                }

                for (int j=0; j<num; j++)
                {
                    buffer.WriteByte((byte)source.ReadByte());
                }

                if (num%2==1)
                {
                    source.ReadByte();
                }
            }
        }

        // Rewinds so that the first read starts at the first payload byte.
        buffer.Seek(0L,System.IO.SeekOrigin.Begin);
    }
    public DataReader GetDataReader()
    {
        return new DataReader(buffer);
    }
    /// <summary>
    /// Big-endian: the bytes 0x12 0x34 give 0x1234, which is 4660.
    /// </summary>
    public static int ReadUInt16BE(System.IO.Stream stream)
    {
        return stream.ReadByte()<<8|stream.ReadByte();
    }
    public static byte ReadByte(System.IO.Stream stream)
    {
        return (byte)stream.ReadByte();
    }
    /// <summary>
    /// Gives -1 only when the bit at position bits-1 of value is set, and otherwise 1.
    /// </summary>
    private static int GetSign(long value,int bits)
    {
        if (value>>bits-1!=1)
        {
            return 1;
        }

        return -1;
    }
    /// <summary>
    /// Unsigned big-endian read. The bytes 01 02 03 at width 24 give 66051. A width of 32 with the
    /// top bit set comes out negative as an int. Other widths read nothing and return 0.
    /// </summary>
    public static int ReadSizedInt(System.IO.Stream stream,int bits)
    {
        switch (bits)
        {
            case 8:
                break;
            case 16:
                return ReadUInt16BE(stream);
            case 24:
            {
                int result2=ReadUInt16BE(stream)<<8;
                return result2|stream.ReadByte();
            }
            case 32:
            {
                int result=ReadUInt16BE(stream)<<16;
                return result|ReadUInt16BE(stream);
            }
            default:
                return 0;
        }

        return stream.ReadByte();
    }
    /// <summary>
    /// Signed read, where the sign comes from the casts: 0xFF at width 8 becomes (sbyte) -1.
    /// Callers pass GetSign a value masked below the sign bit, so its factor is 1. Unlisted widths
    /// read nothing and return 0.
    /// </summary>
    public static int ReadScaledInt(System.IO.Stream stream,int bits)
    {
        int num=0;
        switch (bits)
        {
            case 8:
                num=stream.ReadByte();
                num=(sbyte)num*GetSign(num&0x7F,8);
                break;
            case 16:
                num=ReadUInt16BE(stream);
                num=(short)num*GetSign(num&0x7FFF,16);
                break;
            case 24:
                num=ReadUInt16BE(stream)<<8;
                num|=stream.ReadByte();
                // Shifting left by 8 and then arithmetically right by 8 copies bit 23 across the
                // top byte, so 0xFFFFFE becomes -2.
                num=(num<<8>>8)*GetSign(num&0x7FFFFF,24);
                break;
            case 32:
                num=ReadUInt16BE(stream)<<16;
                num|=ReadUInt16BE(stream);
                num=num*GetSign(num&0x7FFFFFFF,32);
                break;
        }

        return num;
    }
    /// <summary>
    /// Width 16 reads two bytes as one UTF-16 code unit. Width 8 and any other width read one byte,
    /// which gives a char from U+0000 to U+00FF.
    /// </summary>
    public static char ReadChar(System.IO.Stream stream,int bits)
    {
        if (bits==8)
        {
            return (char)stream.ReadByte();
        }

        if (bits==16)
        {
            return (char)ReadUInt16BE(stream);
        }

        return (char)stream.ReadByte();
    }
    /// <summary>
    /// A signed integer part is followed by an unsigned fraction over 2^16 or 2^32. The words
    /// 0x0001 0x8000 give 1 + 32768/65536 = 1.5. With a negative integer part the fraction is still
    /// added, so 0xFFFF 0x8000 gives -0.5.
    /// </summary>
    public static double ReadFixedPoint(System.IO.Stream stream,int bits)
    {
        int num=0;
        int num2=0;
        int num3=1;
        switch (bits)
        {
            default:
                // Widths other than 32 and 64 read nothing and return 0.
                return num+(double)num2/System.Math.Pow(2.0,num3);
            case 32:
                num=ReadScaledInt(stream,16);
                num2=ReadSizedInt(stream,16);
                num3=16;
                break;
            case 64:
                num=ReadScaledInt(stream,32);
                num2=ReadSizedInt(stream,32);
                num3=32;
                break;
        }

        // The mask turns a 32-bit fraction whose top bit is set back into a positive value:
        // 0x80000000 becomes 2147483648, and divided by 2^32 that is 0.5.
        return num+(double)(num2&0xFFFFFFFFL)/System.Math.Pow(2.0,num3);
    }
    /// <summary>
    /// Splits IEEE 754 bits, read big-endian, into sign, exponent and mantissa, and rebuilds the
    /// value with Math.Pow. For example, 0x3FC00000 has exponent 127 and mantissa 0x400000, so the
    /// result is (1+0.5)*2^0 = 1.5.
    /// </summary>
    public static double ReadFloat(System.IO.Stream stream,int bits)
    {
        long num = default;
        int num2 = default;
        int num3 = 0;
        int raw;
        num = 0L;
        switch (bits)
        {
            case 32:
                raw=ReadUInt16BE(stream);
                num3=raw>>15;
                num2=raw>>7&0xFF;
                // Seven mantissa bits from the first word and sixteen from the second make the
                // 23-bit single-precision mantissa.
                num=(raw&0x7F)<<16|ReadUInt16BE(stream);
                break;
            case 64:
                raw=ReadUInt16BE(stream);
                num3=raw>>15;
                num2=raw>>4&0x7FF;
                // Four bits from the first word plus three more 16-bit words make the 52-bit
                // double-precision mantissa.
                num=(long)(raw&0xF)<<48;
                num|=(long)ReadUInt16BE(stream)<<32;
                num|=(long)ReadUInt16BE(stream)<<16;
                num|=ReadUInt16BE(stream);
                break;
        }

        int num4=((num3==0)?1:(-1));
        double num5=num/System.Math.Pow(2.0,(bits==32)?23:52);
        if (bits==32)
        {
            // An all-ones exponent with a nonzero mantissa gives NaN. With a zero mantissa the
            // result is double.MaxValue or MinValue, chosen by the sign.
            if (num2==255 && num!=0)
            {
                return double.NaN;
            }

            if (num2==255 && num==0)
            {
                if (num3!=0)
                {
                    return double.MinValue;
                }

                return double.MaxValue;
            }

            if (num2==0 && num==0)
            {
                return 0.0;
            }

            if (num2>0 && num2<255)
            {
                return (double)num4*(1.0+num5)*System.Math.Pow(2.0,num2-127);
            }

            // Subnormal numbers have no implicit leading 1 and use the fixed exponent -126; the
            // 64-bit branch uses -1022.
            if (num2==0 && num!=0)
            {
                return (double)num4*num5*System.Math.Pow(2.0,-126.0);
            }

            if (num2==0 && num==0)
            {
                return 0.0;
            }
        }
        else if (bits==64)
        {
            if (num2==2047 && num!=0)
            {
                return double.NaN;
            }

            if (num2==2047 && num==0)
            {
                if (num3!=0)
                {
                    return double.MinValue;
                }

                return double.MaxValue;
            }

            if (num2==0 && num==0)
            {
                return 0.0;
            }

            if (num2>0 && num2<2047)
            {
                return (double)num4*(1.0+num5)*System.Math.Pow(2.0,num2-1023);
            }

            if (num2==0 && num!=0)
            {
                return (double)num4*num5*System.Math.Pow(2.0,-1022.0);
            }

            if (num2==0 && num==0)
            {
                return 0.0;
            }
        }

        // Reached only for widths other than 32 and 64, which read nothing.
        return 1.0;
    }
    /// <summary>
    /// Divides the magnitude by 10 until it is at most 1 and keeps the sign: 125 gives 0.125, -42
    /// gives -0.42, and 1000 stops at exactly 1.0.
    /// </summary>
    private static double ToFraction(long value)
    {
        double num=value;
        bool flag=false;
        if (num<0.0)
        {
            num*=-1.0;
            flag=true;
        }

        while (num>1.0)
        {
            num/=10.0;
        }

        if (flag)
        {
            num*=-1.0;
        }

        return num;
    }
    public byte ReadByte()
    {
        return ReadByte(buffer);
    }
    public char ReadChar()
    {
        return ReadChar(buffer,8);
    }
    /// <summary>
    /// A length byte is followed by that many one-byte chars, so the bytes 03 41 42 43 give "ABC".
    /// </summary>
    public string ReadString()
    {
        int num=ReadLength();
        char[] array=new char[num];
        for (int i=0; i<num; i++)
        {
            array[i]=ReadChar(buffer,8);
        }

        return new string(array);
    }
    /// <summary>
    /// Checks the total buffer length, not the position, so an empty buffer yields an empty string
    /// without reading anything.
    /// </summary>
    private int ReadLength()
    {
        if (buffer.Length==0L)
        {
            return 0;
        }

        return ReadSizedInt(buffer,8);
    }
    /// <summary>
    /// Three sub-readers read in turn from the shared buffer, so this order has to stay. The pairs
    /// (9,23), (12,52), (16,16) and (32,32) choose Single, Double, Fixed32 and Fixed64, and any
    /// other combination keeps Fixed32.
    /// </summary>
    public fjd ReadPlatformId()
    {
        fjd result = fjd.Fixed32;
        int num=ReadHeaderTable().gabb();
        int num2=ReadHeadTable().cpmm();
        int num3=ReadHeadTable().cpmm();
        if (num==0)
        {
            switch (num2)
            {
                case 9:
                    if (num3==23)
                    {
                        result=fjd.Single;
                    }

                    break;
                case 12:
                    if (num3==52)
                    {
                        result=fjd.Double;
                    }

                    break;
            }
        }
        else if (num==1)
        {
            switch (num2)
            {
                case 16:
                    if (num3==16)
                    {
                        result=fjd.Fixed32;
                    }

                    break;
                case 32:
                    if (num3==32)
                    {
                        result=fjd.Fixed64;
                    }

                    break;
            }
        }

        return result;
    }
    public jqy ReadEncodingId()
    {
        jqy result = jqy.Fixed32;
        int num=ReadHeaderTable().gabb();
        int num2=ReadHeadTable().cpmm();
        int num3=ReadHeadTable().cpmm();
        if (num==0)
        {
            switch (num2)
            {
                case 9:
                    if (num3==23)
                    {
                        result=jqy.Single;
                    }

                    break;
                case 12:
                    if (num3==52)
                    {
                        result=jqy.Double;
                    }

                    break;
            }
        }
        else if (num==1)
        {
            switch (num2)
            {
                case 16:
                    if (num3==16)
                    {
                        result=jqy.Fixed32;
                    }

                    break;
                case 32:
                    if (num3==32)
                    {
                        result=jqy.Fixed64;
                    }

                    break;
            }
        }

        return result;
    }
    /// <summary>
    /// The 16-bit header is split into 4, 7 and 5 bits. For example, 0x1234 gives kind 1, code 17
    /// and size 20. Size 31 is the largest 5-bit value, the same value that Decompress treats as
    /// chunked.
    /// </summary>
    public NameBase3 ReadRecord()
    {
        int num=ReadUInt16BE(buffer);
        int kind=num>>12&0xF;
        int code=num>>5&0x7F;
        int size=num&0x1F;
        return recordReader.ReadRecordBody(buffer,kind,code,size);
    }
    /// <summary>
    /// These factory methods wrap the same buffer and tag table, so each new reader starts at the
    /// current buffer position and moves it forward for the next one.
    /// </summary>
    public esn ReadGlyphTable()
    {
        return new esn(buffer,byteSource);
    }
    public ChannelColorReader ReadNameTable()
    {
        return new ChannelColorReader(buffer,byteSource);
    }
    public xst ReadHeaderTable()
    {
        return new xst(buffer,byteSource);
    }
    public ksh ReadHeadTable()
    {
        return new ksh(buffer,byteSource);
    }
    public BitmapRowReader ReadMetricsTable()
    {
        return new BitmapRowReader(buffer,byteSource);
    }
    public qud ReadPoint()
    {
        return new qud(buffer,byteSource);
    }
    public SizeCalculator ReadCoordinate()
    {
        return new SizeCalculator(buffer,byteSource);
    }
    public brh ReadTaggedTable()
    {
        return new brh(buffer,byteSource);
    }
    public StreamValueReader ReadSubset(FontDescriptor font)
    {
        return new StreamValueReader(buffer,byteSource,font);
    }
    /// <summary>
    /// The byte count is the context's fokx() divided by 8, rounded down.
    /// </summary>
    public string ReadFixedString()
    {
        int num=GetContext().fokx()/8;
        System.Text.StringBuilder stringBuilder=new System.Text.StringBuilder();
        for (int i=0; i<num; i++)
        {
            // StringBuilder.Append(byte) appends the number as decimal text, so the bytes 0x41
            // 0x42 produce "6566".
            stringBuilder.Append(ReadByte());
        }

        return stringBuilder.ToString();
    }
    /// <summary>
    /// Keeps reading points until the position reaches the buffer length, so the whole rest of the
    /// buffer is read as points.
    /// </summary>
    public System.Drawing.PointF[] ReadPoints()
    {
        System.Collections.Generic.List<System.Drawing.PointF> list=new System.Collections.Generic.List<System.Drawing.PointF>();
        while (!IsAtEnd())
        {
            list.Add(ReadPoint().eiie());
        }

        return list.ToArray();
    }
    public void Pad()
    {
    }
    public void Dispose()
    {
        DisposeResources(true);
    }
    /// <summary>
    /// Only the buffer is released; the source stream stays with whoever passed it in. A second
    /// call finds the buffer null and does nothing.
    /// </summary>
    protected void DisposeResources(bool disposing)
    {
        if (disposing == true && buffer != null)
        {
            buffer.Dispose();
            buffer = null;
        }
    }
}
internal sealed class ShapeDrawer : ContextHolder4
{
    /// <summary>
    /// Every writer appends to the same context, so the field order here is the record layout:
    /// mode, bounds twice, small fields, brush, pen, path, and finally the kind passed to
    /// record.brki.
    /// </summary>
    public void DrawShape(PathElement element,short mode)
    {
        ger record=new ger(GetContext());
        record.brkh();
        GetContextData().eusg(mode);
        System.Drawing.RectangleF rectangleF=ysn.gght(element);
        // Each bound goes through StreamCopier.beqr in the order Left, Right, Top, Bottom.
        GetContextData().eust(StreamCopier.beqr(rectangleF.Left),StreamCopier.beqr(rectangleF.Right),StreamCopier.beqr(rectangleF.Top),StreamCopier.beqr(rectangleF.Bottom));
        GetContextData().eust(StreamCopier.beqr(rectangleF.Left),StreamCopier.beqr(rectangleF.Right),StreamCopier.beqr(rectangleF.Top),StreamCopier.beqr(rectangleF.Bottom));
        GetContextData().eusl(0,5,false);
        GetContextData().eusl(0,1,false);
        GetContextData().eusl(0,1,false);
        GetContextData().eusl(0,1,false);
        // The element's own brush is used only when it is non-null and jjj.cibc accepts the
        // element; otherwise a ContextBinding over ColorValue6.gpec is used.
        BrushBase3 brush=((element.__n23568f38f78e8f4c538db4ad()!=null && jjj.cibc(element)) ? element.__n23568f38f78e8f4c538db4ad() : new ContextBinding(ColorValue6.gpec));
        tea brushWriter=new tea(GetContext());
        brushWriter.faqb(brush);
        // A missing pen is replaced with a ColorValue6.gped pen of width 1.
        PenSettings pen=((element.__n58e5c020d12bff3e0e512c0a() != null) ? element.__n58e5c020d12bff3e0e512c0a() : new PenSettings(ColorValue6.gped,1f));
        nid penWriter=new nid(GetContext());
        penWriter.dhyd(pen);
        GetContextData().eusl(1,4,false);
        GetContextData().eusl(1,4,false);
        PathBuilder5 pathBuilder=new PathBuilder5(GetContext());
        pathBuilder.WriteClose();
        pathBuilder.WriteLine();
        new ContentVisitor(GetContext()).cwii(element);
        pathBuilder.WriteEmpty();
        // Runs after every other field has gone through the shared context, so the record kind
        // comes last.
        record.brki(tjo.ShapeRecord);
    }
}
internal sealed class ColorWriter : ContextHolder4
{
    /// <summary>
    /// Writes two header fields, then an entry count, then one alpha and color pair per entry.
    /// </summary>
    public void WriteColors(BoundsProvider source)
    {
        GetContextData().eusl(2,2,false);
        GetContextData().eusl(0,2,false);
        // Without a stop array two entries are written: cdhu with alpha 0 and cdhw with alpha 255.
        if (source.cczd() == null)
        {
            GetContextData().eusl(2,4,false);
            WriteColor(source.cdhu(),0);
            WriteColor(source.cdhw(),byte.MaxValue);
            return;
        }

        GetContextData().eusl(source.cczd().Length,4,false);
        for (int i=0; i<source.cczd().Length; i++)
        {
            ColorValue6 color = source.cczd()[i].fmmp();
            // The byte cast truncates, so a stop value of 0.5 gives 127.5 and then 127.
            byte alpha = (byte)(source.cczd()[i].fmmr()*255f);
            WriteColor(color,alpha);
        }
    }
    /// <summary>
    /// The alpha is written before the color, and readers of this layout depend on that order.
    /// </summary>
    private void WriteColor(ColorValue6 color,byte alpha)
    {
        GetContextData().euse((int)alpha);
        GetContextData().eusr(color);
    }
}
internal sealed class ObjectFactory5 : FactoryBase, IFactory2
{
    /// <summary>
    /// Each call returns a new ehn with nothing cached.
    /// </summary>
    public IXPathExpression CreateObject(string expression,DocumentContext context,IXPathNamespaceResolver resolver)
    {
        return new ehn(expression,context,resolver);
    }
    public IXPathNamespaceResolver __nef60f21d04fcef9b84acbebf(Node3 node)
    {
        return new yka(node);
    }
}
internal sealed class ItemReference : ValueBase3
{
    /// <summary>
    /// A value of -1 means no index; ApplyTo ignores -1 and any value outside the array bounds.
    /// </summary>
    private int index=-1;
    public ItemReference()
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844200129);
    }
    public int GetIndex()
    {
        return index;
    }
    public void SetIndex(int value)
    {
        index=value;
    }
    /// <summary>
    /// Drops two leading characters and one trailing character before parsing, so "xy7z" becomes 7.
    /// Text shorter than three characters makes Substring throw, and non-digits make int.Parse
    /// throw. The return value is 0 whatever is parsed.
    /// </summary>
    public override int ParseIndex(string text)
    {
        index=int.Parse(text.Substring(2,text.Length-1-2));
        return 0;
    }
    /// <summary>
    /// The index is passed on only when it lies inside the array, and otherwise nothing happens.
    /// </summary>
    public override void ApplyTo(RenderContext2 context)
    {
        if (index>-1 && index<context.__n99dfdd8e2c56169f37111975().__ndb70e8caaf9924570e1e2a73().__n77590a36b0176a17b6c9ba07().Length)
        {
            context.__n99dfdd8e2c56169f37111975().__ncc18673039bb836c38db1e04(index);
        }
    }
    /// <summary>
    /// Formats the index with the base class helper and substitutes it into a template string taken
    /// from the string table.
    /// </summary>
    public override string ToString()
    {
        string value=__n7504658cfab83d4f65d4ef0a(index,ValueBase3.bmmu);
        return ValueBase3.bmms+StringTable5.Lookup(-844199995).Replace(StringTable5.Lookup(-844751025), value);
    }
}
internal sealed class GradientFillWriter : IRenderer2
{
    private BoundsSource bounds;
    private TitleNode2 linearNode;
    private EmptyNode radialNode;
    private RangeNode4 centerNode;
    private ListNode3 colorsNode;
    /// <summary>
    /// Null or empty element lists leave the image untouched. Otherwise nodes are gathered, the two
    /// colors are set, and the image is re-encoded.
    /// </summary>
    public void Render(ImageAsset image,BoundsSource source,System.Collections.Generic.List<ElementNode2> elements)
    {
        if (!IsEmpty(elements))
        {
            Collect(source,elements);
            ApplyColors(image);
            ApplyBlend(image);
        }
    }
    private static bool IsEmpty(System.Collections.Generic.List<ElementNode2> elements)
    {
        if (elements != null)
        {
            return elements.Count==0;
        }

        return true;
    }
    /// <summary>
    /// All node fields are cleared first so that nothing carries over from an earlier call.
    /// </summary>
    private void Collect(BoundsSource source,System.Collections.Generic.List<ElementNode2> elements)
    {
        bounds=source;
        linearNode=null;
        radialNode=null;
        centerNode=null;
        colorsNode=null;
        // A later node of the same type replaces an earlier one, so the last one in the list is
        // used.
        foreach (ElementNode2 item in elements)
        {
            if (item is TitleNode2)
            {
                linearNode=item as TitleNode2;
                continue;
            }

            if (item is EmptyNode)
            {
                radialNode=item as EmptyNode;
                continue;
            }

            if (item is RangeNode4)
            {
                centerNode=item as RangeNode4;
                continue;
            }

            if (item is ListNode3)
            {
                colorsNode=item as ListNode3;
            }
        }
    }
    private void ApplyColors(ImageAsset image)
    {
        if (colorsNode!=null)
        {
            ColorValue6[] value=new ColorValue6[2]
            {
                BuildColor(colorsNode.bmos()),
                BuildColor(colorsNode.bmou())
            };
            image.elsp(value);
        }
    }
    private ColorValue6 BuildColor(IStyleBuilder builder)
    {
        return builder.Build(bounds.aklp(),bounds.aklq());
    }
    /// <summary>
    /// The format is detected from the current bytes before re-encoding, so the output keeps the
    /// input's format.
    /// </summary>
    private void ApplyBlend(ImageAsset image)
    {
        ImageKind kind=ImageCodec.DetectFormat(image.elsl());
        BlendSettings settings = default;
        using (RasterCanvas canvas=new RasterCanvas(image,true))
        {
            // The canvas is built while the colors set by ApplyColors are still on the image, and
            // elsp(null) runs only after that.
            image.elsp(null);
            BlendSettings blend=CreateBlendSettings();
            settings=blend;
            canvas.fvqq(settings);
            byte[] value=Encode(canvas,kind);
            image.elsm(value);
        }
    }
    /// <summary>
    /// The bytes are copied out before the using block disposes the MemoryStream.
    /// </summary>
    private static byte[] Encode(RasterCanvas canvas,ImageKind kind)
    {
        byte[] result = default;
        using (System.IO.MemoryStream memoryStream=new System.IO.MemoryStream())
        {
            canvas.fvps(memoryStream,kind);
            byte[] result2=StreamCopier.bepz(memoryStream);
            result=result2;
        }

        return result;
    }
    private BlendSettings CreateBlendSettings()
    {
        kmx ke = GetGradientKind();
        float u = GetCenterX();
        float v = GetCenterY();
        return new BlendSettings(ke, u, v);
    }
    /// <summary>
    /// A linear node takes priority over a radial node when both are present.
    /// </summary>
    private kmx GetGradientKind()
    {
        if (linearNode!=null)
        {
            return kmx.linearGradient;
        }

        if (radialNode!=null)
        {
            return kmx.radialGradient;
        }

        return kmx.notSupported;
    }
    private float GetCenterX()
    {
        if (centerNode==null)
        {
            return 0.5f;
        }

        return ToUnit(centerNode.fpes());
    }
    private float GetCenterY()
    {
        if (centerNode==null)
        {
            return 0.5f;
        }

        return ToUnit(centerNode.fpeu());
    }
    /// <summary>
    /// Maps -1..1 onto 0..1: -1 gives 0, 0 gives 0.5 (the same as the default center), and 1 gives
    /// 1.
    /// </summary>
    private static float ToUnit(Dimension dimension)
    {
        float num=(float)dimension.fhmc();
        return (num+1f)/2f;
    }
}
internal sealed class GuidConverter3 : IJsonConverter
{
    private readonly bool jsonCompatible;
    public GuidConverter3(bool compatible)
    {
        jsonCompatible=compatible;
    }
    public bool CanConvert(System.Type type)
    {
        return type==typeof(System.Guid);
    }
    /// <summary>
    /// The cast throws InvalidCastException for anything other than a Guid, which CanConvert is
    /// there to prevent. The scalar is double-quoted when the compatible flag is set, and otherwise
    /// any style is allowed.
    /// </summary>
    public void Write(IElementAcceptor emitter,object value,System.Type type)
    {
        System.Guid guid=(System.Guid)value;
        emitter.__nd099b83acaa350e2c3942213(new TextItem2(Credentials.bprt, DefaultFont.amny, guid.ToString(StringTable5.Lookup(-844728932)), jsonCompatible ? ScalarStyle.DoubleQuoted : ScalarStyle.Any, true, false));
    }
}
