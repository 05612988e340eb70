/// <summary>
/// Decodes a shape's fill and shadow settings from a binary record into a Fill, then resolves each
/// cell's unit formula against an inherited fill. OnRead reads fields at fixed byte offsets and
/// reads more groups of fields as the record gets longer. Several colour fields switch between a
/// one-byte form and ReadValue, depending on the context version. OnEndRead then reads a 16-bit
/// flag word and calls ResolveUnitFormula once per cell, passing that cell's index, its bit and the
/// matching inherited formula. The inherited fill comes from the master shape, or else from the
/// shape's fill style chain, or else from the stylesheet's.
/// </summary>
internal sealed class FillWriter2 : FormulaRecordReader
{
    private Aspose.Diagram.Fill fill;

    private byte[] data;

    private int version;

    protected override void OnRead()
    {
        ReadFillForegnd();
        ReadFillForegndTrans();
        ReadFillBkgnd();
        // The first three fields are read from every record. Each guard from here on reads a field
        // only when the record is longer than its threshold. For example, a 40-byte record reads
        // shadow offset X, which starts at byte 23, but skips offset Y, which needs more than 41
        // bytes.
        if (data.Length > 9)
        {
            ReadFillBkgndTrans();
            ReadFillPattern();
            ReadShdwForegnd();
            ReadShdwForegndTrans();
            ReadShdwBkgnd();
            ReadShdwBkgndTrans();
            ReadShdwPattern();
            ReadShapeShdwType();
        }

        if (data.Length > 32)
        {
            ReadShapeShdwOffsetX();
        }

        if (data.Length > 41)
        {
            ReadShapeShdwOffsetY();
        }

        if (data.Length > 50)
        {
            ReadShapeShdwObliqueAngle();
        }

        if (data.Length > 58)
        {
            ReadShapeShdwScaleFactor();
        }
    }

    protected override void OnEndRead()
    {
        // A record shorter than 61 bytes has no flag word at bytes 59 and 60, so no formulas are
        // resolved.
        if (data.Length < 61)
        {
            return;
        }

        // Each cell's bit is 2 raised to its index: FillForegnd is index 0 with bit 1, ShdwForegnd
        // is index 3 with bit 8, and ShapeShdwScaleFactor is index 14 with bit 16384.
        int flags = BinaryConverter.ReadInt16(data, 59);
        // When no inherited fill is found, every call below gets null as the inherited formula.
        Aspose.Diagram.Fill inherited = GetInheritedFill();
        ResolveUnitFormula(fill.FillForegnd.Ufe, (inherited == null) ? null : inherited.FillForegnd.Ufe, 0, flags, 1);
        ResolveUnitFormula(fill.FillBkgnd.Ufe, (inherited == null) ? null : inherited.FillBkgnd.Ufe, 1, flags, 2);
        ResolveUnitFormula(fill.FillPattern.Ufe, (inherited == null) ? null : inherited.FillPattern.Ufe, 2, flags, 4);
        ResolveUnitFormula(fill.ShdwForegnd.Ufe, (inherited == null) ? null : inherited.ShdwForegnd.Ufe, 3, flags, 8);
        ResolveUnitFormula(fill.ShdwBkgnd.Ufe, (inherited == null) ? null : inherited.ShdwBkgnd.Ufe, 4, flags, 16);
        ResolveUnitFormula(fill.ShdwPattern.Ufe, (inherited == null) ? null : inherited.ShdwPattern.Ufe, 5, flags, 32);
        ResolveUnitFormula(fill.FillForegndTrans.Ufe, (inherited == null) ? null : inherited.FillForegndTrans.Ufe, 6, flags, 64);
        ResolveUnitFormula(fill.FillBkgndTrans.Ufe, (inherited == null) ? null : inherited.FillBkgndTrans.Ufe, 7, flags, 128);
        ResolveUnitFormula(fill.ShdwForegndTrans.Ufe, (inherited == null) ? null : inherited.ShdwForegndTrans.Ufe, 8, flags, 256);
        ResolveUnitFormula(fill.ShdwBkgndTrans.Ufe, (inherited == null) ? null : inherited.ShdwBkgndTrans.Ufe, 9, flags, 512);
        ResolveUnitFormula(fill.ShapeShdwType.Ufe, (inherited == null) ? null : inherited.ShapeShdwType.Ufe, 10, flags, 1024);
        ResolveUnitFormula(fill.ShapeShdwOffsetX.Ufe, (inherited == null) ? null : inherited.ShapeShdwOffsetX.Ufe, 11, flags, 2048);
        ResolveUnitFormula(fill.ShapeShdwOffsetY.Ufe, (inherited == null) ? null : inherited.ShapeShdwOffsetY.Ufe, 12, flags, 4096);
        ResolveUnitFormula(fill.ShapeShdwObliqueAngle.Ufe, (inherited == null) ? null : inherited.ShapeShdwObliqueAngle.Ufe, 13, flags, 8192);
        ResolveUnitFormula(fill.ShapeShdwScaleFactor.Ufe, (inherited == null) ? null : inherited.ShapeShdwScaleFactor.Ufe, 14, flags, 16384);
    }

    private Aspose.Diagram.Fill GetInheritedFill()
    {
        Aspose.Diagram.Fill result = null;
        // The master shape comes first, and its own fill is used unless that fill is null or
        // default, in which case its fill style chain is searched. Without a master, the shape's
        // fill style is tried, then the stylesheet's. With none of these, the result is null.
        if (GetMasterShape() != null)
        {
            result = (((GetMasterShape().Fill == null || GetMasterShape().Fill.IsDefault) ? FindFill(GetMasterShape().FillStyle) : GetMasterShape().Fill));
        }
        else if (GetShapeState().GetShape() != null)
        {
            result = FindFill(GetShapeState().GetShape().FillStyle);
        }
        else if (GetShapeState().GetStyleSheet() != null)
        {
            result = FindFill(GetShapeState().GetStyleSheet().FillStyle);
        }

        return result;
    }

    /// <summary>
    /// Follows FillStyle links until it finds a non-default fill. If every fill in the chain is
    /// default, the last one visited is returned rather than null. Null comes back only when the
    /// starting style is null.
    /// </summary>
    private Aspose.Diagram.Fill FindFill(Aspose.Diagram.StyleSheet styleSheet)
    {
        Aspose.Diagram.Fill result = null;
        while (styleSheet != null)
        {
            result = styleSheet.Fill;
            if (!result.IsDefault)
            {
                break;
            }

            styleSheet = styleSheet.FillStyle;
        }

        return result;
    }

    private void ReadFillForegnd()
    {
        // Versions up to 6 store this colour as one byte at offset 0, turned into an
        // invariant-culture string. Later versions read it with ReadValue from offset 1.
        if (version <= 6)
        {
            fill.FillForegnd.Value = DataConversionHelper.ByteToInvariantString(data[0]);
        }
        else
        {
            ReadValue(fill.FillForegnd, 1);
        }
    }

    private void ReadFillForegndTrans()
    {
        // The transparency byte at offset 4 is normalized the same way in every version.
        fill.FillForegndTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(data[4]);
    }

    private void ReadFillBkgnd()
    {
        if (version <= 6)
        {
            fill.FillBkgnd.Value = DataConversionHelper.ByteToInvariantString(data[5]);
        }
        else
        {
            ReadValue(fill.FillBkgnd, 6);
        }
    }

    private void ReadFillBkgndTrans()
    {
        fill.FillBkgndTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(data[9]);
    }

    private void ReadFillPattern()
    {
        // Only versions below 6 read the pattern at offset 2; version 6 and later read it at
        // offset 10.
        if (version < 6)
        {
            ReadRawValue(fill.FillPattern, 2);
        }
        else
        {
            ReadRawValue(fill.FillPattern, 10);
        }
    }

    private void ReadShdwForegnd()
    {
        if (version <= 6)
        {
            fill.ShdwForegnd.Value = DataConversionHelper.ByteToInvariantString(GetData()[11]);
        }
        else
        {
            ReadValue(fill.ShdwForegnd, 12);
        }
    }

    private void ReadShdwForegndTrans()
    {
        fill.ShdwForegndTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(data[15]);
    }

    private void ReadShdwBkgnd()
    {
        // Unlike the other colours, the shadow background is read with ReadValue at offset 17
        // whatever the version.
        ReadValue(fill.ShdwBkgnd, 17);
    }

    private void ReadShdwBkgndTrans()
    {
        fill.ShdwBkgndTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(data[20]);
    }

    private void ReadShdwPattern()
    {
        ReadRawValue(fill.ShdwPattern, 21);
    }

    private void ReadShapeShdwType()
    {
        fill.ShapeShdwType.Value = (Aspose.Diagram.ShapeShdwTypeValue)data[22];
    }

    private void ReadShapeShdwOffsetX()
    {
        // The unit byte sits just before its value, here at 23 and 24. The next three readers use
        // 32/33, 41/42 and 50/51, which is why OnRead guards them at lengths above 32, 41, 50 and
        // 58.
        ReadValue(fill.ShapeShdwOffsetX.Ufe, 23);
        ReadValue(fill.ShapeShdwOffsetX, 24);
    }

    private void ReadShapeShdwOffsetY()
    {
        ReadValue(fill.ShapeShdwOffsetY.Ufe, 32);
        ReadValue(fill.ShapeShdwOffsetY, 33);
    }

    private void ReadShapeShdwObliqueAngle()
    {
        ReadValue(fill.ShapeShdwObliqueAngle.Ufe, 41);
        ReadValue(fill.ShapeShdwObliqueAngle, 42);
    }

    private void ReadShapeShdwScaleFactor()
    {
        ReadValue(fill.ShapeShdwScaleFactor.Ufe, 50);
        ReadValue(fill.ShapeShdwScaleFactor, 51);
    }

    public FillWriter2(DocumentContext2 context, Aspose.Diagram.Fill target, byte[] bytes)
        : base(context, bytes, target.Node, 61)
    {
        // The version is cached once here, so every reader sees the version that was current at
        // construction.
        fill = target;
        data = bytes;
        version = context.GetVersion();
    }
}
