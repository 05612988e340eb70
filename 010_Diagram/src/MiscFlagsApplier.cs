/*
 * Fills a shape's Misc section from a binary record and then resolves its cell formulas against
 * inherited values. OnRead decodes the cells from fixed offsets: six flag bits in byte 0,
 * enumerations in bytes 1, 2, 3 and 6, the triggers from positions 4 and 5, and the comment
 * through ReadValue. OnEndRead reads a flag word and gives each cell's formula, with the matching
 * formula from an inherited Misc, to ResolveUnitFormula. The inherited Misc comes from the master
 * shape or from a fill style chain.
 */
using Aspose.Diagram;

internal sealed class MiscFlagsApplier : FormulaRecordReader
{
    private Misc misc;
    private byte[] data;

    /// <summary>
    /// Both constructors keep the same bytes the base reader gets and pass it the owner of misc and
    /// 17.
    /// </summary>
    public MiscFlagsApplier(DocumentContext2 p, Misc misc, BlockSegment buffer, LocalizedNameCollection names) : base(p, buffer.GetData(), misc.GetOwner(), 17, names) { this.misc = misc; data = buffer.GetData(); }

    public MiscFlagsApplier(DocumentContext2 p, Misc misc, byte[] data, LocalizedNameCollection names) : base(p, data, misc.GetOwner(), 17, names) { this.misc = misc; this.data = data; }

    protected override void OnEndRead()
    {
        // Shorter records skip formula resolution entirely; the flag word read next sits at
        // offsets 15 and 16.
        if (data.Length < 19)
        {
            return;
        }
        int flags = BinaryConverter.ReadInt16(data, 15);
        // Null when there is no master, style sheet or document style, so every call below then
        // gets a null inherited formula.
        Misc map = this.FindInheritedMisc();

        // Each mask equals 1 shifted left by the position argument, e.g. position 9 with 512 for
        // GlueType; positions 6 and 7 are not used.
        this.ResolveUnitFormula(misc.NoObjHandles.Ufe, map == null ? null : map.NoObjHandles.Ufe, 0, flags, 1);
        this.ResolveUnitFormula(misc.NonPrinting.Ufe, map == null ? null : map.NonPrinting.Ufe, 1, flags, 2);
        this.ResolveUnitFormula(misc.NoCtlHandles.Ufe, map == null ? null : map.NoCtlHandles.Ufe, 2, flags, 4);
        this.ResolveUnitFormula(misc.NoAlignBox.Ufe, map == null ? null : map.NoAlignBox.Ufe, 3, flags, 8);
        this.ResolveUnitFormula(misc.UpdateAlignBox.Ufe, map == null ? null : map.UpdateAlignBox.Ufe, 4, flags, 16);
        this.ResolveUnitFormula(misc.HideText.Ufe, map == null ? null : map.HideText.Ufe, 5, flags, 32);
        this.ResolveUnitFormula(misc.GlueType.Ufe, map == null ? null : map.GlueType.Ufe, 9, flags, 512);
        this.ResolveUnitFormula(misc.DynFeedback.Ufe, map == null ? null : map.DynFeedback.Ufe, 8, flags, 256);
        this.ResolveUnitFormula(misc.WalkPreference.Ufe, map == null ? null : map.WalkPreference.Ufe, 10, flags, 1024);
        this.ResolveUnitFormula(misc.BegTrigger.Ufe, map == null ? null : map.BegTrigger.Ufe, 11, flags, 2048);
        this.ResolveUnitFormula(misc.EndTrigger.Ufe, map == null ? null : map.EndTrigger.Ufe, 12, flags, 4096);
        this.ResolveUnitFormula(misc.ObjType.Ufe, map == null ? null : map.ObjType.Ufe, 13, flags, 8192);
    }

    protected override void OnRead(byte[] ac) { }

    protected override void OnRead()
    {
        this.ScanSubRecords();
        this.ReadNoObjHandles();
        this.ReadNonPrinting();
        this.ReadNoCtlHandles();
        this.ReadNoAlignBox();
        this.ReadUpdateAlignBox();
        this.ReadHideText();
        this.ReadDynFeedback();
        this.ReadGlueType();
        this.ReadWalkPreference();
        this.ReadBegTrigger();
        this.ReadEndTrigger();
        this.ReadObjType();
        this.ReadComment();
    }

    private Misc FindInheritedMisc()
    {
        Misc map = null;
        // Precedence: the master's own Misc when it is set, else the master's fill style chain;
        // with no master, the style sheet's chain, then the document style's chain.
        if (this.GetMasterShape() != null)
        {
            if (this.GetMasterShape().Misc == null || this.GetMasterShape().Misc.IsUnset())
            {
                map = FindStyleMisc(this.GetMasterShape().FillStyle);
            }
            else
            {
                map = this.GetMasterShape().Misc;
            }
        }
        else if (this.GetShapeState().GetStyleSheet() != null)
        {
            map = FindStyleMisc(this.GetShapeState().GetStyleSheet().FillStyle);
        }
        else if (this.GetShapeState().GetDocumentStyle() != null)
        {
            map = FindStyleMisc(this.GetShapeState().GetDocumentStyle().FillStyle);
        }

        return map;
    }//FindInheritedMisc

    private Misc FindStyleMisc(StyleSheet ss)
    {
        Misc map = null;

        // Returns the first set Misc along the FillStyle chain; if every one is unset it returns
        // the last one visited, and null only when ss starts null.
        while (ss != null)
        {
            map = ss.Misc;
            if (!map.IsUnset())
            {
                break;
            }

            ss = ss.FillStyle;

        }//while
        return map;
    }//FindStyleMisc

    private void ReadNoObjHandles()
    {
        // Byte 0 is a bit set: 0x1 NoObjHandles, 0x2 NonPrinting, 0x4 NoCtlHandles, 0x8
        // NoAlignBox, 0x10 UpdateAlignBox, 0x20 HideText; e.g. 0x21 sets NoObjHandles and HideText
        // true.
        int value = data[0];
        this.misc.NoObjHandles.Value = (value & 0x1) == 0 ? BOOL.False : BOOL.True;
    }//ReadNoObjHandles

    private void ReadNonPrinting()
    {
        int value = data[0];
        this.misc.NonPrinting.Value = (value & 0x2) == 0 ? BOOL.False : BOOL.True;
    }//ReadNonPrinting

    private void ReadNoCtlHandles()
    {
        int value = data[0];
        this.misc.NoCtlHandles.Value = (value & 0x4) == 0 ? BOOL.False : BOOL.True;
    }//ReadNoCtlHandles

    private void ReadNoAlignBox()
    {
        int value = data[0];
        this.misc.NoAlignBox.Value = (value & 0x8) == 0 ? BOOL.False : BOOL.True;
    }//ReadNoAlignBox

    private void ReadUpdateAlignBox()
    {
        int value = data[0];
        this.misc.UpdateAlignBox.Value = (value & 0x10) == 0 ? BOOL.False : BOOL.True;
    }//ReadUpdateAlignBox

    private void ReadHideText()
    {
        int value = data[0];
        this.misc.HideText.Value = (value & 0x20) == 0 ? BOOL.False : BOOL.True;
    }//ReadHideText

    private void ReadDynFeedback()
    {
        int value = data[1];
        // An enum cast does no range check, so a byte with no named member is kept as a plain
        // number.
        this.misc.DynFeedback.Value = (DynFeedbackValue)value;
    }//ReadDynFeedback

    private void ReadGlueType()
    {
        int value = data[2];
        this.misc.GlueType.Value = (GlueTypeValue)value;
    }//ReadGlueType

    private void ReadWalkPreference()
    {
        int value = data[3];
        this.misc.WalkPreference.Value = (WalkPreferenceValue)value;
    }//ReadWalkPreference

    private void ReadBegTrigger()
    {
        this.ReadRawValue(this.misc.BegTrigger, 4);
    }//ReadBegTrigger

    private void ReadEndTrigger()
    {
        this.ReadRawValue(this.misc.EndTrigger, 5);
    }

    private void ReadObjType()
    {
        int value = data[6];
        this.misc.ObjType.Value = (ObjTypeValue)value;
    }//ReadObjType

    private void ReadComment()
    {
        this.ReadValue(misc.Comment, 12, 16);
    }//ReadComment
}
