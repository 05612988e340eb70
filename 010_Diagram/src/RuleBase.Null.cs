/// <summary>
/// Reads one smart tag row from a raw buffer. The ID and names come from the segment header and a
/// name collection, and value cells from fixed offsets. OnEndRead then links formulas with the
/// master shape's tag of the same ID and resolves three string cells by index.
/// </summary>
internal sealed class SmartTagRecord : FormulaRecordReader
{
    private Aspose.Diagram.SmartTagDef smartTagDef;

    private byte[] buffer;
    private BlockSegment segment;

    private StyleCollection2 names;

    public SmartTagRecord(DocumentContext2 unit, Aspose.Diagram.SmartTagDef shapeSmartTagDef, BlockSegment rawData, LocalizedNameCollection ownerCoulumn, StyleCollection2 nexForSrc)
        : base(unit, rawData.GetData(), shapeSmartTagDef.afrv(), 42, ownerCoulumn)
    {
        this.smartTagDef = shapeSmartTagDef;
        this.segment = rawData;
        this.buffer = rawData.GetData();
        this.names = nexForSrc;
    }

    protected override void __n7fb7938691605ba2e77dbec2()
    {
        applyID();
        applyXValue();
        applyYValue();
        applyTagNameValue();
        applyXJustifyValue();
        applyYJustifyValue();
        applyDisplayModeValue();
        applyButtonFaceValue();
        applyDisabledValue();
        applyDescriptionValue();
    }

    protected override void OnEndRead()
    {
        // Byte 39 holds one bit per formula cell, matching its index: X 0 with 0x01 up to Disabled
        // 7 with 0x80. Indexes 2 and 6 are string cells, resolved below instead.
        int flag = this.buffer[39];
        // Looks up the master's tag by the ID that applyID stored from the segment header.
        var sd = (null == this.GetMasterShape() || null == this.GetMasterShape().SmartTagDefs) ? null : this.GetMasterShape().SmartTagDefs.afsa(smartTagDef.ID);

        ResolveUnitFormula(smartTagDef.X.Ufe, (sd == null) ? null : sd.X.Ufe, 0, flag, 0x01);
        ResolveUnitFormula(smartTagDef.Y.Ufe, (sd == null) ? null : sd.Y.Ufe, 1, flag, 0x02);
        ResolveUnitFormula(smartTagDef.XJustify.Ufe, (sd == null) ? null : sd.XJustify.Ufe, 3, flag, 0x08);
        ResolveUnitFormula(smartTagDef.YJustify.Ufe, (sd == null) ? null : sd.YJustify.Ufe, 4, flag, 0x10);
        ResolveUnitFormula(smartTagDef.DisplayMode.Ufe, (sd == null) ? null : sd.DisplayMode.Ufe, 5, flag, 0x20);
        ResolveUnitFormula(smartTagDef.Disabled.Ufe, (sd == null) ? null : sd.Disabled.Ufe, 7, flag, 0x80);

        // Each string cell's third ReadValue argument (0x02, 0x06, 0x0F) is the same index passed
        // here.
        ResolveUnitReference(smartTagDef.TagName.Ufev, 2);
        ResolveUnitReference(smartTagDef.ButtonFace.Ufev, 6);
        ResolveUnitReference(smartTagDef.Description.Ufev, 15);
    }

    private void applyID()
    {
        smartTagDef.ID = segment.GetHeader().vba();
        // Name and NameU stay unchanged when no entry has this ID.
        var sheet = names.FindById((long)segment.GetHeader().vba());
        if (sheet != null)
        {
            smartTagDef.Name = sheet.GetName();
            smartTagDef.NameU = sheet.GetValue();
        }
    }
    private void applyXValue()
    {
        ReadValue(smartTagDef.X.Ufe, 0x00);
        ReadValue(smartTagDef.X, 0x01);
    }

    private void applyYValue()
    {
        ReadValue(smartTagDef.Y.Ufe, 0x09);
        ReadValue(smartTagDef.Y, 0x0A);
    }

    private void applyTagNameValue()
    {
        ReadValue(smartTagDef.TagName, 0x12, 0x02);
    }


    private void applyXJustifyValue()
    {
        // XJustify, YJustify and DisplayMode are single raw bytes at 22, 23 and 24, cast directly
        // to their enums; a byte outside the defined members keeps its numeric value.
        smartTagDef.XJustify.Value = (Aspose.Diagram.XJustifyValue)buffer[22];
    }

    private void applyYJustifyValue()
    {
        smartTagDef.YJustify.Value = (Aspose.Diagram.YJustifyValue)buffer[23];
    }

    private void applyDisplayModeValue()
    {
        smartTagDef.DisplayMode.Value = (Aspose.Diagram.DisplayModeSmartTagDefValue)buffer[24];
    }

    private void applyButtonFaceValue()
    {
        ReadValue(smartTagDef.ButtonFace, 0x1A, 0x06);
    }

    private void applyDisabledValue()
    {
        ReadValue(smartTagDef.Disabled, 0x1E);
    }

    private void applyDescriptionValue()
    {
        ReadValue(smartTagDef.Description, 0x1F, 0x0F);
    }
}
