/*
 * Decodes a Line's ten cells from a binary block at fixed byte offsets, then resolves each cell's
 * unit formula against an inherited line. The base reader receives the bytes, the line's node and
 * 35. __n7fb7938691605ba2e77dbec2 fills the cell values. OnEndRead hands ResolveUnitFormula each
 * cell's Ufe, the inherited cell's Ufe, an index from 0 to 9 and one bit of a mask. The inherited
 * line comes from the master shape when there is one, otherwise from the shape state's style
 * chains.
 */
using System;
using Aspose.Diagram;

internal sealed class LineFormatRecord : FormulaRecordReader
{
    private Aspose.Diagram.Line line;
    private Byte[] data;
    /// <summary>
    /// Set from e.wcf(); ReadLineColor treats the value 6 differently.
    /// </summary>
    private Int32 version;

    public LineFormatRecord(DocumentContext2 e, Aspose.Diagram.Line f, BlockSegment i)
     : base(e, i.GetData(), f.Node, 35)
    {
        line = f;
        data = i.GetData();
        version = e.wcf();
    }

    public LineFormatRecord(DocumentContext2 e, Aspose.Diagram.Line f, Byte[] i)
     : base(e, i, f.Node, 35)
    {
        line = f;
        data = i;
        version = e.wcf();
    }

    override protected void OnEndRead()
    {
        // The Int32 at byte 31 acts as a per-cell mask: cell index n is paired with bit 2^n, e.g.
        // LineCap is index 7 with 128 and LineColorTrans is index 9 with 512.
        Int32 e = BinaryConverter.ReadInt32(data, 31);
        // May be null, and then null is passed for every inherited Ufe.
        Aspose.Diagram.Line f = GetInheritedLine();
        ResolveUnitFormula(line.LineWeight.Ufe, f == null ? null : f.LineWeight.Ufe, 0, e, 1);
        ResolveUnitFormula(line.LineColor.Ufe, f == null ? null : f.LineColor.Ufe, 1, e, 2);
        ResolveUnitFormula(line.LinePattern.Ufe, f == null ? null : f.LinePattern.Ufe, 2, e, 4);
        ResolveUnitFormula(line.Rounding.Ufe, f == null ? null : f.Rounding.Ufe, 3, e, 8);
        ResolveUnitFormula(line.EndArrowSize.Ufe, f == null ? null : f.EndArrowSize.Ufe, 4, e, 16);
        ResolveUnitFormula(line.BeginArrow.Ufe, f == null ? null : f.BeginArrow.Ufe, 5, e, 32);
        ResolveUnitFormula(line.EndArrow.Ufe, f == null ? null : f.EndArrow.Ufe, 6, e, 64);
        ResolveUnitFormula(line.LineCap.Ufe, f == null ? null : f.LineCap.Ufe, 7, e, 128);
        ResolveUnitFormula(line.BeginArrowSize.Ufe, f == null ? null : f.BeginArrowSize.Ufe, 8, e, 256);
        ResolveUnitFormula(line.LineColorTrans.Ufe, f == null ? null : f.LineColorTrans.Ufe, 9, e,
                512);
    }

    override protected void __n7fb7938691605ba2e77dbec2()
    {
        ReadLineWeight();
        ReadLineColor();
        ReadLinePattern();
        ReadRounding();
        ReadEndArrowSize();
        ReadBeginArrow();
        ReadEndArrow();
        ReadLineCap();
        ReadBeginArrowSize();
        ReadLineColorTrans();
    }

    /// <summary>
    /// Precedence is the master's own Line unless it is null or IsDefault, then the master's
    /// LineStyle chain. With no master, the chain from waf() is used, and the chain from wad() only
    /// when waf() is null. The result is null when none of these exists.
    /// </summary>
    private Aspose.Diagram.Line GetInheritedLine()
    {
        Aspose.Diagram.Line e = null;
        if (GetMasterShape() != null)
        {
            if (GetMasterShape().Line == null || GetMasterShape().Line.IsDefault)
            {
                e = FindStyleLine(GetMasterShape().LineStyle);
            }
            else
            {
                e = GetMasterShape().Line;
            }
        }
        else
        {
            if (GetShapeState().waf() != null)
            {
                e = FindStyleLine(GetShapeState().waf().LineStyle);
            } else
            {
                if (GetShapeState().wad() != null)
                {
                    e = FindStyleLine(GetShapeState().wad().LineStyle);
                }
            }
        }
        return e;
    }

    /// <summary>
    /// Follows LineStyle links until a Line is not IsDefault; if every Line is default, the last
    /// one visited is returned, and null comes back only when e starts out null.
    /// </summary>
    private Aspose.Diagram.Line FindStyleLine(Aspose.Diagram.StyleSheet e)
    {
        Aspose.Diagram.Line f = null;
        for (; e != null; e = e.LineStyle)
        {
            f = e.Line;
            if (!f.IsDefault)
            {
                break;
            }
        }
        return f;
    }

    private void ReadLineWeight()
    {
        ReadValue(line.LineWeight, 1);
    }

    private void ReadLineColor()
    {
        // Version 6 stores the color as one byte at offset 9, converted to text; other versions go
        // through ReadValue at offset 10.
        if (version == 6)
        {
            line.LineColor.Value = DataConversionHelper.ByteToInvariantString(data[9]);
        }
        else
        {
            ReadValue(line.LineColor, 10);
        }
    }

    /// <summary>
    /// The pattern and the two arrow sizes are single bytes (offsets 14, 24 and 28) cast straight
    /// to their enums.
    /// </summary>
    private void ReadLinePattern()
    {
        line.LinePattern.Value = (LinePatternValue)data[14];
    }

    private void ReadRounding()
    {
        ReadValue(line.Rounding, 16);
    }

    private void ReadEndArrowSize()
    {
        line.EndArrowSize.Value = (ArrowSizeValue)data[24];
    }

    private void ReadBeginArrow()
    {
        ReadRawValue(line.BeginArrow, 25);
    }

    private void ReadEndArrow()
    {
        ReadRawValue(line.EndArrow, 26);
    }

    private void ReadLineCap()
    {
        ReadValue(line.LineCap, 27);
    }

    private void ReadBeginArrowSize()
    {
        line.BeginArrowSize.Value = (ArrowSizeValue)data[28];
    }

    private void ReadLineColorTrans()
    {
        line.LineColorTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(data[13]);
    }
}
