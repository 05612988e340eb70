/*
 * Decodes a 59-byte binary paragraph record into a Para, then resolves its unit formulas against
 * an inherited paragraph. The read method sets the index, six pairs of formula and value, and then
 * the horizontal alignment. OnEndRead takes the mask byte at offset 58 and a base Para and
 * resolves each of seven properties. The base Para is looked up first in the master shape, then in
 * text style chains.
 */
using Aspose.Diagram;
using Aspose.Diagram.Saving;

internal sealed class ParagraphMapper : FormulaRecordReader

{
    private Para para;
    /// <summary>
    /// Raw record bytes; the offsets used below run from 0 to 58.
    /// </summary>
    private byte[] data;
    public ParagraphMapper(DocumentContext2 context, Para para, BlockSegment segment, LocalizedNameCollection names)
        : base(context, (segment).GetData(), (para).aets(), 59, names)
    {
        this.para = para;
        data = (segment).GetData();
    }

    public ParagraphMapper(DocumentContext2 context, Para para, byte[] data, LocalizedNameCollection names)
        : base(context, data, (para).aets(), 59, names)
    {
        this.para = para;
        this.data = data;
    }


    protected override void OnEndRead()
    {
        // Shorter buffers skip resolution entirely, since the mask at offset 58 would be out of
        // range.
        if ((data).Length < 59)
        {
            return;
        }

        int mask = data[58];
        Para basePara = FindBasePara();
        // Each call passes a property index from 0 to 6 and a single bit from 0x1 to 0x40 along
        // with the full mask; with mask 0x05, for example, only the bits given to IndFirst (0x1)
        // and IndRight (0x4) are set. When there is no base paragraph, null is passed as the base
        // formula.
        ResolveUnitFormula(((para.IndFirst)).Ufe, basePara == null ? null : basePara.IndFirst.Ufe, 0, mask, 1);
        ResolveUnitFormula(((para.IndLeft)).Ufe, basePara == null ? null : basePara.IndLeft.Ufe, 1, mask, 2);
        ResolveUnitFormula(((para.IndRight)).Ufe, basePara == null ? null : basePara.IndRight.Ufe, 2, mask, 4);
        ResolveUnitFormula(((para.SpLine)).Ufe, basePara == null ? null : basePara.SpLine.Ufe, 3, mask, 0x8);
        ResolveUnitFormula(((para.SpBefore)).Ufe, basePara == null ? null : basePara.SpBefore.Ufe, 4, mask, 0x10);
        ResolveUnitFormula(((para.SpAfter)).Ufe, basePara == null ? null : basePara.SpAfter.Ufe, 5, mask, 0x20);
        ResolveUnitFormula(((para.HorzAlign)).Ufe, basePara == null ? null : basePara.HorzAlign.Ufe, 6, mask, 0x40);
    }

    protected override void __n7fb7938691605ba2e77dbec2()
    {
        ReadIndex();
        ReadIndentFirst();
        ReadIndentLeft();
        ReadIndentRight();
        ReadLineSpacing();
        ReadSpaceBefore();
        ReadSpaceAfter();
        ReadHorizontalAlign();
    }

    /// <summary>
    /// Prefers the master shape's paragraph with the same IX, then the master's text style chain;
    /// with no master or no master Paras, the style chain from waf() is tried, then the one from
    /// wad().
    /// </summary>
    private Para FindBasePara()
    {
        Para basePara = null;
        if (GetMasterShape() != null && GetMasterShape().Paras != null)
        {
            basePara = GetMasterShape().Paras.GetPara(para.IX);
            if (basePara == null)
            {
                basePara = FindInStyle(GetMasterShape().TextStyle);
            }
        }
        else if (GetShapeState().waf() != null)
        {
            basePara = FindInStyle((GetShapeState().waf()).TextStyle);
        }
        else if (GetShapeState().wad() != null)
        {
            basePara = FindInStyle((GetShapeState().wad()).TextStyle);
        }

        return basePara;
    }

    /// <summary>
    /// Follows TextStyle links until a sheet holds a paragraph with this IX, and returns null once
    /// the chain ends.
    /// </summary>
    private Para FindInStyle(StyleSheet styleSheet)
    {
        for (; styleSheet != null; styleSheet = styleSheet.TextStyle)
        {
            Para found = styleSheet.Paras.GetPara(para.IX);
            if (found != null)
            {
                return found;
            }

        }

        return null;
    }

    /// <summary>
    /// Each property takes 9 bytes, with the formula at the first offset and the value at the next:
    /// IndFirst uses 2 and 3, IndLeft 11 and 12, and so on up to SpAfter at 47 and 48.
    /// </summary>
    private void ReadIndentFirst()
    {
        ReadValue(((para.IndFirst)).Ufe, 2);
        ReadValue(para.IndFirst, 3);
    }

    private void ReadIndentLeft()
    {
        ReadValue(((para.IndLeft)).Ufe, 11);
        ReadValue(para.IndLeft, 12);
    }

    private void ReadIndentRight()
    {
        ReadValue(((para.IndRight)).Ufe, 20);
        ReadValue(para.IndRight, 21);
    }

    private void ReadLineSpacing()
    {
        ReadValue(((para.SpLine)).Ufe, 29);
        ReadValue(para.SpLine, 30);
    }

    private void ReadSpaceBefore()
    {
        ReadValue(((para.SpBefore)).Ufe, 38);
        ReadValue(para.SpBefore, 39);
    }

    private void ReadSpaceAfter()
    {
        ReadValue(((para.SpAfter)).Ufe, 47);
        ReadValue(para.SpAfter, 48);
    }

    private void ReadHorizontalAlign()
    {
        (para.HorzAlign).Value = ((HorzAlignValue)(data[56]));
    }

    private void ReadIndex()
    {
        // The index is a 16-bit value at offset 0, read first in the sequence.
        para.aets(BinaryConverter.ReadInt16(data, 0));
    }
}
