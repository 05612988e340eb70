/// <summary>
/// Represents the "gasp" font table: a leading ushort kept in flags, a ushort record count, and
/// that many pairs of (max ppem, behavior). Each getter calls Load before returning. LoadFrom
/// parses the data only when GetOwnsSource is false, and Serialize writes its own bytes only when
/// it is true; otherwise both defer to the base. The copy method takes the flags and records from
/// another GlyphTable3.
/// </summary>
internal sealed class GlyphTable3 : DataBlock7
{
    private ushort flags;
    private System.Collections.Generic.List<GlyphTable3.GaspRange> ranges = new System.Collections.Generic.List<GlyphTable3.GaspRange>();
    internal GlyphTable3(ComponentRegistry3 a, OpenTypeFont b) : base(a, b)
    {
    }
    internal GlyphTable3(FallbackChainNode a, uint b, uint c, uint d) : base(a, b, c, d)
    {
    }
    public static string GetTableTag()
    {
        return "gasp";
    }
    public ushort GetFlags()
    {
        this.Load();
        return flags;
    }
    public ushort GetRecordCount()
    {
        this.Load();
        return (ushort)ranges.Count;
    }
    public System.Collections.Generic.List<GlyphTable3.GaspRange> GetRecords()
    {
        this.Load();
        return ranges;
    }
    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader a)
    {
        base.__n4deed728285d7e8fddd012cd(a);
    }
    internal override void LoadFrom(BigEndianReader a)
    {
        base.LoadFrom(a);
        if (!this.GetOwnsSource())
        {
            // Reading starts at the offset returned by GetLength.
            a.Seek(this.GetLength());
            this.flags = a.ReadUInt16();
            // Each record takes two ushorts, so a count of 2 reads 8 bytes after the two header
            // values.
            ushort b = a.ReadUInt16();
            // A fresh list is built here, so a repeated load does not append to earlier records.
            this.ranges = new System.Collections.Generic.List<GlyphTable3.GaspRange>();
            for (int c = 0; c < b; c++)
            {
                GlyphTable3.GaspRange d;
                d = default(GlyphTable3.GaspRange);
                d.SetRangeMaxPpem(a.ReadUInt16());
                // The raw value is cast straight to the enum, so bits that no named flag covers
                // are kept.
                d.SetBehavior((GlyphTable3.GaspBehavior)a.ReadUInt16());
                this.ranges.Add(d);
            }
        }
    }
    internal override void Serialize(out byte[] a, out uint b, out uint c)
    {
        FontWriter3 e = default;
        if (this.GetOwnsSource())
        {
            using (System.IO.MemoryStream d = new System.IO.MemoryStream())
            {
                using (FontWriter3 h = new FontWriter3(d, true))
                {
                    e = h;
                    e.WriteUInt16(this.flags);
                    // The layout matches what LoadFrom reads: flags, count, then each max ppem
                    // followed by its behavior.
                    e.WriteUInt16((ushort)this.ranges.Count);
                    for (int f = 0; f < this.ranges.Count; f++)
                    {
                        e.WriteUInt16(this.ranges[f].GetRangeMaxPpem());
                        e.WriteUInt16(System.Convert.ToUInt16(this.ranges[f].GetBehavior()));
                    }
                    // FinishWrite fills the three outputs from the writer and stream. The return
                    // happens inside the usings, so both are disposed afterwards.
                    this.FinishWrite(e, d, out a, out b, out c);
                    return;
                }
            }
        }
        base.Serialize(out a, out b, out c);
    }
    /// <summary>
    /// A null argument does nothing, and a non-GlyphTable3 throws CipherException with error 3005
    /// and the "gasp" tag. Records are appended to the current list, which is not cleared first.
    /// </summary>
    internal override void __n13c259144b9684caed529411(DataBlock7 a)
    {
        GlyphTable3 b = default;
        if (a == null)
        {
            return;
        }
        GlyphTable3 f = a as GlyphTable3;
        b = f;
        if (b == null)
        {
            throw ExceptionHelper2.ajoh(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[]{GetTableTag()}));
        }
        this.flags = b.GetFlags();
        for (int c = 0; c < b.GetRecordCount(); c++)
        {
            GlyphTable3.GaspRange d;
            d = default(GlyphTable3.GaspRange);
            d.SetRangeMaxPpem(b.GetRecords()[c].GetRangeMaxPpem());
            d.SetBehavior(b.GetRecords()[c].GetBehavior());
            ranges.Add(d);
        }
    }
    /// <summary>
    /// GaspRange is a struct, so indexing GetRecords() yields a copy. Calling a setter on that copy
    /// does not change the stored record.
    /// </summary>
    public struct GaspRange
    {
        private ushort rangeMaxPpem;
        private GlyphTable3.GaspBehavior behavior;
        public readonly ushort GetRangeMaxPpem()
        {
            ref readonly GlyphTable3.GaspRange a = ref this;
            return a.rangeMaxPpem;
        }
        internal void SetRangeMaxPpem(ushort a)
        {
            this.rangeMaxPpem = a;
        }
        public readonly GlyphTable3.GaspBehavior GetBehavior()
        {
            ref readonly GlyphTable3.GaspRange a = ref this;
            return a.behavior;
        }
        internal void SetBehavior(GlyphTable3.GaspBehavior a)
        {
            this.behavior = a;
        }
    }
    /// <summary>
    /// Flag values combine bitwise. Reserved, 65520 (0xFFF0), covers every bit above the four named
    /// flags.
    /// </summary>
    [System.Flags]
    public enum GaspBehavior : ushort
    {
        neither = 0,
        GASP_GRIDFIT = 1,
        GASP_DOGRAY = 2,
        GASP_SYMMETRIC_GRIDFIT = 4,
        GASP_SYMMETRIC_SMOOTHING = 8,
        Reserved = 65520,
    }
}
