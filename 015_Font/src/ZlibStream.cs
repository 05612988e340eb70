/*
 * Holds the shared input and output cursors for zlib-style compression and forwards the work to
 * either a DeflateState or an InflateState. Each init method throws if the other engine already
 * exists. Callers fill InputBuffer/NextIn/AvailIn and OutputBuffer/NextOut/AvailOut, then call an
 * init method, then Inflate or Deflate, then the matching End method. FlushPending and ReadInput
 * move bytes between the deflate state's buffers and the caller's buffers, updating the cursors,
 * the totals and the checksum.
 */
using System.Runtime.InteropServices;
[ClassInterface(ClassInterfaceType.AutoDispatch)]
[ComVisible(true)]
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000D")]
sealed class ZlibStream
{
    public byte[] InputBuffer;
    public int NextIn;
    public int AvailIn;
    public long TotalIn;
    public byte[] OutputBuffer;
    public int NextOut;
    public int AvailOut;
    public long TotalOut;
    public string Message;
    internal DeflateState Deflater;
    internal InflateState Inflater;
    internal uint Checksum;
    public CompressionOptions Strategy;
    public ByteSource CompressionLevel = ByteSource.Default;
    /// <summary>
    /// 15 is the largest zlib window size, 2^15 = 32768 bytes.
    /// </summary>
    public int WindowBits = 15;
    public ZlibStream()
    {
    }
    /// <summary>
    /// Init failures show up as a nonzero return and are turned into a ZlibException here.
    /// </summary>
    public ZlibStream(CodecMode a)
    {
        if (a == CodecMode.Compress)
        {
            if (InitializeDeflate() != 0)
                throw new ZlibException(StringDecoder.GetString(1905175267));
        }
        else if (a == CodecMode.Decompress)
        {
            if (InitializeInflate() != 0)
                throw new ZlibException(StringDecoder.GetString(1905175300));
        }
        else
        {
            throw new ZlibException(StringDecoder.GetString(1905175337));
        }
    }
    public int GetChecksum()
    {
        int x = (int)Checksum;
        return x;
    }
    public int InitializeInflate()
    {
        int x = InitializeInflate(WindowBits);
        return x;
    }
    public int InitializeInflate(bool a)
    {
        int x = InitializeInflate(WindowBits, a);
        return x;
    }
    public int InitializeInflate(int a)
    {
        WindowBits = a;
        int x = InitializeInflate(a, true);
        return x;
    }
    public int InitializeInflate(int a, bool b)
    {
        WindowBits = a;
        if (Deflater != null)
            throw new ZlibException(StringDecoder.GetString(1905175369));
        Inflater = new InflateState(b);
        return Inflater.eli(this, a);
    }
    public int Inflate(FlushMode a)
    {
        if (Inflater == null)
            throw new ZlibException(StringDecoder.GetString(1905175451));
        int x = Inflater.elj(a);
        return x;
    }
    /// <summary>
    /// Dropping the inflate state lets a later init of either kind succeed.
    /// </summary>
    public int EndInflate()
    {
        if (Inflater == null)
            throw new ZlibException(StringDecoder.GetString(1905175451));
        int result = Inflater.elh();
        Inflater = null;
        return result;
    }
    public int GetInflateStatus()
    {
        if (Inflater == null)
            throw new ZlibException(StringDecoder.GetString(1905175451));
        int x = Inflater.ell();
        return x;
    }
    public int InitializeDeflate()
    {
        int x = InitializeDeflater(true);
        return x;
    }
    public int InitializeDeflate(ByteSource a)
    {
        CompressionLevel = a;
        int x = InitializeDeflater(true);
        return x;
    }
    public int InitializeDeflate(ByteSource a, bool b)
    {
        CompressionLevel = a;
        int x = InitializeDeflater(b);
        return x;
    }
    public int InitializeDeflate(ByteSource a, int b)
    {
        CompressionLevel = a;
        WindowBits = b;
        int x = InitializeDeflater(true);
        return x;
    }
    public int InitializeDeflate(ByteSource a, int b, bool c)
    {
        CompressionLevel = a;
        WindowBits = b;
        int x = InitializeDeflater(c);
        return x;
    }
    private int InitializeDeflater(bool a)
    {
        if (Inflater != null)
            throw new ZlibException(StringDecoder.GetString(1905175475));
        Deflater = new DeflateState();
        Deflater.hnu(a);
        int x = Deflater.hnv(this, CompressionLevel, WindowBits, Strategy);
        return x;
    }
    public int Deflate(FlushMode a)
    {
        if (Deflater == null)
            throw new ZlibException(StringDecoder.GetString(1905175549));
        int x = Deflater.hob(a);
        return x;
    }
    /// <summary>
    /// Only drops the deflate state; the return is always 0.
    /// </summary>
    public int EndDeflate()
    {
        if (Deflater == null)
            throw new ZlibException(StringDecoder.GetString(1905175549));
        Deflater = null;
        return 0;
    }
    public void ResetDeflate()
    {
        if (Deflater == null)
            throw new ZlibException(StringDecoder.GetString(1905175549));
        this.Deflater.hnw();
    }
    public int DeflateParams(ByteSource a, CompressionOptions b)
    {
        if (this.Deflater == null)
            throw new ZlibException(StringDecoder.GetString(1905175549));
        int result = Deflater.hnz(a, b);
        return result;
    }
    /// <summary>
    /// Goes to whichever engine is active, inflate first; with neither active it throws.
    /// </summary>
    public int SetDictionary(byte[] a)
    {
        if (this.Inflater != null)
        {
            int x = Inflater.elk(a);
            return x;
        }
        else if (Deflater != null)
        {
            int y = Deflater.hoa(a);
            return y;
        }
        else
        {
            throw new ZlibException(StringDecoder.GetString(1905175573));
        }
    }
    /// <summary>
    /// Copies the smaller of the pending count (hkv) and AvailOut from hkt at offset hku. For
    /// example, 100 pending with 40 free copies 40, leaving 60 pending and hku advanced by 40. Once
    /// nothing is pending, hku returns to 0.
    /// </summary>
    internal void FlushPending()
    {
        int total = Deflater.hkv;
        if (total > AvailOut)
            total = AvailOut;
        if (total == 0)
            return;
        if (Deflater.hkt.Length <= Deflater.hku || OutputBuffer.Length <= NextOut || Deflater.hkt.Length < Deflater.hku + total || OutputBuffer.Length < NextOut + total)
            throw new ZlibException(string.Format(StringDecoder.GetString(1905175608), Deflater.hkt.Length, Deflater.hkv));
        System.Array.Copy(Deflater.hkt, Deflater.hku, OutputBuffer, NextOut, total);
        NextOut = NextOut + total;
        Deflater.hku = Deflater.hku + total;
        this.TotalOut = TotalOut + total;
        AvailOut = AvailOut - total;
        Deflater.hkv = Deflater.hkv - total;
        if (Deflater.hkv == 0)
        {
            Deflater.hku = 0;
        }
    }
    /// <summary>
    /// Copies up to c bytes from InputBuffer into a at b and returns the count, which is 0 when
    /// either side is empty. For example, AvailIn=10 and c=4 copies 4 and leaves AvailIn at 6. The
    /// checksum covers these bytes only when hnt() is true, and Deflater must be set.
    /// </summary>
    internal int ReadInput(byte[] a, int b, int c)
    {
        int total = AvailIn;
        if (total > c)
            total = c;
        if (total == 0)
            return 0;
        AvailIn = AvailIn - total;
        if (this.Deflater.hnt())
            Checksum = ChecksumHelper.gcm(Checksum, InputBuffer, NextIn, total);
        // Do the copy
        System.Array.Copy(InputBuffer, NextIn, a, b, total);
        // Increase buffer positions
        NextIn = NextIn + total;
        this.TotalIn = TotalIn + total;
        return total;
    }
}
