/*
 * Writes one XML part for a single formula cell. It emits a declaration and a raw opening fragment
 * that embeds a value from the export context. Then comes one element whose attributes give the
 * cell's name, the stored index and a fixed value, plus one more attribute when avdj() is true. A
 * raw closing fragment ends the part.
 */
using System.Diagnostics;

internal sealed class CellLinkWriter : PartWriterBase
{
    internal CellLinkWriter(int index, FormulaCell cell, ExportContext7 context)
    {
        this.index = index;
        this.cell = cell;
        this.context = context;
    }

    internal override void WriteCellLink(XmlStreamWriter writer)
    {
        writer.WriteDeclaration();
        writer.WriteRawString(StringTable.xjd(-301104793) + context.caor.abjl() + StringTable.xjd(-301376888));
        writer.WriteSimpleElement(StringTable.xjd(-301284523));
        // CellIndexToName takes a zero-based row and column, so row 0, column 2 is written as
        // "C1".
        writer.WriteEscapedAttribute(StringTable.xjd(-301432573), Aspose.Cells.CellsHelper.CellIndexToName(cell.avdb, cell.avdc));
        writer.WriteEscapedAttribute(StringTable.xjd(-301453147), EnumStringConverter.adba(index));
        writer.WriteEscapedAttribute(StringTable.xjd(-301432565), StringTable.xjd(-301362082));
        if (cell.avdj() == true)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301288514), StringTable.xjd(-301362082));
        }
        writer.WriteFullEndElement();
        writer.WriteRawString(StringTable.xjd(-301104818));
        writer.WriteNewLineIfIndented();
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int index;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private FormulaCell cell;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private ExportContext7 context;
}
