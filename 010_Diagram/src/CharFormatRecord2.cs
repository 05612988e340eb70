/*
 * Reads one character-format record from a byte formula into a Char object, and resolves each
 * property's unit formula against an inherited Char. The inherited Char comes from the master
 * shape by matching IX, or else from the first style in a TextStyle chain that has a Char at that
 * IX. DoWriteData fills IX first and then font, color, style, case, position, font scale and size
 * from fixed byte offsets. OnEndRead runs the unit-formula pass over eight properties using a
 * 16-bit offset stored in the record.
 */
using System;
using Aspose.Diagram;

internal sealed class CharFormatRecord2 : FormulaRecordReader
{
    private Aspose.Diagram.Char charObj;
    private byte[] formula;
    private Aspose.Diagram.Diagram diagram;

    public CharFormatRecord2(DocumentContext2 chunkBase, Aspose.Diagram.Char charObj, BlockSegment formulaItem, Aspose.Diagram.Diagram diag)
        : base(chunkBase, formulaItem.GetData(), charObj.acxj(), 23)
    {
        this.diagram = diag;
        this.charObj = charObj;
        this.formula = formulaItem.GetData();
    }

    public CharFormatRecord2(DocumentContext2 chunkBase, Aspose.Diagram.Char charObj, byte[] formula, Aspose.Diagram.Diagram diag)
        : base(chunkBase, formula, charObj.acxj(), 23)
    {
        this.diagram = diag;
        this.charObj = charObj;
        this.formula = formula;
    }

    protected override void OnEndRead()
    {
        // Records shorter than 25 bytes skip unit-formula resolution entirely; the 16-bit offset
        // read next sits at bytes 21 and 22.
        if (formula.Length < 25)
        {
            return;
        }

        int offset = BinaryConverter.ReadInt16(formula, 21);
        // Null when no master, style or shape-state source yields a matching Char, and then every
        // property below is resolved with no parent formula. Each of the eight calls passes a
        // property position from 0 to 7 and a one-bit mask that doubles each step, from 0x01 for
        // the font to 0x80 for the size.
        Aspose.Diagram.Char parentChar = GetInheritedChar();

        // Font ID
        ResolveUnitFormula(
                 charObj.Font.Ufe,
                 (parentChar != null ?
                 parentChar.Font.Ufe :
                 null),
                0,
                offset,
                (0x01));

        // Color
        ResolveUnitFormula(
                 charObj.Color.Ufe,
                (parentChar != null ?
                 parentChar.Color.Ufe :
                 null),
                1,
                offset,
                (0x02));

        // Style
        ResolveUnitFormula(
                 charObj.Style.Ufe,
                (parentChar != null ?
                 parentChar.Style.Ufe :
                 null),
                2,
                offset,
                (0x04));

        // Case
        ResolveUnitFormula(
                 charObj.Case.Ufe,
                (parentChar != null ?
                 parentChar.Case.Ufe :
                 null),
                3,
                offset,
                (0x08));

        // Position
        ResolveUnitFormula(
                 charObj.Pos.Ufe,
                (parentChar != null ?
                 parentChar.Pos.Ufe :
                 null),
                4,
                offset,
                (0x10));

        // Font scale
        ResolveUnitFormula(
                 charObj.FontScale.Ufe,
                (parentChar != null ?
                 parentChar.FontScale.Ufe :
                 null),
                5,
                offset,
                (0x20));

        // Locale
        ResolveUnitFormula(
                 charObj.Locale.Ufe,
                (parentChar != null ?
                 parentChar.Locale.Ufe :
                 null),
                6,
                offset,
                (0x40));

        // Size
        ResolveUnitFormula(
                 charObj.Size.Ufe,
                (parentChar != null ?
                 parentChar.Size.Ufe :
                 null),
                7,
                offset,
                (0x80));

    }

    /// <summary>
    /// Do write data for formula item.
    /// </summary>
    protected override void DoWriteData()
    {
        // IX is read first, from the Int16 at byte 0, so the Char's index is set before any
        // property value.
        DoWriteIX();

        DoWriteFont();

        DoWriteColor();

        DoWriteStyle();

        DoWriteCase();

        DoWritePos();

        DoWriteFontScale();

        DoWriteSize();
    }

    /// <summary>
    /// Lookup order is the master shape's own Chars at this IX, then the master's text style chain;
    /// with no master that has Chars, the style chain of waf() is used, then that of wad(). Only
    /// the first available source is tried, so a master with Chars but no match never falls back to
    /// waf() or wad().
    /// </summary>
    private Aspose.Diagram.Char GetInheritedChar()
    {
        Aspose.Diagram.Char objChar = null;

        if (GetMasterShape() != null &&
            GetMasterShape().Chars != null)
        {
            objChar = GetMasterShape().Chars.GetChar(this.charObj.IX);
            if (objChar == null)
            {
                objChar = FindCharInStyle(GetMasterShape().TextStyle);
            }
        }
        else if (GetShapeState().waf() != null)
        {
            objChar = FindCharInStyle(GetShapeState().waf().TextStyle);
        }
        else if (GetShapeState().wad() != null)
        {
            objChar = FindCharInStyle(GetShapeState().wad().TextStyle);
        }
        return objChar;
    }

    private Aspose.Diagram.Char FindCharInStyle(StyleSheet styleSheet)
    {
        Aspose.Diagram.Char objChar = null;
        // Walks from the given style sheet through each TextStyle parent and stops at the first
        // sheet whose Chars has an entry at this IX; a null start or a chain with no match returns
        // null.
        for (StyleSheet curStyleSheet = styleSheet; curStyleSheet != null; curStyleSheet = curStyleSheet.TextStyle)
        {
            objChar = curStyleSheet.Chars.GetChar(this.charObj.IX);

            if (objChar != null)
            {
                break;
            }
        }
        return objChar;
    }


    private void DoWriteFont()
    {
        // The font is read as a sized value starting at byte 2.
        this.ReadSizedValue(this.charObj.Font, 2);
    }

    private void DoWriteColor()
    {
        // Byte 4 indexes the diagram's color table; an index at or past the table's count leaves
        // the color unchanged, and a byte can't be negative.
        int colorIDX = this.formula[4];
        if (colorIDX < this.diagram.Colors.Count)
            this.charObj.Color.Value = DiagramValueConverter.FormatHtmlColor(this.diagram.Colors[colorIDX].Color);
    }

    private void DoWriteStyle()
    {
        // Bytes 5, 6 and 7 hold style, case and position, and each is cast directly to its enum.
        this.charObj.Style.Value = (StyleValue)this.formula[5];
    }

    private void DoWriteCase()
    {
        this.charObj.Case.Value = (CaseValue)(this.formula[6]);
    }

    private void DoWritePos()
    {
        this.charObj.Pos.Value = (PosValue)this.formula[7];
    }

    private void DoWriteFontScale()
    {
        // Unsigned 16-bit value at byte 8 in ten-thousandths: 10000 gives 1.0 and 7500 gives 0.75.
        this.charObj.FontScale.Value = BinaryConverter.ReadUInt16(this.formula, 8) / 10000d;
    }

    private void DoWriteSize()
    {
         // The size's unit formula comes from byte 11 and its value from byte 12 onward.
         this.ReadValue(this.charObj.Size.Ufe, 11);
         this.ReadValue(this.charObj.Size, 12);
    }

    private void DoWriteIX(){
      this.charObj.acxj((int)(BinaryConverter.ReadInt16(this.formula, 0)));
    }
}
