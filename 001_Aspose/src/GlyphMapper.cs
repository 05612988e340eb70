/*
 * Writes a font object to a PdfWriter2 in two parts: first a descriptor built from the cmap table,
 * then the FontTable2 built from the same store and table.
 */
using System;
internal sealed class GlyphMapper : FontMetricsBase
{
    [FieldFlag]
    private GlyphCmapTable cmapTable;

    private FontTable2 fontTable;

    internal GlyphMapper(BlockStore store, GlyphCmapTable table)
        : base(store)
    {
        cmapTable = table;
        fontTable = new FontTable2(store, table);
    }

    public override void WriteTo(PdfWriter2 writer)
    {
        // The descriptor goes first, then the font table.
        WriteDescriptor(writer);
        fontTable.WriteTo(writer);
    }

    private void WriteDescriptor(PdfWriter2 writer)
    {
        // The entries sit between bfug and bfuh for this object. The two tgl calls are closed by
        // the two tgm calls at the end, in nesting order.
        writer.bfug(this);
        writer.tgl();
        writer.tgi(StringTable.xjd(-301245151), StringTable.xjd(-301248302));
        writer.tgi(StringTable.xjd(-301245176), GetSubtypeName());
        // The value is a string-table prefix followed by the table's cjql.
        writer.tgj(StringTable.xjd(-301248306), StringTable.xjd(-301357307) + cmapTable.cjql);
        writer.tgi(StringTable.xjd(-301248450), StringTable.xjd(-301248477));
        writer.tgi(StringTable.xjd(-301248493), fontTable.byzw());
        writer.tgi(StringTable.xjd(-301248507), 1000);
        writer.tgi(StringTable.xjd(-301248397), cmapTable.GetFaceName());
        writer.tgi(StringTable.xjd(-301248406));
        writer.tgl();
        writer.tgi(StringTable.xjd(-301248420));
        writer.tgm();
        writer.tgm();
        writer.bfuh(this);
    }

    /// <summary>
    /// FontContext 2 maps to one name, 0 and 1 share another, and any other value throws
    /// InvalidOperationException.
    /// </summary>
    private string GetSubtypeName()
    {
        switch (cmapTable.bikn())
        {
        default:
            throw new InvalidOperationException(StringTable.xjd(-301248013));
        case (FontContext)2:
            return StringTable.xjd(-301248113);
        case (FontContext)0:
        case (FontContext)1:
            return StringTable.xjd(-301248101);
        }
    }
}
