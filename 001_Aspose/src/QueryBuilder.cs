/*
 * Collects settings in a fluent style and assembles them into a FormulaHandle. Most Add methods
 * forward straight to an inner CipherBuilder, while extra items, filters and the descriptor are
 * held here until a build call. Either build method needs a descriptor and a reader whose Value()
 * is a FunctionWrapper. It applies that wrapper and the queued items to the inner builder, builds
 * it, and wraps the result with the descriptor. Any filters are then attached as tags.
 */
using System;
using Aspose.Cells.Charts;
using System.Collections.Generic;

internal sealed class QueryBuilder
{
    /// <summary>
    /// Receives most settings as they are added; only the two Build methods call its Build.
    /// </summary>
    CipherBuilder builder;
    private List<ExtraItem> items = new List<ExtraItem>();
    private List<DataSource> filters = new List<DataSource>();

    /// <summary>
    /// Set by SetTypeDescriptor or any SetColumnType method; each call replaces the previous value,
    /// so the last one wins.
    /// </summary>
    SignerInfo descriptor;

    #region ----- Public custom constructors -----
    /// <summary>
    /// Passes StreamHandle.buvt as the default id to the full constructor.
    /// </summary>
    public QueryBuilder(ByteBuffer7 office, ByteBuffer7 area)
        : this(StreamHandle.buvt, office, area)
    {
    }

    public QueryBuilder(int idSeq, ByteBuffer7 office, ByteBuffer7 area)
    {
        this.builder = new CipherBuilder(idSeq, office, area);
    }
    #endregion

    #region ----- Public methods -----

    public QueryBuilder AddPayload(byte[] colData)
    {
        this.builder.tdw(colData);
        return this;
    }

    public QueryBuilder AddValue(ExtensionA dataType)
    {
        this.builder.tdu(dataType);
        return this;
    }

    /// <summary>
    /// Items are only queued here; ApplyFunction hands them to the builder after the key is set.
    /// </summary>
    public QueryBuilder AddItem(ExtraItem ut)
    {
        this.items.Add(ut);
        return this;
    }

    public QueryBuilder AddTimestamp(DateTime dt)
    {
        this.builder.SetIv(new ArgsContext(dt));
        return this;
    }

    public QueryBuilder AddDateValue(ArgsContext dt)
    {
        this.builder.SetIv(dt);
        return this;
    }

    public QueryBuilder AddHeader(byte[] jmeno)
    {
        this.builder.tdv(jmeno);
        return this;
    }

    public QueryBuilder AddTrailer(byte[] addr)
    {
        this.builder.tdy(addr);
        return this;
    }

    public QueryBuilder AddBlock(byte[] info)
    {
        this.builder.SetHeader(info);
        return this;
    }

    public QueryBuilder AddFooter(byte[] typ)
    {
        this.builder.tdx(typ);
        return this;
    }

    public QueryBuilder SetTypeDescriptor(SignerInfo formula)
    {
        this.descriptor = formula;
        return this;
    }

    public QueryBuilder SetColumnType(int columnIndex, ColumnTypeInfo dataType)
    {
        // The index is checked before anything is stored, so a rejected call leaves the current
        // descriptor unchanged; the exception message embeds the index.
        if (!ColumnTypeInfo.vle(columnIndex))
        {
            throw new ArgumentException(StringTable.xjd(-301788338) + columnIndex.ToString() + StringTable.xjd(-301788995));
        }

        this.descriptor = new SignerInfo(columnIndex, dataType.vlg());
        return this;
    }

    public QueryBuilder SetColumnTypeFromKind(int columnIndex, GroupResult level)
    {
        if (!GroupResult.bjiz(columnIndex))
        {
            throw new ArgumentException(StringTable.xjd(-301788338) + columnIndex.ToString() + StringTable.xjd(-301789042));
        }

        descriptor = new SignerInfo(columnIndex, (WritableContent)level.bjje());
        return this;
    }

    public QueryBuilder SetColumnTypeFromCode(int columnIndex, DigestInfoWrapper columnType)
    {
        if (!DigestInfoWrapper.IsValidSize(columnIndex))
        {
            throw new ArgumentException(StringTable.xjd(-301788338) + columnIndex.ToString() + StringTable.xjd(-301788968));
        }

        this.descriptor = new SignerInfo(columnIndex, columnType.GetDigestInfo());
        return this;
    }

    public QueryBuilder AddFilter(DataSource columnType)
    {
        this.filters.Add(columnType);
        return this;
    }

    public FormulaHandle BuildFromSource(IValueReader pivotTableType)
    {
        // Checked first, so a build without a descriptor throws before the inner builder is
        // touched.
        if (descriptor == null)
        {
            throw new InvalidOperationException(StringTable.xjd(-301789138));
        }

        FunctionWrapper hs = pivotTableType.Value() as FunctionWrapper;
        if (hs == null)
        {
            throw new ArgumentException(StringTable.xjd(-301789177));
        }

        // Applied before Build is called, so that call sees the key and the queued items.
        this.ApplyFunction(hs);

        StreamHandle info = this.builder.Build();

        // The built handle and the descriptor are paired in a DerSequence and passed to the writer
        // factory for a target; BuildFromStream differs only in using the source variant.
        ByteBuffer4 rec = ConversionHelper2.CreateWriterForTarget(pivotTableType, new DerSequence(info, this.descriptor));
        return this.CreateResult(info, rec);
    }

    public FormulaHandle BuildFromStream(IValueStream pvt)
    {
        if (descriptor == null)
        {
            throw new InvalidOperationException(StringTable.xjd(-301789138));
        }

        FunctionWrapper hs = pvt.Value() as FunctionWrapper;
        if (hs == null)
        {
            throw new ArgumentException(StringTable.xjd(-301789177));
        }

        this.ApplyFunction(hs);

        StreamHandle info = this.builder.Build();

        ByteBuffer4 rec = ConversionHelper2.CreateWriterForSource(pvt, new DerSequence(info, this.descriptor));
        return this.CreateResult(info, rec);
    }

    private void ApplyFunction(FunctionWrapper hs)
    {
        this.builder.SetKey(hs);
        // With no items queued, tdu is not called at all rather than called with an empty array.
        if (this.items.Count > 0)
        {
            this.builder.tdu(items.ToArray());
        }
    }

    private FormulaHandle CreateResult(StreamHandle info, ByteBuffer4 recs)
    {
        // Without filters the shorter ResultPacket constructor is used; otherwise each filter's
        // xlf() value becomes one Asn1Tag, in the order the filters were added.
        if (this.filters.Count < 1)
        {
            return new FormulaHandle(new ResultPacket(info, this.descriptor, recs));
        }

        Asn1Tag[] idxes = new Asn1Tag[this.filters.Count];
        for (int i = 0; i < idxes.Length; i++)
        {
            idxes[i] = new Asn1Tag(this.filters[i].xlf());
        }

        return new FormulaHandle(new ResultPacket(info, this.descriptor, recs, idxes));
    }
    #endregion
}
