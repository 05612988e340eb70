/*
 * Contains a SHA-1 engine that gathers input into big-endian 32-bit words and compresses each
 * 16-word block. It also has a read-only holder for two byte arrays, a flag, a PixelKind and an
 * int, a writer that emits an annotation as one XML element with its fields in a fixed order, and
 * a parser that splits a byte array into BlockSegment records. Bytes go into the hasher through
 * AddByte or AddBytes, and ComputeHash then pads, writes the 20-byte digest and resets the hasher
 * for reuse. RecordListParser does all of its parsing inside its constructor.
 */
using System;
/// <summary>
/// Incremental SHA-1, with the running digest kept in h1 to h5.
/// </summary>
internal sealed class Sha1Hasher2
{
    /// <summary>
    /// Holds up to 3 bytes of an incomplete word between calls; bufferOff counts them, and the
    /// fourth byte flushes the word into X.
    /// </summary>
    private byte[] buffer;
    private int bufferOff;
    /// <summary>
    /// Total input bytes so far, used for the length that Finish appends.
    /// </summary>
    private long byteCount;
    private uint h1;
    private uint h2;
    private uint h3;
    private uint h4;
    private uint h5;
    /// <summary>
    /// Number of words of the current block already in X; reaching 16 triggers ProcessBlock.
    /// </summary>
    private int xBufOff;
    /// <summary>
    /// Message schedule: words 0 to 15 are the block, and 16 to 79 are expanded in ProcessBlock.
    /// </summary>
    private uint[] X = new uint[80];
    public Sha1Hasher2()
    {
        buffer = new byte[4];
        this.Reset();
    }
    /// <summary>
    /// Copy constructor. X already exists from its field initializer and CopyState allocates a new
    /// buffer, so the copy and the source change independently afterwards.
    /// </summary>
    public Sha1Hasher2(Sha1Hasher2 t)
    {
        this.CopyState(t);
    }
    public void AddByte(byte input)
    {
        buffer[bufferOff++] = input;
        if (bufferOff == buffer.Length)
        {
            this.AddWord(buffer, 0);
            bufferOff = 0;
        }
        byteCount++;
    }
    /// <summary>
    /// Completes any partial word first, then feeds whole 4-byte words straight from input, then
    /// stages the leftover bytes. Example: for 10 bytes with 2 already staged, 2 bytes complete a
    /// word and the limit is ((10 - 2) &amp; ~3) + 2 = 10, so two direct words follow and nothing
    /// is left over. A negative length counts as 0.
    /// </summary>
    public void AddBytes(byte[] input, int inOff, int length)
    {
        length = System.Math.Max(0, length);
        int i = 0;
        if (bufferOff != 0)
        {
            while (i < length)
            {
                buffer[bufferOff++] = input[inOff + i++];
                if (bufferOff == 4)
                {
                    this.AddWord(buffer, 0);
                    bufferOff = 0;
                    break;
                }
            }
        }
        for (int limit = ((length - i) & ~3) + i; i < limit; i += 4)
        {
            this.AddWord(input, inOff + i);
        }
        while (i < length)
        {
            buffer[bufferOff++] = input[inOff + i++];
        }
        byteCount += (long)length;
    }
    /// <summary>
    /// Appends 0x80 and then zero bytes up to the next word boundary, followed by the 64-bit bit
    /// count in words 14 and 15. The rest of the block is zero because X is cleared after every
    /// ProcessBlock. The bit count is read before the padding bytes raise byteCount.
    /// </summary>
    public void Finish()
    {
        long bitLength = (byteCount << 3);
        this.AddByte(((byte)128));
        while (bufferOff != 0)
        {
            this.AddByte(((byte)0));
        }
        this.WriteLength(bitLength);
        this.ProcessBlock();
    }
    public int GetBlockSize()
    {
        return 64;
    }
    private void CopyState(Sha1Hasher2 t)
    {
        buffer = new byte[t.buffer.Length];
        System.Buffer.BlockCopy(t.buffer, 0, buffer, 0, t.buffer.Length);
        bufferOff = t.bufferOff;
        byteCount = t.byteCount;
        h1 = t.h1;
        h2 = t.h2;
        h3 = t.h3;
        h4 = t.h4;
        h5 = t.h5;
        System.Array.Copy(t.X, 0, X, 0, t.X.Length);
        xBufOff = t.xBufOff;
    }
    public int GetHashSize()
    {
        return 20;
    }
    public void AddWord(byte[] input, int inOff)
    {
        X[xBufOff] = ReadUInt32BigEndian(input, inOff);
        if ((++xBufOff) == 16)
        {
            this.ProcessBlock();
        }
    }
    /// <summary>
    /// When word 14 is already taken (xBufOff 15), the current block is processed first, so the
    /// length lands in a fresh, zeroed block.
    /// </summary>
    public void WriteLength(long pos)
    {
        if (xBufOff > 14)
        {
            this.ProcessBlock();
        }
        X[14] = (uint)(pos >> 32);
        X[15] = (uint)(pos);
    }
    /// <summary>
    /// Finishes, writes h1 to h5 big-endian into 20 bytes at outOff, and resets so the instance can
    /// hash a new message. output must have 20 bytes available from outOff.
    /// </summary>
    public int ComputeHash(byte[] output, int outOff)
    {
        this.Finish();
        WriteUInt32BigEndian(h1, output, outOff);
        WriteUInt32BigEndian(h2, output, outOff + 4);
        WriteUInt32BigEndian(h3, output, outOff + 8);
        WriteUInt32BigEndian(h4, output, outOff + 12);
        WriteUInt32BigEndian(h5, output, outOff + 16);
        this.Reset();
        return 20;
    }
    /// <summary>
    /// Loads the standard SHA-1 initial values and clears all buffered input and schedule words.
    /// </summary>
    public void Reset()
    {
        byteCount = 0;
        bufferOff = 0;
        System.Array.Clear(buffer, 0, buffer.Length);
        h1 = unchecked(((uint)0x67452301));
        h2 = unchecked(((uint)0xefcdab89));
        h3 = unchecked(((uint)0x98badcfe));
        h4 = unchecked(((uint)0x10325476));
        h5 = unchecked(((uint)0xc3d2e1f0));
        xBufOff = 0;
        System.Array.Clear(X, 0, X.Length);
    }
    private static uint Choose(uint x, uint y, uint z)
    {
        return ((x & y) | (~x & z));
    }
    private static uint Parity(uint x, uint y, uint z)
    {
        return (x ^ y ^ z);
    }
    private static uint Majority(uint x, uint y, uint z)
    {
        return ((x & y) | (x & z) | (y & z));
    }
    /// <summary>
    /// Expands the schedule with a one-bit left rotation, then runs 80 steps in four groups of 20,
    /// each group with its own function and constant. Each loop pass does five steps and rotates
    /// the roles of a to e instead of shifting the variables. The results are added into h1 to h5,
    /// and words 0 to 15 are cleared because Finish depends on them being zero.
    /// </summary>
    private void ProcessBlock()
    {
        uint a;
        uint b;
        uint c;
        uint d;
        uint e;
        int i;
        int j;
        for (i = 16; i < 80; i++)
        {
            uint t = X[i - 3] ^ X[i - 8] ^ X[i - 14] ^ X[i - 16];
            X[i] = ((t << 1) | (t >> 31));
        }
        a = h1;
        b = h2;
        c = h3;
        d = h4;
        e = h5;
        int idx = (0);
        for (j = 0; j < 4; j++)
        {
            e += ((a << 5) | (a >> 27)) + Choose(b, c, d) + X[idx++] + unchecked(((uint)0x5a827999));
            b = ((b << 30) | (b >> 2));
            d += ((e << 5) | (e >> 27)) + Choose(a, b, c) + X[idx++] + unchecked(((uint)0x5a827999));
            a = ((a << 30) | (a >> 2));
            c += ((d << 5) | (d >> 27)) + Choose(e, a, b) + X[idx++] + unchecked(((uint)0x5a827999));
            e = ((e << 30) | (e >> 2));
            b += ((c << 5) | (c >> 27)) + Choose(d, e, a) + X[idx++] + unchecked(((uint)0x5a827999));
            d = ((d << 30) | (d >> 2));
            a += ((b << 5) | (b >> 27)) + Choose(c, d, e) + X[idx++] + unchecked(((uint)0x5a827999));
            c = ((c << 30) | (c >> 2));
        }
        for (j = 0; j < 4; j++)
        {
            e += ((a << 5) | (a >> 27)) + Parity(b, c, d) + X[idx++] + unchecked(((uint)0x6ed9eba1));
            b = ((b << 30) | (b >> 2));
            d += ((e << 5) | (e >> 27)) + Parity(a, b, c) + X[idx++] + unchecked(((uint)0x6ed9eba1));
            a = ((a << 30) | (a >> 2));
            c += ((d << 5) | (d >> 27)) + Parity(e, a, b) + X[idx++] + unchecked(((uint)0x6ed9eba1));
            e = ((e << 30) | (e >> 2));
            b += ((c << 5) | (c >> 27)) + Parity(d, e, a) + X[idx++] + unchecked(((uint)0x6ed9eba1));
            d = ((d << 30) | (d >> 2));
            a += ((b << 5) | (b >> 27)) + Parity(c, d, e) + X[idx++] + unchecked(((uint)0x6ed9eba1));
            c = ((c << 30) | (c >> 2));
        }
        for (j = 0; j < 4; j++)
        {
            e += ((a << 5) | (a >> 27)) + Majority(b, c, d) + X[idx++] + unchecked(((uint)0x8f1bbcdc));
            b = ((b << 30) | (b >> 2));
            d += ((e << 5) | (e >> 27)) + Majority(a, b, c) + X[idx++] + unchecked(((uint)0x8f1bbcdc));
            a = ((a << 30) | (a >> 2));
            c += ((d << 5) | (d >> 27)) + Majority(e, a, b) + X[idx++] + unchecked(((uint)0x8f1bbcdc));
            e = ((e << 30) | (e >> 2));
            b += ((c << 5) | (c >> 27)) + Majority(d, e, a) + X[idx++] + unchecked(((uint)0x8f1bbcdc));
            d = ((d << 30) | (d >> 2));
            a += ((b << 5) | (b >> 27)) + Majority(c, d, e) + X[idx++] + unchecked(((uint)0x8f1bbcdc));
            c = ((c << 30) | (c >> 2));
        }
        for (j = 0; j < 4; j++)
        {
            e += ((a << 5) | (a >> 27)) + Parity(b, c, d) + X[idx++] + unchecked(((uint)0xca62c1d6));
            b = ((b << 30) | (b >> 2));
            d += ((e << 5) | (e >> 27)) + Parity(a, b, c) + X[idx++] + unchecked(((uint)0xca62c1d6));
            a = ((a << 30) | (a >> 2));
            c += ((d << 5) | (d >> 27)) + Parity(e, a, b) + X[idx++] + unchecked(((uint)0xca62c1d6));
            e = ((e << 30) | (e >> 2));
            b += ((c << 5) | (c >> 27)) + Parity(d, e, a) + X[idx++] + unchecked(((uint)0xca62c1d6));
            d = ((d << 30) | (d >> 2));
            a += ((b << 5) | (b >> 27)) + Parity(c, d, e) + X[idx++] + unchecked(((uint)0xca62c1d6));
            c = ((c << 30) | (c >> 2));
        }
        h1 += a;
        h2 += b;
        h3 += c;
        h4 += d;
        h5 += e;
        xBufOff = 0;
        System.Array.Clear(X, 0, 16);
    }
    /// <summary>
    /// Writes most significant byte first; ReadUInt32BigEndian below reads in the same order.
    /// </summary>
    private static void WriteUInt32BigEndian(uint word, byte[] outBytes, int outOff)
    {
        outBytes[outOff] = (byte)(word >> 24);
        outBytes[outOff + 1] = (byte)(word >> 16);
        outBytes[outOff + 2] = (byte)(word >> 8);
        outBytes[outOff + 3] = (byte)word;
    }
    private static uint ReadUInt32BigEndian(byte[] inBytes, int inOff)
    {
        return ((uint)inBytes[inOff] << 24) | ((uint)inBytes[inOff + 1] << 16) | ((uint)inBytes[inOff + 2] << 8) | inBytes[inOff + 3];
    }
    /// <summary>
    /// Clone and CopyFrom both copy the full state, so a partly hashed prefix can be forked and
    /// continued two ways.
    /// </summary>
    public Sha1Hasher2 Clone()
    {
        return new Sha1Hasher2(this);
    }
    public void CopyFrom(Sha1Hasher2 t)
    {
        this.CopyState(t);
    }
}
/// <summary>
/// Immutable holder. Each getter returns the constructor argument in the matching position:
/// GetKeyData returns the first array and GetIvData the second, as the same array references.
/// </summary>
internal sealed class CryptoContext
{
    private readonly byte[] computedMac;
    private readonly byte[] expectedMac;
    private readonly bool isOk;
    private readonly PixelKind macstream;
    private readonly int totalInput;
    public CryptoContext(byte[] computedMac, byte[] expectedMac, bool isOk, PixelKind macstream, int totalInput)
    {
        this.computedMac = computedMac;
        this.expectedMac = expectedMac;
        this.isOk = isOk;
        this.macstream = macstream;
        this.totalInput = totalInput;
    }
    internal byte[] GetKeyData()
    {
        return computedMac;
    }
    internal byte[] GetIvData()
    {
        return expectedMac;
    }
    internal bool IsEnabled()
    {
        return isOk;
    }
    internal PixelKind GetProvider()
    {
        return macstream;
    }
    internal int GetIterations()
    {
        return totalInput;
    }
}
/// <summary>
/// Writes one annotation as a single element with an IX attribute, followed by one value element
/// per field.
/// </summary>
internal sealed class AnnotationWriter
{
    private Aspose.Diagram.Annotation anno;
    private XmlStreamWriter writer;
    private AttributeWriter attributeWriter;
    internal AnnotationWriter(Aspose.Diagram.Annotation anno, XmlStreamWriter writer)
    {
        this.anno = anno;
        this.writer = writer;
        this.attributeWriter = new AttributeWriter(writer);
    }
    /// <summary>
    /// The child element order here sets the order in the XML; the date element follows the
    /// marker index.
    /// </summary>
    internal void WriteAnnotation()
    {
        // The IX attribute is written straight after StartElement, before any child element is
        // opened.
        this.writer.StartElement(StringTable.GetString2(-231419251));
        this.writer.WriteAttribute(StringTable.GetString2(-231419198), anno.IX);
        this.WriteX();
        this.WriteY();
        this.WriteReviewerId();
        this.WriteMarkerIndex();
        this.WriteDate();
        this.WriteComment();
        this.WriteLangId();
        this.writer.EndEmptyOrFullElement();
    }
    internal void WriteX()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231420291), anno.X);
    }
    internal void WriteY()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231420323), anno.Y);
    }
    internal void WriteReviewerId()
    {
        this.writer.WriteIntValueElement(StringTable.GetString2(-231420355), anno.ReviewerID);
    }
    internal void WriteMarkerIndex()
    {
        this.writer.WriteIntValueElement(StringTable.GetString2(-231420192), anno.MarkerIndex);
    }
    internal void WriteDate()
    {
        this.writer.WriteDateValueElement(StringTable.GetString2(-231420250), anno.Date);
    }
    internal void WriteComment()
    {
        this.writer.WriteStrValueElement(StringTable.GetString2(-231420257), (Aspose.Diagram.StrValue)anno.Comment);
    }
    internal void WriteLangId()
    {
        this.writer.WriteIntValueElement(StringTable.GetString2(-231420599), anno.LangID);
    }
}
/// <summary>
/// Record node that, when constructed, scans its reader's bytes and adds each BlockSegment produced
/// by factory.hop to its attribute list.
/// </summary>
internal sealed class RecordListParser : RecordNode
{
    private ReadContext factory;
    internal RecordListParser(BinaryFormatHeader doc, byte[] content, ReadContext factory) : base(doc, content)
    {
        // factory is assigned before ParseBlocks runs because ParseBlocks calls it; the reader
        // call also comes before oip() supplies the bytes.
        this.factory = factory;
        this.GetReader().__n8d551edf68041eba307d5ec8();
        this.ParseBlocks();
    }
    public override int GetFieldSize()
    {
        return 2;
    }
    public override string ToString()
    {
        // Builds summary text from a string-table format, filled with the major version, the
        // format code and the attribute count.
        return string.Format(StringTable.GetString2(-231423304), GetHeader().GetMajorVersion(), GetHeader().GetFormatCode(), GetAttributes().Count);
    }
    /// <summary>
    /// Stops at the first point where a segment cannot be taken: too few bytes remain for a header,
    /// hop returns null, or the reported size runs past the end.
    /// </summary>
    private void ParseBlocks()
    {
        int i = 0;
        byte[] b = this.GetReader().oip();
        while (i < b.Length)
        {
            // The minimum remaining length depends on factory.hoo(). Below 6, more than 12 bytes
            // must remain after i; otherwise more than 19 must. For a 20-byte array at i = 0 both
            // checks pass, since 0 + 19 is less than 20.
            if ((factory.hoo() < 6))
            {
                if (i + 12 >= b.Length)
                {
                    return;
                }
            }
            else
            {
                if (i + 19 >= b.Length)
                {
                    return;
                }
            }
            BlockSegment segment = factory.hop(b, i);
            if (segment != null)
            {
                int size = segment.GetHeader().__n06807531740905c42840a373();
                // The size from the header must fit in the remaining bytes. If it does, i advances
                // by GetTotalLength; if not, i jumps to the end and the loop stops.
                if (i + size <= b.Length)
                {
                    GetAttributes().gkn(segment);
                    i += segment.GetTotalLength();
                }
                else
                {
                    i = b.Length;
                }
            }
            else
            {
                i = b.Length;
            }
        }
    }
}
