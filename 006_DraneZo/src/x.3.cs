/*
 * Collects several rendering and document-writing helpers that share no state except the static
 * file counter. ImageEncoder5 builds a placement transform from an image source, repacks some
 * pixel formats into bitmap streams with BmpDecoder and DecodeContext, may apply a mask brush, and
 * adds the resulting ImageElement5 to a group. FontWriterBase writes a font dictionary through a
 * DataSession in Initialize and then calls the subclass hooks FillProperties and Finish.
 * TextCollector2 sorts text elements into rows by position, splits each row into word buckets and
 * space cells keyed by x position, then prunes duplicate words and empty columns. A typed-array
 * base, a group node, flag writers and a line-spacing adjuster complete the set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class GroupNode4 : NodeGroup3, IResourceProvider3
{
    private TransformMatrix2 transform;
    private StyledNode overlay;
    private PointCoord source;
    /// <summary>
    /// Stays (-1, -1) unless the two-argument constructor or SetSize supplies a size.
    /// </summary>
    private SizeF size = new SizeF(-1f, -1f);

    public GroupNode4()
    {
    }

    public GroupNode4(PointCoord a, SizeF b)
    {
        source = a;
        size = b;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TransformMatrix2 GetPrimaryResource()
    {
        var a = this;
        return a.transform;
    }

    public void SetTransform(TransformMatrix2 a)
    {
        transform = a;
    }

    /// <summary>
    /// Copies source, size and the transform reference; overlay is not copied, so it is null in the
    /// clone.
    /// </summary>
    public GroupNode4 Clone()
    {
        var a = new GroupNode4(source, size);
        a.SetTransform(transform);

        return a;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public StyledNode GetSecondaryResource()
    {
        var a = this;
        return a.overlay;
    }

    public void SetOverlay(StyledNode a)
    {
        overlay = a;
    }

    public SizeF GetSize()
    {
        var a = this;
        return a.size;
    }

    public void SetSize(SizeF a)
    {
        size = a;
    }

    public PointCoord GetSource()
    {
        var a = this;
        return a.source;
    }

    public void SetSource(PointCoord a)
    {
        source = a;
    }
}

internal sealed class NodeHandler : BaseNode
{
    private string text;

    private System.Text.StringBuilder builder;

    public NodeHandler(EncoderOptions a, BaseNode b) : base(a, b)
    {
        var c = this;
        // Fills the inherited dmeg with one ASCII byte sequence and dmef with three, all taken
        // from StringTable5, before dmeu runs.
        c.dmeg = new byte[1][] { System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844778373)) };
        var d = this;
        d.dmef = new byte[3][] {
            System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844702103)),
            System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753817)),
            System.Text.Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753847)),
            };
        dmeu();
    }

    public string GetText()
    {
        var a = this;
        return a.text;
    }

    public void SetText(string a)
    {
        text = a;
    }

    /// <summary>
    /// Clears the last captured text and starts a new builder before the base reset. AppendByte
    /// writes into builder, so this reset must run before any bytes are appended.
    /// </summary>
    public override void __n9d2197e2c4a7425accd1acb8()
    {
        text = null;
        builder = new System.Text.StringBuilder();
        base.__n9d2197e2c4a7425accd1acb8();
    }

    /// <summary>
    /// Turns the single byte dmei[a] into text with ASCII decoding, which gives '?' for any byte
    /// above 127, then lets the base class handle the same index.
    /// </summary>
    protected override void AppendByte(int a)
    {
        builder.Append(System.Text.Encoding.ASCII.GetString(new byte[] { dmei[a] }));
        base.AppendByte(a);
    }

    public override void ProcessValue(object a)
    {
        base.ProcessValue(a);
    }

    /// <summary>
    /// Text becomes readable only here. Until EndCapture runs, GetText returns null after a reset.
    /// </summary>
    protected override void EndCapture()
    {
        text = builder.ToString();
        base.EndCapture();
    }
}

internal sealed class ImageEncoder5
{
    /// <summary>
    /// Counts the files written by WriteNumberedFile. It goes up only after a save returns, so a
    /// save that throws leaves the number unchanged.
    /// </summary>
    internal static int fileCounter = 0;

    /// <summary>
    /// Creates a new GroupElement2, fills it through the overload below and returns it.
    /// </summary>
    public static GroupElement2 EncodeImage(byf a, float b, float c, int d)
    {
        var e = new GroupElement2();

        EncodeImage(a, e, b, c, d);

        return e;
    }

    public static void EncodeImage(byf a, GroupElement2 b, float c, float d, int e)
    {
        // p is true only when asvj() is 1, the flag is set and no mask source exists. In that case
        // the second palette item is passed to __n0a4d1469489a0f9de104942e, and p is later handed
        // to ApplyMask.
        var p = a.asvj() == 1 && a.__n29bb1b32d5a97f09afe76875() && a.__n8fe09b03a3f518c860084491() == null;
        if (p)
            a.__n0a4d1469489a0f9de104942e(a.asvl().Items()[1]);

        // k starts from ceyg with the negated value. q is built from two values and appended, so q
        // applies after k.
        var k = new TransformMatrix2();
        k.ceyg(-a.__nd4ef94f4b21c3de732b0e883());

        var q = new TransformMatrix2();
        q.ceyb(a.__n2a7a9b4de831796ba9aa55ef(), a.__n249d35994487bbe58271ec76());

        k.ceyc(q, MatrixOrder.Append);

        var r = new TransformMatrix2();
        var s = a.__nee78770c004a715f8cbe27b6();

        // v falls back to s when __ndd7a258e7500eba6a0210fbf() returns 0. For example, s = 2 with
        // a zero second value gives r.ceya(2, 2).
        var v = s;
        if (a.__ndd7a258e7500eba6a0210fbf() != 0)
            v = a.__ndd7a258e7500eba6a0210fbf();

        r.ceya(s, v);

        k.ceyc(r);
        // The group gets the combined transform before the image element is added at the end.
        b.__nc363e933b88a7a69dd0ba03f(k);

        var i = a.__n77590a36b0176a17b6c9ba07();

        // Used when asvj() is 2. The header is set to width c, height d and the fixed values 4, 8
        // and 4, and the palette is padded to exactly 8 entries. Array.Copy throws if the palette
        // holds more than 8 items.
        if (a.asvj() == 2)
        {
            var f = new BmpDecoder();

            f.__n8ab2d5481fd269e35aee46c4((int)c);
            f.__nb893ae5eee687166657748d5((int)d);
            f.__nb0ce48601141d1a560be7f63(4);
            f.__n8bd6d6aa91335e42f1ba3e66(8);
            f.__ne3270cef5cb968953113e280(4);

            var w = new ColorValue[8];
            Array.Copy(a.asvl().Items(), 0, w, 0, a.asvl().Items().Length);

            ColorTableBase x = new ItemSlice(w);

            x.fmwv(true);

            f.__nd157fb72a0bb6b07d0e56275(x);

            f.__n95c5faa6b186f1a7a0a6b7c8();

            using (var y = new MemoryStream(f.__n7be084e928ecc674a692e6c0()))
            {
                var l = new DecodeContext(y);

                f.__n1a439193270dc07fa2733039(l);

                // The rows from __n77590a36b0176a17b6c9ba07 are converted by RowTransforms.chch
                // using asvp() and the integer width, then written after the header.
                var z = RowTransforms.chch(i, a.asvp(), (int)c);

                l.godl(z, 0, z.Length);

                // i now holds the header plus the converted rows, and ImageElement5 uses these
                // bytes in place of the source bytes.
                i = ((MemoryStream)l.BaseStream).ToArray();
            }
        }
        else if (a.asvj() == 3 || a.asvj() > 4 && a.asvj() < 8)
        {
            var g = new BmpDecoder();

            g.__n8ab2d5481fd269e35aee46c4((int)c);
            g.__nb893ae5eee687166657748d5((int)d);

            // Rounds the depth up to a depth the decoder accepts: 3 becomes 4, and 5 to 7 become
            // 8. For example, asvj() = 6 gives h = 8 and a palette table of 2^8 = 256 slots.
            var h = a.asvj();
            if (h < 4)
                h = 4;
            else if (h > 4 && h < 8)
                h = 8;
            g.__nb0ce48601141d1a560be7f63(h);

            // The palette is set only when asvl() is non-null. The table is 2^h long, but the
            // count written is the number of real items.
            if (a.asvl() != null)
            {
                var ac = (int)Math.Pow(2, h);

                g.__n8bd6d6aa91335e42f1ba3e66(ac);
                g.__ne3270cef5cb968953113e280(a.asvl().Items().Length);

                var @as = new ColorValue[ac];
                Array.Copy(a.asvl().Items(), 0, @as, 0, a.asvl().Items().Length);

                ColorTableBase by = new ItemSlice(@as);

                g.__nd157fb72a0bb6b07d0e56275(by);
            }

            g.__n95c5faa6b186f1a7a0a6b7c8();

            using (var at = new MemoryStream(g.__n7be084e928ecc674a692e6c0()))
            {
                var m = new DecodeContext(at);
                g.__n1a439193270dc07fa2733039(m);

                byte[] n = null;
                if (a.asvj() == 3)
                    n = RowTransforms.chci(i, a.asvp(), (int)c);

                m.godl(n, 0, n.Length);
                i = ((MemoryStream)m.BaseStream).ToArray();
            }
        }

        // For asvj() values outside 2, 3 and 5 to 7, i is still the original bytes from the
        // source. The element is placed at the origin with size c by d.
        var j = new ImageElement5(new PointF(0, 0), new SizeF(c, d), i);

        if (a.__n8fe09b03a3f518c860084491() != null)
        {
            var aw = BrushFactory2.CreateBrush(a.__n8fe09b03a3f518c860084491());

            // With the flag set, the mask is applied with true and p. Without it, a mask is
            // applied only when the source's color space equals default(BuilderKind); otherwise j
            // is added unmasked.
            if (a.__n29bb1b32d5a97f09afe76875())
            {
                j = ImageElement5.ApplyMask(j, aw, true, p);
            }
            else if (a.__n8fe09b03a3f518c860084491().GetColorSpace().Equals(default(BuilderKind)))
            {
                j = ImageElement5.ApplyMask(j, aw, false, false);
            }
        }

        b.__n0e5adb02bc38ca699b6bf8d1(j);
    }

    internal static void WriteNumberedFile(byte[] a)
    {
        using (RasterCanvas b = new RasterCanvas(a))
        {
            // The file name is a StringTable5 prefix, the counter formatted with a StringTable5
            // format, and a StringTable5 suffix, so each call writes a new name.
            string c = StringTable5.Lookup(-844191165) + fileCounter.ToString(StringTable5.Lookup(-844737086)) + StringTable5.Lookup(-844750529);

            b.fvps(c, ImageKind.Png);
        }
        fileCounter = fileCounter + 1;
    }

    /// <summary>
    /// Redraws the decoded image onto a new Bitmap of the same size and returns it as PNG bytes.
    /// </summary>
    internal static byte[] ConvertToPng(byte[] a, bool b)
    {
        using (var c = Image.FromStream(new MemoryStream(a)))
        {
            using (var d = new Bitmap(c.Width, c.Height))
            {
                using (var e = Graphics.FromImage(d))
                {
                    using (var f = new ImageAttributes())
                    {
                        if (b)
                        {
                            // A color key from White to White makes only pure white pixels
                            // transparent in the redrawn bitmap.
                            f.SetColorKey(System.Drawing.Color.White, System.Drawing.Color.White);
                        }

                        // The three points map the whole source rectangle onto the target corners
                        // unchanged: upper-left, upper-right and lower-left.
                        e.DrawImage(c, new PointF[] { new PointF(0, 0), new PointF(d.Width, 0), new PointF(0, d.Height) }, new RectangleF(0, 0, d.Width, d.Height), GraphicsUnit.Pixel, f);

                        using (var g = new MemoryStream())
                        {
                            d.Save(g, ImageFormat.Png);

                            return g.ToArray();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true for 1, 4, 8, 16 and 24; any other value, such as 2 or 32, gives false.
    /// </summary>
    internal static bool IsValidBitDepth(int a)
    {
        bool b = true;

        switch (a)
        {
            case 1:
            case 4:
            case 8:
            case 16:
            case 24:
                break;
            default:
                b = false;
                break;
        }

        return b;
    }
}


[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("TypedArray")]
[Priority(PriorityLevel.Normal)]
internal abstract class TypedArrayBase2 : BrushBase4
{
    private readonly ByteBuffer3 buffer;
    private readonly int length;
    private readonly int byteOffset;
    private readonly byte elementSize;

    /// <summary>
    /// b is the byte offset and c the element count. The offset must be a multiple of the element
    /// size, and the view must end inside the buffer. For example, with a size of 4, an offset of 6
    /// fails the first check; an offset of 8 with 3 elements needs 20 bytes, so a 16-byte buffer
    /// fails the second check.
    /// </summary>
    internal TypedArrayBase2(ByteBuffer3 a, int b, int c, ElementSizeInfo d)
    {
        elementSize = d.BytesPerElement;

        if (b % elementSize != 0)
        {
            ErrorHelper.ThrowStateFormatted(string.Format(StringTable5.Lookup(-845062250), elementSize));
        }

        if (b + c * elementSize > a.ByteLength)
        {
            ErrorHelper.ThrowStateFormatted(string.Format(StringTable5.Lookup(-845064121), c));
        }

        buffer = a;
        byteOffset = b;
        length = c;
    }

    [DomName("buffer")]
    public ByteBuffer3 Buffer
    {
        get
        {
            var a = this;
            return a.buffer;
        }
    }

    [DomName("byteLength")]
    public int ByteLength
    {
        get
        {
            var a = this;
            // Derived on each call from the element count and the element size, not stored.
            return a.length * a.elementSize;
        }
    }

    [DomName("byteOffset")]
    public int ByteOffset
    {
        get
        {
            var a = this;
            return a.byteOffset;
        }
    }

    [DomName("length")]
    public int Length
    {
        get
        {
            var a = this;
            return a.length;
        }
    }

    internal struct ElementSizeInfo
    {
        public readonly byte BytesPerElement;

        public ElementSizeInfo(byte a)
        {
            BytesPerElement = a;
        }
    }
}

internal abstract class FontWriterBase : GlyphPathRenderer
{
    protected internal DataSession session;

    private ScopedLogger dictionary;

    private string name;

    private ProjectSink sink;

    internal ConfigSection scope;

    private bool extensible = false;

    protected internal abstract string GetClassName();

    protected internal abstract void FillProperties(ScopedLogger p0);

    protected internal abstract void Finish();

    public FontWriterBase(DataSession a, string b, ProjectSink c, ConfigSection d)
    {
        session = a;
        name = b;
        sink = c;
        scope = d;
    }

    protected internal virtual string GetName()
    {
        var a = this;
        return a.name;
    }

    public bool IsExtensible()
    {
        var a = this;
        return a.extensible;
    }

    public void SetExtensible(bool a)
    {
        extensible = a;
    }

    /// <summary>
    /// Order matters here. The dictionary is opened, the fixed entries are written, the subclass
    /// adds its own through FillProperties, and the dictionary is released before Finish runs.
    /// </summary>
    protected internal override void Initialize()
    {
        dictionary = session.__nbbd5ebac9086e03bb5be237f(name);

        dictionary.Write(StringTable5.Lookup(-844737472), session.__n515fe23f9c07c9aa8e58173e(StringTable5.Lookup(-844735422)));
        dictionary.Write(StringTable5.Lookup(-845039016), session.__n515fe23f9c07c9aa8e58173e(GetClassName()));
        dictionary.Write(StringTable5.Lookup(-844739806), session.__n515fe23f9c07c9aa8e58173e(GetName()));
        dictionary.Write(StringTable5.Lookup(-845038998), 0);
        // Writes the fixed range 0 to 255, which matches the 256 entries that SetWidths binds.
        dictionary.Write(StringTable5.Lookup(-845038982), 255);

        // FontResourceWriter instances skip the entry built from sink. Every other subclass writes
        // it.
        if (!(this is FontResourceWriter))
        {
            dictionary.Write(StringTable5.Lookup(-844877449), sink.__ne83bb769eca03752181cd90b(__n77d38615aaba0ac3167a0395(), tvo.fezh()));
        }

        // Refers to the object under name plus a StringTable5 suffix. SetWidths binds that same
        // key, so the two must build it the same way.
        dictionary.Write(StringTable5.Lookup(-845039093), session.__nf238751f2070346df5093c26(name + StringTable5.Lookup(-845039093)));

        FillProperties(dictionary);
        session.Release(dictionary);

        Finish();
    }

    protected internal override void FinishGlyphs()
    {
    }

    /// <summary>
    /// Binds the first 256 widths as whole numbers. Math.Round rounds halves to even, so 2.5
    /// becomes 2 and 3.5 becomes 4. An array shorter than 256 throws.
    /// </summary>
    protected internal override void SetWidths(double[] a)
    {
        var b = new object[256];
        for (int c = 0; c < b.Length; c++)
        {
            b[c] = (int)Math.Round(a[c]);
        }

        session.Bind(name + StringTable5.Lookup(-845039093), b);
    }

    protected internal override void ApplyCharMap(IValueFormatter a)
    {
    }

    /// <summary>
    /// Writes a dictionary whose array holds 257 entries: a leading 0, then one entry for each of
    /// the codes 0 to 255.
    /// </summary>
    public static void BuildCharMap(DataSession a, string b, IValueFormatter c)
    {
        ScopedLogger d = a.__nbbd5ebac9086e03bb5be237f(b);
        d.Write(StringTable5.Lookup(-844737472), a.__n515fe23f9c07c9aa8e58173e(StringTable5.Lookup(-844877449)));

        object[] e = new object[257];

        e[0] = 0;

        for (int f = 0; f < 256; f++)
        {
            var g = c.__n487f7410cdcd3a7db89440b4(f);
            // When the formatter returns null for a code, that code gets a fixed StringTable5
            // fallback entry.
            e[f + 1] = g != null ? a.__n515fe23f9c07c9aa8e58173e(g) : a.__n515fe23f9c07c9aa8e58173e(StringTable5.Lookup(-844715107));
        }

        d.Write(StringTable5.Lookup(-845041425), e);
        a.Release(d);
    }

    /// <summary>
    /// Joins a StringTable5 prefix, this writer's name, a StringTable5 separator and a.
    /// </summary>
    protected internal virtual string GetQualifiedKey(string a)
    {
        var b = StringTable5.Lookup(-845039074);
        var c = this;

        var d = c.name;

        var e = StringTable5.Lookup(-844756051);

        var f = a;

        var g = b + d + e + f;

        return g;
    }
}

/// <summary>
/// Each setter writes one value under its own StringTable5 key. The two label setters pass the
/// string through alwx.CreateReference first.
/// </summary>
internal sealed class StreamAccessor : ScopedLogger
{
    public void SetFirstFlag(bool a)
    {
        var b = this;
        b.Write(StringTable5.Lookup(-845034002), a);
    }

    public void SetSecondFlag(bool a)
    {
        var b = this;
        b.Write(StringTable5.Lookup(-845033988), a);
    }

    public void SetThirdFlag(bool a)
    {
        var b = this;
        b.Write(StringTable5.Lookup(-845034102), a);
    }

    public void SetFourthFlag(bool a)
    {
        var b = this;
        b.Write(StringTable5.Lookup(-845034073), a);
    }

    public void SetFifthFlag(bool a)
    {
        var b = this;
        b.Write(StringTable5.Lookup(-845034057), a);
    }

    public void SetLabel(string a)
    {
        var b = this;
        b.Write(StringTable5.Lookup(-845033916), b.alwx.CreateReference(a));
    }

    public void SetLocalizedLabel(string a)
    {
        var b = this;
        b.Write(StringTable5.Lookup(-845033896), b.alwx.CreateReference(a));
    }
}

internal sealed class TextLayoutAdjuster : MemberAccessor
{
    public TextLayoutAdjuster()
    {
        TextLayoutAdjuster.Register(this);
    }

    protected static void Register(TextLayoutAdjuster a)
    {
    }

    /// <summary>
    /// Walks the children as Blocks and compares each block's gtvq with the previous block's gtvr.
    /// Index 1 always sets the gap c; later blocks replace it only with a smaller positive gap. e
    /// is the value of the block that gave the chosen gap.
    /// </summary>
    public static void ComputeSpacing(ExtentGroup a)
    {
        double e = a.GetFirstChild().__n075407b7edde781406566adf();
        double c = a.__n075407b7edde781406566adf();
        double d = a.GetFirstChild().gtvr;

        int slot = 0;
        ElementList3<object> children = a.Children;
        while (slot < children.eviz)
        {
            var f = (Block)children[slot];
            var index = slot++;

            if (index != 0)
            {
                if (index == 1)
                {
                    c = d - f.gtvq;
                    e = f.__n075407b7edde781406566adf();
                }
                else if (d - f.gtvq < c && d > f.gtvq)
                {
                    c = d - f.gtvq;
                    e = f.__n075407b7edde781406566adf();
                }

                d = f.gtvr;
            }
        }

        // For example, e = 12 and c = 3 give Spacing = 15 * 10 / 12 = 12.5, and Offset drops by 3.
        // An e of 0 makes this a double division by zero.
        a.Spacing = (e + c) * 10 / e;
        a.Offset -= c;
    }

    /// <summary>
    /// Imported groups are left as they are. For the others, a value of 10 from
    /// __n075407b7edde781406566adf lowers Offset by 2.
    /// </summary>
    public static void ApplyFallback(ExtentGroup a)
    {
        if (!a.IsImported)
        {
            a.Spacing = ExtentGroup.FallbackSize;
            a.Offset -= a.__n075407b7edde781406566adf() * 0.2;
        }
    }

    /// <summary>
    /// ComputeSpacing needs at least two children to find a gap, so groups with fewer use the
    /// fallback.
    /// </summary>
    public static void ArrangeLines(ExtentGroup a)
    {
        if (a.Children.eviz > 1)
        {
            TextLayoutAdjuster.ComputeSpacing(a);
        }
        else
        {
            TextLayoutAdjuster.ApplyFallback(a);
        }
    }
}

internal sealed class TextCollector2
{
    private egu[] groups;

    internal egu[] GetGroups()
    {
        var a = this;
        return a.groups;
    }

    /// <summary>
    /// Walks elements in ascending key order. Each element either joins the current row or starts a
    /// new one, and its characters are then sorted into word buckets and space cells keyed by x
    /// position rounded to 2 decimals.
    /// </summary>
    public void Layout(List<TextElement2> a)
    {
        var q = default(double);
        egu b = null;
        var e = new SortedList<double, egu>();

        var h = false;
        var d = new BucketItem();

        var p = GroupByBaseline(a);

        for (int i = 0; i < p.Count; i++)
        {
            var c = p.Keys[i];
            foreach (var f in p[c])
            {
                var z = f.dlme(f.dlit().dtfm());
                q = z;

                if (b != null)
                {
                    // Text that is empty after trimming spaces and underscores cannot be taller
                    // than the current row's bhek value.
                    if (f.dliq().btip().Trim(' ').Trim('_').Length == 0)
                    {
                        q = Math.Min(q, b.bhek());
                    }
                }

                var k = c + q;
                var r = c + (k - c) / 2;
                // A new row starts when there is no row yet, or when the element lies past bheo
                // with its midpoint beyond bhem, or when its midpoint is beyond bhem plus the
                // row's own span and it lies past bhel.
                if (b == null || (c > b.bheo() && r > b.bhem() || r > b.bhem() + (b.bhem() - b.bhel()) && c > b.bhel()))
                {
                    // Large jumps insert empty rows. With bhem = 100, bhek = 10 and c = 140, the
                    // value 140 is past 130, so rows are added at keys 136.67 and 133.33. With c =
                    // 115, one row is added at 110.
                    if (b != null && b.bhek() != 0 && c > b.bhem() + b.bhek())
                    {
                        if (c > b.bhem() + b.bhek() * 3)
                        {
                            GetOrAddRow(c, e, c - b.bhek() / 3, out bool dr);
                            GetOrAddRow(c, e, c - b.bhek() / 3 * 2, out bool ds);
                        }
                        else
                        {
                            GetOrAddRow(c, e, c - b.bhek() / 2, out bool dr);
                        }
                    }

                    // A row's end is set only when the row is first created. Rows that already
                    // exist keep their end unless a shorter k lowers it below.
                    b = GetOrAddRow(c, e, c, out bool created);
                    if (created)
                    {
                        b.bhen(k);
                    }

                    d = null;
                    h = false;
                }
                else if (k < b.bhem())
                {
                    b.bhen(k);
                }

                var st = f.dliq().btip();
                var slot = 0;
                // h is true inside a word and d is that word's bucket. A space ends the word and
                // becomes its own cell. A non-space either extends the open bucket or starts a new
                // one keyed at its x position.
                foreach (var dt in st)
                {
                    var du = Math.Round(f.dlix(slot), 2);

                    if (h)
                    {
                        if (dt == ' ')
                        {
                            h = false;
                            d = null;

                            b.bhei().bcgf(du, new SpacedCellLayout(f, slot));
                        }
                        else
                        {
                            d.gofj(slot);
                            d.gofb(dt);
                        }
                    }
                    else
                    {
                        if (dt != ' ')
                        {
                            h = true;

                            if (d == null)
                            {
                                d = new BucketItem();
                                d.gofh(slot);
                                d.gofj(slot);
                                b.bhei().bcgf(du, d);

                                d.gofb(dt);
                            }

                            d.gofe().alzg(du, f);
                        }
                        else
                        {
                            b.bhei().bcgf(du, new SpacedCellLayout(f, slot));
                        }
                    }

                    slot++;
                }
                // Words never run across elements: any word still open ends with its element.
                if (h)
                {
                    h = false;
                    d = null;
                }
            }
        }

        TextCollector2.RemoveDuplicateWords(e);
        TextCollector2.RemoveEmptyColumns(e);

        // Values are copied in reverse order, so the row with the highest key comes first.
        groups = new egu[e.Count];
        for (int i = e.Count - 1; i >= 0; i--)
        {
            var v = e.Values[i];
            groups[e.Count - 1 - i] = v;
        }
    }

    /// <summary>
    /// In each row, each bucket not already marked marks every other bucket with the same text
    /// whose gofk() passes both MathHelper.apdw checks, one with 1 and one with a fifth of that
    /// bucket's dllz value. A marked bucket does not mark others, so the first of each matching
    /// group stays.
    /// </summary>
    private static void RemoveDuplicateWords(SortedList<double, egu> a)
    {
        for (int g = 0; g < a.Count; g++)
        {
            var e = a.Values[g];
            var f = new ResourceMap<BucketItem, ContentStreamList>();

            for (int h = 0; h < e.bhei().Count; h++)
            {
                var l = e.bhei().bcgh(h);

                for (int i = 0; i < l.Count; i++)
                {
                    var c = l[i];

                    if (!f.ContainsKey(c))
                    {
                        for (int j = 0; j < e.bhei().Count; j++)
                        {
                            var k = e.bhei().bcgh(j);

                            for (int v = 0; v < k.Count; v++)
                            {
                                var b = k[v];

                                if (!ReferenceEquals(b, c) && MathHelper.apdw(b.gofk(), c.gofk(), 1d) && MathHelper.apdw(b.gofk(), c.gofk(), b.gofe().alzk().dllz(0, 0, false) / 5) && string.CompareOrdinal(b.gofd(), c.gofd()) == 0)
                                {
                                    f[b] = k;
                                }
                            }
                        }
                    }
                }
            }

            // Removal waits until the scan ends, and each bucket is removed from the list it was
            // found in.
            foreach (var ds in f.Keys)
            {
                f[ds].Remove(ds);
            }
        }
    }

    /// <summary>
    /// Gathers the keys whose lists are empty during the scan and removes them from bhei() only
    /// afterwards.
    /// </summary>
    private static void RemoveEmptyColumns(SortedList<double, egu> a)
    {
        for (int i = 0; i < a.Count; i++)
        {
            var e = a.Values[i];

            var f = new ResourceMap<double, egu>();
            foreach (var g in e.bhei())
            {
                if (g.Value.Count == 0)
                {
                    f.Add(g.Key, e);
                }
            }

            foreach (double h in f.Keys)
            {
                e.bhei().Remove(h);
            }
        }
    }

    /// <summary>
    /// Looks up the row at key c. A new row is built from a, so extra rows are stored under lower
    /// keys but built from the current element's key. d reports whether a row was created.
    /// </summary>
    private static egu GetOrAddRow(double a, SortedList<double, egu> b, double c, out bool d)
    {
        egu e;

        if (!b.TryGetValue(c, out e))
            e = null;

        if (e != null)
        {
            d = false;
        }
        else
        {
            e = new egu(a);
            b.Add(c, e);
            d = true;
        }

        return e;
    }

    /// <summary>
    /// Groups by the exact double returned by dliy(0). Elements with equal keys keep their input
    /// order.
    /// </summary>
    private SortedList<double, List<TextElement2>> GroupByBaseline(List<TextElement2> a)
    {
        var b = new SortedList<double, List<TextElement2>>();
        foreach (var d in a)
        {
            var e = d.dliy(0);

            if (!b.ContainsKey(e))
            {
                b.Add(e, new List<TextElement2>());
            }

            b[e].Add(d);
        }

        return b;
    }

}
