/*
 * Reads a fill record into a Fill: bytes 0 to 5 set the fill and shadow foreground, background and
 * pattern cells. OnRead stores the raw values; OnEndRead then finds an inherited Fill and resolves
 * each cell's formula against the matching inherited cell, passing byte 7 and a distinct
 * power-of-two flag per cell.
 */
using Aspose.Diagram;

internal sealed class FillStyleRecord : FormulaRecordReader
{
    private Fill targetFill;
    private byte[] recordData;
    private int fixApplyMode;

    public FillStyleRecord(DocumentContext2 s, Fill shape, byte[] data)
        : base(s, data, shape.Node, 8)
    {
        targetFill = shape;
        recordData = data;
        fixApplyMode = s.GetApplyMode();
    }

    protected override void OnEndRead()
    {
        // Cell indexes 0 to 5 and flags 1 to 32 below follow the same order as the bytes read in
        // OnRead.
        int applyMode = recordData[7];

        Fill resource = FindResourceFill();

        // With no inherited fill, a null source formula is passed for every cell.
        ResolveUnitFormula(targetFill.FillForegnd.Ufe, resource == null ? null : resource.FillForegnd.Ufe, 0, applyMode, 1);
        ResolveUnitFormula(targetFill.FillBkgnd.Ufe, resource == null ? null : resource.FillBkgnd.Ufe, 1, applyMode, 2);
        ResolveUnitFormula(targetFill.FillPattern.Ufe, resource == null ? null : resource.FillPattern.Ufe, 2, applyMode, 4);

        ResolveUnitFormula(targetFill.ShdwForegnd.Ufe, resource == null ? null : resource.ShdwForegnd.Ufe, 3, applyMode, 8);
        ResolveUnitFormula(targetFill.ShdwBkgnd.Ufe, resource == null ? null : resource.ShdwBkgnd.Ufe, 4, applyMode, 16);
        ResolveUnitFormula(targetFill.ShdwPattern.Ufe, resource == null ? null : resource.ShdwPattern.Ufe, 5, applyMode, 32);
    }

    protected override void OnRead()
    {
        ReadFillForeground();
        ReadFillBackground();
        ReadFillPattern();
        ReadShadowForeground();
        ReadShadowBackground();
        ReadShadowPattern();
    }

    /// <summary>
    /// A master shape takes precedence, and its own Fill is used unless null or default, in which
    /// case its fill style chain is searched; only without a master are the page style, then the
    /// document style, tried. Returns null when none of them exists.
    /// </summary>
    private Fill FindResourceFill()
    {
        Fill result = null;

        if (GetMasterShape() != null)
        {
            if (GetMasterShape().Fill == null || GetMasterShape().Fill.IsDefault)
            {
                result = FindFill(GetMasterShape().FillStyle);
            }
            else
            {
                result = GetMasterShape().Fill;
            }
        }
        else if (GetShapeState().GetPageStyle() != null)
        {
            result = FindFill(GetShapeState().GetPageStyle().FillStyle);
        }
        else if (GetShapeState().GetDocumentStyle() != null)
        {
            result = FindFill(GetShapeState().GetDocumentStyle().FillStyle);
        }

        return result;
    }

    /// <summary>
    /// Follows FillStyle links to the first non-default Fill; if every link is default, the last
    /// Fill seen is returned, and a null start returns null.
    /// </summary>
    private Fill FindFill(StyleSheet ss)
    {
        Fill fill = null;

        while (ss != null)
        {
            fill = ss.Fill;

            if (!fill.IsDefault) break;

            ss = ss.FillStyle;
        }

        return fill;
    }

    private void ReadFillForeground()
    {
        targetFill.FillForegnd.Value = DataConversionHelper.ByteToInvariantString(recordData[0]);
    }

    private void ReadFillBackground()
    {
        targetFill.FillBkgnd.Value = DataConversionHelper.ByteToInvariantString(recordData[1]);
    }

    /// <summary>
    /// The two pattern cells go through ReadRawValue with a byte index instead of the
    /// byte-to-string conversion used for the other four cells.
    /// </summary>
    private void ReadFillPattern()
    {
        ReadRawValue(targetFill.FillPattern, 2);
    }

    private void ReadShadowForeground()
    {
        targetFill.ShdwForegnd.Value = DataConversionHelper.ByteToInvariantString(GetData()[3]);
    }

    private void ReadShadowBackground()
    {
        targetFill.ShdwBkgnd.Value = DataConversionHelper.ByteToInvariantString(GetData()[4]);
    }

    private void ReadShadowPattern()
    {
        ReadRawValue(targetFill.ShdwPattern, 5);
    }
}
