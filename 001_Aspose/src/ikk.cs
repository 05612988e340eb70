/// <summary>
/// Holds unrelated helper types: a key deriver, chart drawing helpers, an ASN.1 pair wrapper,
/// BigInteger utilities and plain holders. CounterModeDeriver fills whole digest-sized blocks, one
/// per 4-byte big-endian counter value starting at 1, then hands the leading bytes to key
/// factories. Each block hashes the salt and counter through a digest keyed once before the loop,
/// then hashes its own result repeatedly and XORs every round into the block. PolarChartRenderer
/// maps angle and radius pairs linearly onto a bitmap and saves the filled regions as PNG.
/// BigIntegerGenerator checks its arguments, then converts numbers to fixed-width word arrays for
/// FieldSubtractor.
/// </summary>
sealed class CounterModeDeriver : Encodings {
    private readonly AlgorithmSpec digest;
    /// <summary>
    /// Holds the latest digest output and is reused by every block and round, so two derivations
    /// running at once on one instance would overwrite each other's intermediate values.
    /// </summary>
    private readonly byte[] state;
    public CounterModeDeriver() : this((IByteStream)new CipherThree()) {
    }
    public CounterModeDeriver(IByteStream c)  {
        digest = new StreamCodec(c);
        state = new byte[digest.Length()];
    }
    /// <summary>
    /// Writes one digest-length block at offset: round one hashes salt then counter and copies the
    /// result; each later round hashes only the previous result and XORs it in. With iterations 3
    /// the block is U1 ^ U2 ^ U3. Zero iterations is rejected because no block would be written.
    /// </summary>
    private void DeriveBlock(byte[] salt, int iterations, byte[] counter, byte[] output, int offset) {
        if (iterations == 0) throw new System.ArgumentException(StringTable.xjd(-301807032));
        // A null salt is skipped, so the block then depends only on the key and the counter.
        if (salt != null) digest.ProcessBytes(salt, 0, salt.Length);
        digest.ProcessBytes(counter, 0, counter.Length);
        digest.DoFinal(state, 0);
        System.Array.Copy((System.Array)state, 0, (System.Array)output, offset, state.Length);
        for (int round = 1; round < iterations; round++) {
            digest.ProcessBytes(state, 0, state.Length);
            digest.DoFinal(state, 0);
            for (int k = 0; k < state.Length; k++) output[offset + k] ^= state[k];
        }
    }
    /// <summary>
    /// Rounds up to whole blocks, e.g. blockSize 20 and length 48 give blockCount 3 and a 60-byte
    /// array; callers read only the prefix they asked for.
    /// </summary>
    private byte[] DeriveBytes(int length) {
        int blockSize = digest.Length();
        int offset, block, pos;
        int blockCount = (length + blockSize - 1) / blockSize;
        byte[] counter = new byte[4];
        byte[] output = new byte[blockCount * blockSize];
        offset = 0;
        byte counterByte;
        CipherParameters keyParameters = new ByteBuffer9(bfej);
        // The key is attached once, so every block and round uses the same keyed digest.
        digest.Attach(keyParameters);
        for (block = 1; block <= blockCount; block++) {
            // Increments the counter as a big-endian number: the last byte is bumped and the carry
            // moves left while a byte wraps to zero. The first block sees 00 00 00 01; after 00 00
            // 00 FF comes 00 00 01 00.
            for (pos = 3; 0 == (counterByte = ++counter[pos]); pos--) ;
            // The inherited fields bfek and bfel supply the salt and the iteration count.
            DeriveBlock(bfek, bfel, counter, output, offset);
            offset += blockSize;
        }
        return output;
    }
    public override CipherParameters CreateKey(string algorithm, int keySize) {
        // Sizes arrive in bits and are turned into bytes by integer division, so 128 becomes 16
        // and a size that is not a multiple of 8 loses its remainder.
        keySize /= 8;
        byte[] derived = DeriveBytes(keySize);
        return KeyConverter2.akhe(algorithm, derived, 0, keySize);
    }
    public override CipherParameters CreateKeyAndIv(string algorithm, int keySize, int ivSize) {
        keySize /= 8;
        ivSize /= 8;
        // The key occupies the first keySize bytes; the whole buffer is then handed on together
        // with both sizes. For 256 and 128 bits, 48 bytes are derived.
        byte[] derived = DeriveBytes(keySize + ivSize);
        return new CipherKeyParameters((CipherParameters)KeyConverter2.akhe(algorithm, derived, 0, keySize), derived, keySize, ivSize);
    }
    public override CipherParameters CreateRandomKey(int keySize) {
        keySize /= 8;
        // The bytes come from the same deterministic derivation as the other factories, with no
        // algorithm-specific conversion.
        return new ByteBuffer9(DeriveBytes(keySize), 0, keySize);
    }
}

sealed class MemoryUsageReporter {
    internal static void ReportMegabytes(double bytes) {
        // Divides by 1048576 (2^20), so 3145728 bytes report as 3. The double-to-decimal cast
        // throws OverflowException for NaN, infinities or values outside the decimal range.
        decimal megabytes = (decimal)bytes / new decimal(1048576);
        joy.budo().aixv(megabytes);
        joy.budo().aixv(1L);
    }
    internal static void ReportCount(long count) {
        joy.budo().aixv(1L);
    }
}

sealed class AreaDefaults : LineFormatBase {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlagAttribute] private ChartContext2 owner;
    internal AreaDefaults(ChartContext2 c) {
        this.owner = c;
        // A new instance starts with both colors white and layout option 1.
        this.acpf = System.Drawing.Color.White;
        this.acpd = System.Drawing.Color.White;
        this.acpg = (ChartLayoutOption)1;
    }
    internal ChartContext2 GetOwner() {
        return this.owner;
    }
    /// <summary>
    /// Nothing is drawn while acpu() returns zero; otherwise the brush lives only for the single
    /// zlc call and is disposed by the using block.
    /// </summary>
    internal void FillRectangle(System.Drawing.RectangleF c) {
        if (this.acpu() != (int)0) {
            using (System.Drawing.Brush brush = this.CreateBrush(c)) {
                this.owner.xdv().zlc(brush, c);
            }
        }
    }
    /// <summary>
    /// Picks a path-based brush from acqd() shaped to the rectangle when acqc() is true, else a
    /// solid brush of acpt(). The caller owns and must dispose the result.
    /// </summary>
    private System.Drawing.Brush CreateBrush(System.Drawing.RectangleF c) {
        System.Drawing.Brush brush = null;
        if (this.acqc()) {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddRectangle(c);
            brush = this.acqd().wew(path, false, 1f, (BrushWrapMode)0);
        } else {
            brush = new System.Drawing.SolidBrush(this.acpt());
        }
        return brush;
    }
}

sealed class UsageCollection {
    /// <summary>
    /// Stays null until the setter runs; the getter returns the same list object, so changes made
    /// by callers alter this collection.
    /// </summary>
    private System.Collections.Generic.List<bwi> usages;
    public UsageCollection() {
    }
    public System.Collections.Generic.List<bwi> Usages {
        set {
            this.usages = value;
        }
        get {
            return this.usages;
        }
    }
}

sealed class SourceFactory2 : IDefaultsProvider {
    protected readonly CryptoFactory2 source;
    public SourceFactory2(CryptoFactory2 c) {
        this.source = c;
    }
    /// <summary>
    /// Each call builds a new bwj over the same shared source.
    /// </summary>
    public Content Defaults() {
        return new bwj(this.source);
    }
}

sealed class Defaults2 {
}

/// <summary>
/// Builds a record with code 35 and a 4-byte payload whose first two bytes come from the arguments
/// and whose last two stay zero; the default form uses 2 and 14.
/// </summary>
sealed class BeginRecordGroup : RecordBase {
    internal BeginRecordGroup() : this((byte)2, (byte)14)  {
    }
    internal BeginRecordGroup(byte c, byte e) {
        this.syh = 35;
        this.syg = new byte[4];
        this.syg[0] = c;
        this.syg[1] = e;
    }
}

sealed class ParameterSymbol : fcw {
    private readonly Org.BouncyCastle.Math.BigInteger scalar;
    public ParameterSymbol(Org.BouncyCastle.Math.BigInteger c, ResolvedKey e) : base(true, e) {
        // Rejects a scalar when cjlm() is below 1, cjlc() exceeds 256, or it is not smaller than
        // avxp().acqs(). The check runs after the base constructor.
        if (c.cjlm() < 1 || c.cjlc() > 256 || c.CompareTo(this.avxp().acqs()) >= 0) throw new System.ArgumentException(StringTable.xjd(-301850305), StringTable.xjd(-301850346));
        this.scalar = c;
    }
    /// <summary>
    /// Same check as the other constructor; only the type of the second argument and the message
    /// key differ.
    /// </summary>
    public ParameterSymbol(Org.BouncyCastle.Math.BigInteger c, ObjectIdentifier e) : base(true, e) {
        if (c.cjlm() < 1 || c.cjlc() > 256 || c.CompareTo(this.avxp().acqs()) >= 0) throw new System.ArgumentException(StringTable.xjd(-301850305), StringTable.xjd(-301850365));
        this.scalar = c;
    }
    public Org.BouncyCastle.Math.BigInteger GetScalar() {
        return this.scalar;
    }
}

/// <summary>
/// Subclasses start enabled with no tag; both flags can be changed freely afterwards.
/// </summary>
abstract class IDrawable2 {
    [BoolFlagAttribute(true)]
    public abstract void WriteTo(ShapeVisitor c);
    [BoolFlagAttribute(true)]
    public abstract void WriteToTextWriter(System.IO.TextWriter c);
    [FieldFlagAttribute] private CompositeElement tag;
    private bool enabled = true;
    protected IDrawable2() {
    }
    public CompositeElement GetTag() {
        return this.tag;
    }
    public void SetTag(CompositeElement c) {
        this.tag = c;
    }
    public bool IsEnabled() {
        return this.enabled;
    }
    public void SetEnabled(bool c) {
        this.enabled = c;
    }
}

sealed class PolarChartRenderer {
    private jyx chart;
    private int width;
    private int height;
    internal PolarChartRenderer(jyx c, int e, int g) {
        this.chart = c;
        this.width = e;
        this.height = g;
    }
    /// <summary>
    /// Maps linearly from the first bound, taken as the top-left corner, to the second. With first
    /// angle 350 and second 10 the span is 20, so a point at angle 0 lies 10 degrees in and gets x
    /// = width / 2. A zero span makes the double division give infinity or NaN instead of throwing.
    /// </summary>
    internal System.Drawing.PointF ToPoint(fcy c) {
        ValuePair5 bounds = chart.bwcw();
        double angleSpan = AngleDifference(bounds.GetSecond().avxv(), bounds.GetFirst().avxv());
        double radiusSpan = bounds.GetFirst().avxu() - bounds.GetSecond().avxu();
        double angle = AngleDifference(c.avxv(), bounds.GetFirst().avxv());
        double radius = bounds.GetFirst().avxu() - c.avxu();
        float px = (float)(width * (angle / angleSpan));
        float py = (float)(height * (radius / radiusSpan));
        return new System.Drawing.PointF(px, py);
    }
    /// <summary>
    /// Adds 360 only once, so the result falls in [0, 360) only when both inputs lie within one
    /// turn. For example, 10 - 350 = -340 becomes 20.
    /// </summary>
    internal static double AngleDifference(double c, double e) {
        double difference = c - e;
        if (difference < 0d) difference += 360d;
        return difference;
    }
    /// <summary>
    /// Paints a white bitmap, then for each target with regions picks one random color at alpha 128
    /// and draws every region's outline and fill. The PNG is written after the Graphics is
    /// disposed, so all drawing has finished.
    /// </summary>
    internal void SavePng(string c) {
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);
        try {
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage((System.Drawing.Image)bitmap);
            try {
                graphics.Clear(System.Drawing.Color.White);
                foreach (ResolvedTarget target in chart.bwcu()) {
                    if (target.GetSecondaryTarget() != null) {
                        System.Random random;
                        System.Drawing.Drawing2D.GraphicsPath path;
                        System.Collections.ArrayList regions = target.GetSecondaryTarget().tai();
                        if (regions != null) {
                            random = Aspose.Cells.CellsHelper.cbos;
                            // The color is drawn once per target, so all regions of one target
                            // share a color.
                            System.Drawing.Color color = System.Drawing.Color.FromArgb(128, random.Next(0, 255), random.Next(0, 255), random.Next(0, 255));
                            System.Drawing.PointF[] points;
                            System.Drawing.Brush brush = new System.Drawing.SolidBrush(color);
                            foreach (bwo region in regions) {
                                path = new System.Drawing.Drawing2D.GraphicsPath();
                                // All rings of a region go into one path, so under GraphicsPath's
                                // default alternate fill mode inner rings show as holes.
                                foreach (System.Collections.ArrayList ring in region.acre()) {
                                    points = new System.Drawing.PointF[ring.Count];
                                    for (int i = 0; i < ring.Count; i++) points[i] = this.ToPoint((fcy)ring[i]);
                                    path.AddPolygon(points);
                                }
                                // Keeps the fill's RGB but sets alpha to 255, so outlines are
                                // opaque while fills stay half transparent.
                                System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(255, color));
                                graphics.DrawPath(pen, path);
                                pen.Dispose();
                                graphics.FillPath(brush, path);
                                path.Dispose();
                            }
                            brush.Dispose();
                        }
                    }
                }
            } finally {
                if (graphics != null) ((System.IDisposable)graphics).Dispose();
            }
            bitmap.Save(c, System.Drawing.Imaging.ImageFormat.Png);
        } finally {
            ((System.IDisposable)bitmap).Dispose();
        }
    }
}

sealed partial class PairedWrapper : WritableContent {
    private readonly ObjectIdentifier first;
    private readonly WritableContent second;
    public PairedWrapper(ObjectIdentifier c, WritableContent e)  {
        // Both parts are required; a null throws before any field is set.
        this.first = c ?? throw new System.ArgumentNullException(StringTable.xjd(-301989724));
        this.second = e ?? throw new System.ArgumentNullException(StringTable.xjd(-301989743));
    }
    /// <summary>
    /// Returns null for null and the same instance when already wrapped; anything else is built
    /// from the Asn1Collection.FromObject result.
    /// </summary>
    public static PairedWrapper WrapObject(object c) {
        if (c == null) return null;
        PairedWrapper wrapper = c as PairedWrapper;
        if (wrapper != null) return wrapper;
        return new PairedWrapper(Asn1Collection.FromObject(c));
    }
    /// <summary>
    /// Differs from WrapAlternate only in which Asn1Collection reader is applied to the expression
    /// and flag.
    /// </summary>
    public static PairedWrapper WrapFlagged(CellRangeExpression c, bool e) {
        return new PairedWrapper(Asn1Collection.FromStream(c, e));
    }
    public static PairedWrapper WrapAlternate(CellRangeExpression c, bool e) {
        return new PairedWrapper(Asn1Collection.FromStreamOptional(c, e));
    }
    public ObjectIdentifier GetFirst() {
        return this.first;
    }
    public WritableContent GetSecond() {
        return this.second;
    }
    /// <summary>
    /// Encodes as a DER sequence with the identifier first and the second content after it.
    /// </summary>
    public override BinaryObject Open() {
        return new DerSequence((WritableContent)this.first, this.second);
    }
}

static class BigIntegerGenerator {
    public static readonly Org.BouncyCastle.Math.BigInteger Zero = Org.BouncyCastle.Math.BigInteger.cjkb;
    public static readonly Org.BouncyCastle.Math.BigInteger One = Org.BouncyCastle.Math.BigInteger.cjkc;
    /// <summary>
    /// Parsed as hexadecimal from the string table; IsCompositeOdd tests candidates against it.
    /// </summary>
    private static readonly Org.BouncyCastle.Math.BigInteger SmallPrimesProduct = new Org.BouncyCastle.Math.BigInteger(StringTable.xjd(-301654143), 16);
    public static byte[] ToByteArray(Org.BouncyCastle.Math.BigInteger c) {
        return c.cjlr();
    }
    /// <summary>
    /// Left-pads with zeros to exactly c bytes, e.g. c = 4 and bytes 01 02 give 00 00 01 02. Longer
    /// encodings throw rather than being cut.
    /// </summary>
    public static byte[] ToFixedLengthBytes(int c, Org.BouncyCastle.Math.BigInteger e) {
        byte[] bytes = e.cjlr();
        int count = bytes.Length;
        if (count == c) return bytes;
        if (count > c) throw new System.ArgumentException(StringTable.xjd(-301654791), StringTable.xjd(-301654822));
        byte[] result = new byte[c];
        System.Array.Copy((System.Array)bytes, 0, (System.Array)result, c - count, count);
        return result;
    }
    /// <summary>
    /// Writes an i-byte field at offset g: the leading padding is zero-filled, then the value fills
    /// the rest. With i = 8 and 5 value bytes, g..g+2 are zero and g+3..g+7 hold the value.
    /// </summary>
    public static void ToBytesInto(Org.BouncyCastle.Math.BigInteger c, byte[] e, int g, int i) {
        byte[] bytes = c.cjlr();
        int count = bytes.Length;
        if (count > i) throw new System.ArgumentException(StringTable.xjd(-301654791), StringTable.xjd(-301654825));
        int padding = i - count;
        ArrayCopier.acro(e, g, g + padding, (byte)0);
        System.Array.Copy((System.Array)bytes, 0, (System.Array)e, g + padding, count);
    }
    public static Org.BouncyCastle.Math.BigInteger RandomBigInteger(int c, RandomSource3 e) {
        return new Org.BouncyCastle.Math.BigInteger(c, (System.Random)e);
    }
    /// <summary>
    /// Draws a value in [c, e]. Equal bounds return c, and c above e throws. When c is long
    /// compared with e, it recurses with zero as the lower bound and e.cjlp(c) as the upper, then
    /// applies cjky(c).
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger RandomBelow(Org.BouncyCastle.Math.BigInteger c, Org.BouncyCastle.Math.BigInteger e, RandomSource3 g) {
        int comparison = c.CompareTo(e);
        if (comparison >= 0) {
            if (comparison > 0) throw new System.ArgumentException(StringTable.xjd(-301654836));
            return c;
        }
        if (c.cjlc() > e.cjlc() / 2) return RandomBelow(Org.BouncyCastle.Math.BigInteger.cjkb, e.cjlp(c), g).cjky(c);
        // Tries up to 1000 draws of e's bit length and accepts the first one within [c, e]. If all
        // miss, it makes one draw of a shorter bit length and shifts it by cjky(c).
        for (int attempt = 0; attempt < 1000; attempt++) {
            Org.BouncyCastle.Math.BigInteger candidate = new Org.BouncyCastle.Math.BigInteger(e.cjlc(), (System.Random)g);
            if (candidate.CompareTo(c) >= 0 && candidate.CompareTo(e) <= 0) return candidate;
        }
        return new Org.BouncyCastle.Math.BigInteger(e.cjlp(c).cjlc() - 1, (System.Random)g).cjky(c);
    }
    public static Org.BouncyCastle.Math.BigInteger RandomWithCertainty(int c, int e, RandomSource3 g) {
        return new Org.BouncyCastle.Math.BigInteger(c, e, (System.Random)g);
    }
    public static Org.BouncyCastle.Math.BigInteger FromUnsigned(byte[] c) {
        return new Org.BouncyCastle.Math.BigInteger(1, c);
    }
    public static Org.BouncyCastle.Math.BigInteger FromUnsignedRange(byte[] c, int e, int g) {
        return new Org.BouncyCastle.Math.BigInteger(1, c, e, g);
    }
    public static int GetBitLength(Org.BouncyCastle.Math.BigInteger c) {
        return c.cjln();
    }
    public static int GetBitCount(Org.BouncyCastle.Math.BigInteger c) {
        return c.cjlo();
    }
    /// <summary>
    /// Returns true at once when c.cjlh(0) is false. Otherwise the value with more bits goes first,
    /// so PassesWitness never reduces its second argument, and the result is negated.
    /// </summary>
    public static bool IsCompositeOdd(Org.BouncyCastle.Math.BigInteger c) {
        if (!c.cjlh(0)) return true;
        Org.BouncyCastle.Math.BigInteger other = SmallPrimesProduct;
        if (c.cjlc() < SmallPrimesProduct.cjlc()) {
            other = c;
            c = SmallPrimesProduct;
        }
        return !PassesWitness(c, other);
    }
    /// <summary>
    /// Checks the modulus, reduces e when cjlm() is negative or e is longer than the modulus, and
    /// widens both to word arrays of the modulus bit length. A zero result from amql throws
    /// ArithmeticException.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger ModInverse(Org.BouncyCastle.Math.BigInteger c, Org.BouncyCastle.Math.BigInteger e) {
        if (!c.cjlh(0)) throw new System.ArgumentException(StringTable.xjd(-301655014), StringTable.xjd(-301655032));
        if (c.cjlm() != 1) throw new System.ArithmeticException(StringTable.xjd(-301655035));
        if (e.cjlm() < 0 || e.cjlc() > c.cjlc()) e = e.cjlc(c);
        int bits = c.cjlc();
        uint[] modulus = BinaryArrayEncoder.avrm(bits, c);
        uint[] value = BinaryArrayEncoder.avrm(bits, e);
        int length = modulus.Length;
        uint[] result = BinaryArrayEncoder.avrm(length);
        if (FieldSubtractor.amql(modulus, value, result) == 0u) throw new System.ArithmeticException(StringTable.xjd(-301654946));
        return BinaryArrayEncoder.avry(length, result);
    }
    /// <summary>
    /// Despite its name it throws just like ModInverse. A modulus equal to One gives Zero, and a
    /// reduced e equal to One gives One, without calling amqm.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger TryModInverse(Org.BouncyCastle.Math.BigInteger c, Org.BouncyCastle.Math.BigInteger e) {
        if (!c.cjlh(0)) throw new System.ArgumentException(StringTable.xjd(-301655014), StringTable.xjd(-301654594));
        if (c.cjlm() != 1) throw new System.ArithmeticException(StringTable.xjd(-301655035));
        if (c.Equals(One)) return Zero;
        if (e.cjlm() < 0 || e.cjlc() > c.cjlc()) e = e.cjlc(c);
        if (e.Equals(One)) return One;
        int bits = c.cjlc();
        uint[] modulus = BinaryArrayEncoder.avrm(bits, c);
        uint[] value = BinaryArrayEncoder.avrm(bits, e);
        int length = modulus.Length;
        uint[] result = BinaryArrayEncoder.avrm(length);
        if (!FieldSubtractor.amqm(modulus, value, result)) throw new System.ArithmeticException(StringTable.xjd(-301654946));
        return BinaryArrayEncoder.avry(length, result);
    }
    /// <summary>
    /// Checks and reduces like ModInverse, then reports true when amqj returns non-zero.
    /// </summary>
    public static bool AreCoprime(Org.BouncyCastle.Math.BigInteger c, Org.BouncyCastle.Math.BigInteger e) {
        if (!c.cjlh(0)) throw new System.ArgumentException(StringTable.xjd(-301655014), StringTable.xjd(-301654613));
        if (c.cjlm() != 1) throw new System.ArithmeticException(StringTable.xjd(-301655035));
        if (e.cjlm() < 0 || e.cjlc() > c.cjlc()) e = e.cjlc(c);
        int bits = c.cjlc();
        uint[] modulus = BinaryArrayEncoder.avrm(bits, c);
        uint[] value = BinaryArrayEncoder.avrm(bits, e);
        return FieldSubtractor.amqj(modulus, value) != 0u;
    }
    /// <summary>
    /// A reduced value equal to One returns true without calling amqk.
    /// </summary>
    public static bool PassesWitness(Org.BouncyCastle.Math.BigInteger c, Org.BouncyCastle.Math.BigInteger e) {
        if (!c.cjlh(0)) throw new System.ArgumentException(StringTable.xjd(-301655014), StringTable.xjd(-301654624));
        if (c.cjlm() != 1) throw new System.ArithmeticException(StringTable.xjd(-301655035));
        if (e.cjlm() < 0 || e.cjlc() > c.cjlc()) e = e.cjlc(c);
        if (e.Equals(One)) return true;
        int bits = c.cjlc();
        uint[] modulus = BinaryArrayEncoder.avrm(bits, c);
        uint[] value = BinaryArrayEncoder.avrm(bits, e);
        return FieldSubtractor.amqk(modulus, value);
    }
    /// <summary>
    /// Writes the raw cjlr bytes with no length prefix, so a reader must already know how many
    /// bytes to take.
    /// </summary>
    public static void WriteBigInteger(System.IO.Stream c, Org.BouncyCastle.Math.BigInteger e) {
        byte[] bytes = e.cjlr();
        c.Write(bytes, 0, bytes.Length);
    }
}

/// <summary>
/// A plain holder; every field starts at zero until set.
/// </summary>
sealed class StateRegisters {
    private int intFirst;
    private int intSecond;
    private uint wordFirst;
    private uint wordSecond;
    private uint wordThird;
    private uint wordFourth;
    public StateRegisters() {
    }
    public int GetIntFirst() {
        return this.intFirst;
    }
    public void SetIntFirst(int c) {
        this.intFirst = c;
    }
    public int GetIntSecond() {
        return this.intSecond;
    }
    public void SetIntSecond(int c) {
        this.intSecond = c;
    }
    public uint GetWordFirst() {
        return this.wordFirst;
    }
    public void SetWordFirst(uint c) {
        this.wordFirst = c;
    }
    public uint GetWordSecond() {
        return this.wordSecond;
    }
    public void SetWordSecond(uint c) {
        this.wordSecond = c;
    }
    public uint GetWordThird() {
        return this.wordThird;
    }
    public void SetWordThird(uint c) {
        this.wordThird = c;
    }
    public uint GetWordFourth() {
        return this.wordFourth;
    }
    public void SetWordFourth(uint c) {
        this.wordFourth = c;
    }
}

/// <summary>
/// A plain holder; all four strings are null until assigned.
/// </summary>
sealed class SeriesItem {
    public string primaryText;
    public string secondaryText;
    public string tertiaryText;
    public string quaternaryText;
    public SeriesItem() {
    }
}
