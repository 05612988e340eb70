/*
 * Holds four independent types that share no state. ExportState carries an export's lists of
 * entries, external paths and path replacements: CopyFrom copies it with shallow list clones,
 * RemapPaths rewrites paths that match a replacement, and PrepareWorkbook prunes entries before a
 * workbook is used. FieldArithmetic2 works on numbers stored as 17 uint words, word 16 holding the
 * top 9 bits, kept modulo the all-ones Modulus. ShadingShape writes a two-colour gradient through
 * a writer and then its painter, and CalloutShape3 turns up to four adjustment values into an
 * 18-point polygon.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class ExportState : IDisposable {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ContentStreamHolder Source;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsPending;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string BasePath;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ReaderOptions Settings;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DocumentProperties2 Serializer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string Name;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string Title;

    /// <summary>
    /// Entries holds LabelData, Externals FilePathInfo and Replacements DefinedNameEntry2 items;
    /// PrepareWorkbook and RemapPaths cast to these types, so other items throw
    /// InvalidCastException.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList Entries = new ArrayList();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList Externals = new ArrayList();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ArrayList Replacements = new ArrayList();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ShadingOptions Overrides = new ShadingOptions();

    /// <summary>
    /// The serializer is built around this instance, but CopyFrom replaces it with the source's
    /// Serializer, so a copy shares that object with its source.
    /// </summary>
    internal ExportState() {
        this.Serializer = new DocumentProperties2(this);
    }

    #region IDisposable 成员

    /// <summary>
    /// Only references are dropped, and Name, Settings and IsPending keep their values. With the
    /// lists null afterwards, PrepareWorkbook and RemapPaths need an instance that has not been
    /// disposed.
    /// </summary>
    public void Dispose() {
        this.Source = null;
        this.Serializer = null;
        this.Title = null;
        this.Entries = null;
        this.Replacements = null;
        this.Externals = null;
        this.Overrides = null;
        this.BasePath = null;
        GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// 拷贝方法
    /// </summary>
    /// <param name="copyWsImpl"></param>
    internal void CopyFrom(ExportState copyWsImpl) {
        // Source, Serializer, Name, Title and BasePath become shared references, and Settings is
        // not copied, so it keeps this instance's own value.
        this.Source = copyWsImpl.Source;
        this.Serializer = copyWsImpl.Serializer;
        this.Name = copyWsImpl.Name;
        this.Title = copyWsImpl.Title;
        // ArrayList.Clone is shallow: a new list holding the same item objects, so adding or
        // removing stays separate while changes to an item show in both. A null source list leaves
        // this instance's list in place.
        if (copyWsImpl.Entries != null) {
            this.Entries = (ArrayList)copyWsImpl.Entries.Clone();
        }
        if (copyWsImpl.Replacements != null) {
            this.Replacements = (ArrayList)copyWsImpl.Replacements.Clone();
        }
        if (copyWsImpl.Externals != null) {
            this.Externals = (ArrayList)copyWsImpl.Externals.Clone();
        }
        if (copyWsImpl.Overrides != null) {
            // Unlike the lists, Overrides gets a fresh ShadingOptions filled through CopyFrom, so
            // it is not shared.
            this.Overrides = new ShadingOptions();
            this.Overrides.CopyFrom(copyWsImpl.Overrides);
        }
        this.BasePath = copyWsImpl.BasePath;
        this.IsPending = copyWsImpl.IsPending;
    }

    /// <summary>
    /// 重新赋值拷贝对象地址
    /// </summary>
    internal void RemapPaths(ICollection poids) {

        // A null collection does nothing; otherwise every item must be a FilePathInfo, and its
        // resolvedPath is changed in place on the caller's object.
        if (poids == null) return;

        FilePathInfo poi;
        int i;

        IEnumerator IterEnum = poids.GetEnumerator();

        ArrayList drawings;
        DefinedNameEntry2 refmap;
        string shortname;
        string shortlocation;


        while (IterEnum.MoveNext()) {

            poi = (FilePathInfo)IterEnum.Current;

            drawings = this.Replacements;
            // Both keys are taken once per item, before the inner loop, so when several
            // replacements match, each is compared with the original path while adaz receives the
            // path already updated by earlier matches.
            shortname = Path.GetFileName(poi.resolvedPath);
            shortlocation = EnumStringConverter.adba(poi.resolvedPath);

            for (i = 0; i < drawings.Count; i++) {

                refmap = (DefinedNameEntry2)drawings[i];
                string refshortname = Path.GetFileName(refmap.Subtitle);
                string refshortlocation = EnumStringConverter.adba(refmap.Subtitle);
                // A replacement applies only when both the file name and the adba result of its
                // Subtitle equal those of the path; the file name of its Note is what adaz
                // receives.
                if ((shortname == refshortname) && (shortlocation == refshortlocation)) {
                    string target = Path.GetFileName(refmap.Note);
                    poi.resolvedPath = EnumStringConverter.adaz(poi.resolvedPath, target);
                }
            }
        }
    }

    /// <summary>
    /// 维护复制对象的关系
    /// </summary>
    internal void PrepareWorkbook(Aspose.Cells.Workbook targetBook) {
        // Matches are gathered first and removed afterwards, because removing inside the indexed
        // loop would shift items: with [A, B, C] where A and B match, removing A at i = 0 moves B
        // to index 0 and the loop goes on at C.
        ArrayList acObjs = new ArrayList();
        for (int i = 0; i < this.Entries.Count; i++) {
            LabelData ui4 = (LabelData)this.Entries[i];
            if (ui4.Label == StringTable.xjd(-301381648) || ui4.Label == StringTable.xjd(-301381852)) {
                acObjs.Add(ui4);
            }
        }
        foreach (object acObj in acObjs) {
            this.Entries.Remove(acObj);
        }
        acObjs.Clear();


        for (int i = 0; i < this.Externals.Count; i++) {
            FilePathInfo dnImpl = (FilePathInfo)this.Externals[i];
            if (dnImpl.asvo == StringTable.xjd(-301382091)) {
                acObjs.Add(dnImpl);
            }
        }
        foreach (object acObj in acObjs) {
            this.Externals.Remove(acObj);
        }


        targetBook.Settings.ciuy = false;
    }
}

internal sealed class FieldArithmetic2 {
    public FieldArithmetic2() {

    }
    /// <summary>
    /// Sixteen all-ones words and a final 0x1ff make 16 × 32 + 9 = 521 one-bits, so Modulus equals
    /// 2^521 − 1. Word 16 of every element holds at most 9 bits, which is why results are masked
    /// with 0x1ff.
    /// </summary>
    internal static readonly uint[] Modulus = {
        0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff,
        0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff, 0xffffffff,
        0x1ff
    };

    /// <summary>
    /// c17 sums avrm's return for the low 16 words with both 9-bit top words. If it passes 0x1ff,
    /// or equals it while avru holds for e and Modulus, avrt's value is added and c17 masked back
    /// to 9 bits; top words 0x1ff and 0x001 with a zero return give 0x200 and take that correction.
    /// </summary>
    public static void Add(uint[] c, uint[] d, uint[] e) {
        uint c17 = BinaryArrayEncoder.avrm(16, c, d, e) + c[16] + d[16];
        if (c17 > 0x1ff || (c17 == 0x1ff && BinaryArrayEncoder.avru(16, e, Modulus))) {
            c17 += BinaryArrayEncoder.avrt(16, e);
            c17 &= 0x1ff;
        }
        e[16] = c17;
    }

    /// <summary>
    /// Same steps as Add, with d both operand and result.
    /// </summary>
    public static void AddInPlace(uint[] c, uint[] d) {
        uint c17 = BinaryArrayEncoder.avrp(16, c, d) + c[16];
        if (c17 > 0x1ff || (c17 == 0x1ff && BinaryArrayEncoder.avru(16, d, Modulus))) {
            c17 += BinaryArrayEncoder.avrt(16, d);
            c17 &= 0x1ff;
        }
        d[16] = c17;
    }

    /// <summary>
    /// 对BigInteger类型的参数进行操作
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public static uint[] FromBigInteger(Org.BouncyCastle.Math.BigInteger x) {

        uint[] x17 = BinaryArrayEncoder.avrm(521, x);
        if (BinaryArrayEncoder.avru(17, x17, Modulus)) {
            BinaryArrayEncoder.avrr(17, x17);
        }
        return x17;
    }

    /// <summary>
    /// shift &gt;&gt; 23 moves the top 9 bits of avrm's return down to bits 0–8, where they are
    /// combined with c16 &gt;&gt; 1.
    /// </summary>
    public static void Half(uint[] c, uint[] d) {
        uint c16 = c[16];
        uint shift = BinaryArrayEncoder.avrm(16, c, c16, d);
        d[16] = (c16 >> 1) | (shift >> 23);
    }

    public static void Negate(uint[] c, uint[] d) {

        FieldSubtractor.amqj(Modulus, c, d);
    }

    public static int IsZero(uint[] c) {
        return (int)BinaryArrayEncoder.avrq(17, c);
    }

    /// <summary>
    /// The 33-word buffer fits the wide product: two 521-bit values multiply to at most 1042 bits,
    /// and 33 × 32 = 1056 bits covers that while 32 words would not. It is allocated per call;
    /// MultiplyUsing takes it from the caller.
    /// </summary>
    public static void Multiply(uint[] c, uint[] d, uint[] e) {
        uint[] tt = BinaryArrayEncoder.avrm(33);

        MultiplyWide(c, d, tt);
        Reduce(tt, e);
    }

    /// <summary>
    /// f must have at least 33 words, since MultiplyWide writes f[32]; its contents are
    /// overwritten.
    /// </summary>
    public static void MultiplyUsing(uint[] c, uint[] d, uint[] e, uint[] f) {
        MultiplyWide(c, d, f);
        Reduce(f, e);
    }

    public static void NegateNormalized(uint[] c, uint[] d) {
        if (FieldArithmetic2.IsZero(c) != 0) {
            BinaryArrayEncoder.avrs(17, FieldArithmetic2.Modulus, FieldArithmetic2.Modulus, d);
        } else {
            BinaryArrayEncoder.avrs(17, FieldArithmetic2.Modulus, c, d);
        }
    }

    /// <summary>
    /// 68 bytes fill exactly 17 words of 4 bytes. Word 16 is masked to 9 bits, and the draw repeats
    /// while avrs over d and Modulus returns 0, with no limit on attempts.
    /// </summary>
    public static void RandomElement(RandomSource3 c, uint[] d) {
        byte[] bytes = new byte[68];
        do {
            c.NextBytes(bytes);
            ByteConverter2.bujl(bytes, 0, d, 0, 17);
            d[16] &= 0x1ff;
        } while (BinaryArrayEncoder.avrs(17, d, FieldArithmetic2.Modulus) == 0);
    }

    /// <summary>
    /// Each pass replaces all of d, and the loop has no limit on draws.
    /// </summary>
    public static void RandomNonZero(RandomSource3 c, uint[] d) {
        while (true) {
            FieldArithmetic2.RandomElement(c, d);
            if (FieldArithmetic2.IsZero(d) == 0) {
                break;
            }
        }
    }

    /// <summary>
    /// c is the 33-word wide value and d the 17-word result. Since 2^521 leaves remainder 1 modulo
    /// Modulus, bits from position 521 up can be added onto the low bits; that split lies 9 bits
    /// into word 16, which is why the shifts use 9 and 23 (9 + 23 = 32). The top word is then
    /// corrected as in Add.
    /// </summary>
    public static void Reduce(uint[] c, uint[] d) {
        uint c32 = c[32];
        uint borrow = BinaryArrayEncoder.avrm(16, c, 16, 9, c32, d, 0) >> 23;
        borrow += (c32 >> 9);
        borrow += BinaryArrayEncoder.avrm(16, c, d);
        if (borrow > 0x1ff || (borrow == 0x1ff && BinaryArrayEncoder.avru(16, d, FieldArithmetic2.Modulus))) {
            borrow += BinaryArrayEncoder.avrt(16, d);
            borrow &= 0x1ff;
        }
        d[16] = borrow;
    }

    /// <summary>
    /// Word 16 may carry bits above its 9-bit limit: c16 &gt;&gt; 9 goes to avrn with the low words
    /// and c16 &amp; 0x1ff is kept, so 0x3ff splits into 1 and 0x1ff before the same correction as
    /// Add.
    /// </summary>
    public static void ReduceInPlace(uint[] c) {
        uint c16 = c[16];
        uint carry = BinaryArrayEncoder.avrn(16, c16 >> 9, c) + (c16 & 0x1ff);
        if (carry > 0x1ff || (carry == 0x1ff && BinaryArrayEncoder.avru(16, c, FieldArithmetic2.Modulus))) {
            carry += BinaryArrayEncoder.avrt(16, c);
            carry &= 0x1ff;
        }
        c[16] = carry;
    }

    public static void Square(uint[] c, uint[] d) {
        uint[] tt = BinaryArrayEncoder.avrm(33);

        SquareWide(c, tt);
        Reduce(tt, d);
    }

    public static void SquareWithTemp(uint[] c, uint[] d, uint[] e) {
        SquareWide(c, e);
        Reduce(e, d);
    }

    /// <summary>
    /// d counts squarings: the first always happens and the loop adds d − 1 more, so d = 3 gives
    /// c^8 and any d below 2 gives c^2.
    /// </summary>
    public static void SquareRepeated(uint[] c, int d, uint[] e) {
        uint[] tt = BinaryArrayEncoder.avrm(33);

        SquareWide(c, tt);
        Reduce(tt, e);
        while (--d > 0) {
            SquareWide(e, tt);
            Reduce(tt, e);
        }
    }

    /// <summary>
    /// Same as SquareRepeated, with caller scratch f of at least 33 words.
    /// </summary>
    public static void SquareRepeatedWithTemp(uint[] c, int d, uint[] e, uint[] f) {
        SquareWide(c, f);
        Reduce(f, e);
        while (--d > 0) {
            SquareWide(e, f);
            Reduce(f, e);
        }
    }

    /// <summary>
    /// The top difference uses int so a borrow shows as a negative value: with c[16] = 0, d[16] = 1
    /// and avrs returning 0, c16 is −1 and avrn's value over e is added before masking.
    /// </summary>
    public static void Subtract(uint[] c, uint[] d, uint[] e) {
        int c16 = BinaryArrayEncoder.avrs(16, c, d, e) + ((int)c[16] - (int)d[16]);
        if (c16 < 0) {
            c16 += BinaryArrayEncoder.avrn(16, e);
            c16 &= 0x1ff;
        }
        e[16] = (uint)c16;
    }

    /// <summary>
    /// c16 &lt;&lt; 23 puts the top word's 9 bits at bits 23–31 for avrn, and the mask drops
    /// anything shifted above bit 8 of the new top word.
    /// </summary>
    public static void Double(uint[] c, uint[] d) {
        uint c16 = c[16];
        uint shift = BinaryArrayEncoder.avrn(16, c, c16 << 23, d) | (c16 << 1);
        d[16] = shift & 0x1ff;
    }


    /// <summary>
    /// After MultiplyWords, the top words are brought in through avrm; c16 * c17 is at most 0x1ff ×
    /// 0x1ff = 0x3fc01, so it cannot overflow a uint.
    /// </summary>
    protected static void MultiplyWide(uint[] c, uint[] d, uint[] e) {
        WordArrayOps.MultiplyWords(c, d, e);

        uint c16 = c[16];
        uint c17 = d[16];
        e[32] = BinaryArrayEncoder.avrm(16, c16, d, c17, c, e, 16) + (c16 * c17);
    }

    /// <summary>
    /// c16 &lt;&lt; 1 doubles the top word for the cross terms, since a square counts each cross
    /// product twice; c16 * c16 is at most 0x3fc01.
    /// </summary>
    protected static void SquareWide(uint[] c, uint[] d) {
        WordArrayOps.SquareWords(c, d);

        uint c16 = c[16];
        d[32] = BinaryArrayEncoder.avrn(16, c16 << 1, c, 0, d, 16) + (c16 * c16);
    }
}

internal sealed class ShadingShape : FontMetricsBase {
    private TwoPointGradientBrush gradient;

    RectangleF bounds;
    ShadingPainter painter;
    /// <summary>
    /// bounds starts at the gradient's start point and spans to its end point, so an end before the
    /// start gives a negative size: start (10, 20) and end (110, 70) give X 10, Y 20, width 100,
    /// height 50.
    /// </summary>
    public ShadingShape(BlockStore c, TwoPointGradientBrush linearShadeDefinition)
        : base(c) {
        this.gradient = linearShadeDefinition;
        this.painter = new ShadingPainter(c, linearShadeDefinition.GetStartColor(), linearShadeDefinition.GetEndColor());
        this.bounds = new RectangleF(linearShadeDefinition.GetStartPoint().X, linearShadeDefinition.GetStartPoint().Y, linearShadeDefinition.GetEndPoint().X - linearShadeDefinition.GetStartPoint().X, linearShadeDefinition.GetEndPoint().Y - linearShadeDefinition.GetStartPoint().Y);
    }

    /// <summary>
    /// Object type.
    /// </summary>
    internal override GraphicsUnitKind GetKind() {
        return GraphicsUnitKind.Shading;
    }

    /// <summary>
    /// The writer calls keep a fixed order: bfug and tgl come before the four keyed tgi values, tgm
    /// and bfuh after them, and the painter's kyf output follows only after bfuh.
    /// </summary>
    internal void WriteShading(PdfWriter2 c) {
        c.bfug(this);
        c.tgl();

        c.tgi(StringTable.xjd(-301292644), 2);
        c.tgi(StringTable.xjd(-301292671), bounds);
        c.tgi(StringTable.xjd(-301291380), StringTable.xjd(-301292557));
        c.tgi(StringTable.xjd(-301292574), painter.byzw());

        c.tgm();
        c.bfuh(this);

        painter.kyf(c);
    }


    public override void Write(PdfWriter2 c) {
        WriteShading(c);
    }

    protected int GetFormatVersion() {
        return 2;
    }
}

internal sealed class CalloutShape3 : ShapeBase {
    internal CalloutShape3(RenderContext c, float depth, float perspective, ShapeRenderer2 d)
        : base(c, depth, perspective, (ShapeObject)d) {
    }

    /// <summary>
    /// Builds a horizontal double arrow with a full-height box in the middle: barbWidth is the
    /// box's inset from each side, barbHeight the distance from top and bottom to the barbs,
    /// headLength how far each head reaches in, and tailLength the distance from top and bottom to
    /// the shaft.
    /// </summary>
    internal override GraphicsPath BuildPath(RectangleF c) {

        PointF[] pointFs;
        float barbWidthRatio, barbHeight, shaftRadiusRatio;
        float barbWidth, shaftRadius, headLength, tailLength;

        GraphicsPath path = new GraphicsPath();
        barbWidthRatio = 0;
        shaftRadiusRatio = 0;
        headLength = 0;
        tailLength = 0;
        barbHeight = 0;
        barbWidth = 0;
        shaftRadius = 0;

        pointFs = new PointF[18];
        // Each IndexPair2 in buyr picks a value by GetColumn (327 barbWidth, 328 barbHeight, 329
        // headLength, 330 tailLength) and gives its amount by GetRow, scaled by width or height
        // and divided by bucj; values without an entry use 5500, 5200, 2630 and 8193 over bucj.
        switch (this.buci.GetFrame().buyr.Count) {
            // With four entries the columns are not checked; entries are used in position order.
            case 4:
                barbWidth = c.Width * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj);
                barbHeight = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                headLength = c.Width * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[2]).GetRow()) / bucj;
                tailLength = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[3]).GetRow()) / bucj;
                break;
            // Three entries must come in ascending column order; any other combination matches no
            // branch and all four values stay 0.
            case 3:
                if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 327)
                    && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 328)
                    && (((IndexPair2)this.buci.GetFrame().buyr[2]).GetColumn() == 329)) {
                    barbWidth = c.Width * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    barbHeight = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    headLength = c.Width * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[2]).GetRow()) / bucj;
                    tailLength = c.Height * 8193.0f / bucj;
                } else if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 327)
                            && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 329)
                            && (((IndexPair2)this.buci.GetFrame().buyr[2]).GetColumn() == 330)) {
                    barbWidth = c.Width * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    barbHeight = c.Height * 5200.0f / bucj;
                    headLength = c.Width * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    tailLength = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[2]).GetRow()) / bucj;
                } else if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 328)
                            && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 329)
                            && (((IndexPair2)this.buci.GetFrame().buyr[2]).GetColumn() == 330)) {
                    barbWidth = c.Width * (5500.0f / bucj);
                    barbHeight = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    headLength = c.Width * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    tailLength = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[2]).GetRow()) / bucj;
                } else if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 327)
                            && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 328)
                            && (((IndexPair2)this.buci.GetFrame().buyr[2]).GetColumn() == 330)) {
                    barbWidth = c.Width * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    barbHeight = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    headLength = c.Width * 2630.0f / bucj;
                    tailLength = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[2]).GetRow()) / bucj;
                }
                break;
            case 2:
                if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 327)
                    && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 328)) {
                    barbWidth = c.Width * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    barbHeight = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    headLength = c.Width * 2630.0f / bucj;
                    tailLength = c.Height * 8193.0f / bucj;
                } else if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 327)
                            && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 329)) {
                    barbWidth = c.Width * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    barbHeight = c.Height * 5200.0f / bucj;
                    headLength = c.Width * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    tailLength = c.Height * 8193.0f / bucj;
                } else if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 327)
                            && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 330)) {
                    barbWidth = c.Width * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    barbHeight = c.Height * 5200.0f / bucj;
                    headLength = c.Width * 2630.0f / bucj;
                    tailLength = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                } else if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 328)
                            && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 329)) {
                    barbWidth = c.Width * (5500.0f / bucj);
                    barbHeight = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    headLength = c.Width * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                    tailLength = c.Height * 8193.0f / bucj;
                } else if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 328)
                            && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 330)) {
                    barbWidth = c.Width * (5500.0f / bucj);
                    barbHeight = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    headLength = c.Width * 2630.0f / bucj;
                    tailLength = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                } else if ((((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 329)
                            && (((IndexPair2)this.buci.GetFrame().buyr[1]).GetColumn() == 330)) {
                    barbWidth = c.Width * (5500.0f / bucj);
                    barbHeight = c.Height * 5200.0f / bucj;
                    headLength = c.Width * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    tailLength = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[1]).GetRow()) / bucj;
                }
                break;
            case 1:
                if (((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 327) {
                    barbWidth = c.Width * (Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj);
                    barbHeight = c.Height * 5200.0f / bucj;
                    headLength = c.Width * 2630.0f / bucj;
                    tailLength = c.Height * 8193.0f / bucj;
                } else if (((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 328) {
                    barbWidth = c.Width * (5500.0f / bucj);
                    barbHeight = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    headLength = c.Width * 2630.0f / bucj;
                    tailLength = c.Height * 8193.0f / bucj;
                } else if (((IndexPair2)this.buci.GetFrame().buyr[0]).GetColumn() == 329) {
                    barbWidth = c.Width * (5500.0f / bucj);
                    barbHeight = c.Height * 5200.0f / bucj;
                    headLength = c.Width * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj;
                    tailLength = c.Height * 8193.0f / bucj;
                } else {
                    barbWidth = c.Width * (5500.0f / bucj);
                    barbHeight = c.Height * 5200.0f / bucj;
                    headLength = c.Width * 2630.0f / bucj;
                    tailLength = c.Height * Convert.ToSingle(((IndexPair2)this.buci.GetFrame().buyr[0]).GetRow()) / bucj;
                }
                break;
            default:
                barbWidth = c.Width * (5500.0f / bucj);
                barbHeight = c.Height * 5200.0f / bucj;
                headLength = c.Width * 2630.0f / bucj;
                tailLength = c.Height * 8193.0f / bucj;
                break;
        }
        // For a 100 × 60 rectangle with barbWidth 30, barbHeight 10, headLength 15 and tailLength
        // 20, these give shaftRadius 20, shaftRadiusRatio 20 and barbWidthRatio 40: the box spans
        // x 30–70, the shaft y 20–40, the heads y 10–50 with tips at (0, 30) and (100, 30).
        shaftRadius = c.Height - tailLength * 2;
        shaftRadiusRatio = c.Height / 2 - barbHeight;
        barbWidthRatio = c.Width - barbWidth * 2;

        // Points 0 to 9 run from the left tip along the smaller-y edge to the right tip and 10 to
        // 17 come back along the other edge, so the polygon closes at point 0.
        pointFs[0] = new PointF(c.X, c.Y + c.Height / 2);
        pointFs[1] = new PointF(c.X + headLength, c.Y + c.Height / 2 - shaftRadiusRatio);
        pointFs[2] = new PointF(c.X + headLength, c.Y + c.Height / 2 - shaftRadius / 2);
        pointFs[3] = new PointF(c.X + (c.Width - barbWidthRatio) / 2, c.Y + c.Height / 2 - shaftRadius / 2);
        pointFs[4] = new PointF(c.X + (c.Width - barbWidthRatio) / 2, c.Y);
        pointFs[5] = new PointF(c.X + (c.Width - barbWidthRatio) / 2 + barbWidthRatio, c.Y);
        pointFs[6] = new PointF(c.X + (c.Width - barbWidthRatio) / 2 + barbWidthRatio, c.Y + c.Height / 2 - shaftRadius / 2);
        pointFs[7] = new PointF(c.X + c.Width - headLength, c.Y + c.Height / 2 - shaftRadius / 2);
        pointFs[8] = new PointF(c.X + c.Width - headLength, c.Y + c.Height / 2 - shaftRadiusRatio);
        pointFs[9] = new PointF(c.X + c.Width, c.Y + c.Height / 2);
        pointFs[10] = new PointF(c.X + c.Width - headLength, c.Y + c.Height / 2 + shaftRadiusRatio);
        pointFs[11] = new PointF(c.X + c.Width - headLength, c.Y + c.Height / 2 - shaftRadius / 2 + shaftRadius);
        pointFs[12] = new PointF(c.X + (c.Width - barbWidthRatio) / 2 + barbWidthRatio, c.Y + c.Height / 2 - shaftRadius / 2 + shaftRadius);
        pointFs[13] = new PointF(c.X + (c.Width - barbWidthRatio) / 2 + barbWidthRatio, c.Y + c.Height);
        pointFs[14] = new PointF(c.X + (c.Width - barbWidthRatio) / 2, c.Y + c.Height);
        pointFs[15] = new PointF(c.X + (c.Width - barbWidthRatio) / 2, c.Y + c.Height / 2 - shaftRadius / 2 + shaftRadius);
        pointFs[16] = new PointF(c.X + headLength, c.Y + c.Height / 2 - shaftRadius / 2 + shaftRadius);
        pointFs[17] = new PointF(c.X + headLength, c.Y + c.Height / 2 + shaftRadiusRatio);
        path.AddPolygon(pointFs);
        return path;
    }
}
