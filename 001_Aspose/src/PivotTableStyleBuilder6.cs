/// <summary>
/// Builds the Aspose.Cells styles for each table element of one fixed pivot table look, on top of
/// PivotTableStyleBuilder. The constructor sets HeaderRowFirst and creates the named table style.
/// After that, the Apply methods register arrays of StyleKind-and-style pairs for one
/// TableStyleElementType through SetElementStyle, while the overriding Style methods return a
/// single style for one element. Most methods build a new Style per call against the shared
/// Worksheets, so elements never share an instance. Every border set here is a black RGB line whose
/// line style comes from one of three StringTable keys. Row subheading styles change with
/// HasRowFieldSubtotals, and the last row subheading also changes with the row field count.
/// </summary>
internal sealed class PivotTableStyleBuilder6 : PivotTableStyleBuilder
{
    internal PivotTableStyleBuilder6(Aspose.Cells.WorksheetCollection worksheets, Aspose.Cells.Pivot.PivotTable pivotTable) : base(worksheets, pivotTable)
    {
        HeaderRowFirst = true;
        // The table style is created inside the constructor, so every builder instance has it
        // before any Apply method can run.
        this.CreateTableStyle(StringTable.GetString(-301173670));
    }

    /// <summary>
    /// The kind argument is ignored. The whole-table look comes entirely from the helper, which
    /// receives the same border key that most borders in this class use.
    /// </summary>
    public Aspose.Cells.Style CreateWholeTableStyle(StyleKind kind)
    {
        return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009));
    }

    public override void ApplyWholeTableStyle()
    {
        // Only one pair, for kind 50, is registered for the whole table element.
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, new CellStylePair[] { new CellStylePair((StyleKind)50, this.CreateWholeTableStyle((StyleKind)50)) });
    }

    /// <summary>
    /// Every first column style gets borders 3, 4, 5 and 0. Kind 17 is the only kind that also gets
    /// bold text and border 8, and ApplyFirstColumnStyle asks for kinds 0 and 17.
    /// </summary>
    private Aspose.Cells.Style CreateFirstColumnStyle(StyleKind kind)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        if (kind == (StyleKind)17)
        {
            style.Font.IsBold = true;
            style.SetBorder(8, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        }
        style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    public override Aspose.Cells.Style FirstHeaderCellStyle()
    {
        // Three borders use a second StringTable key while border 0 uses the common one, so the
        // header cell mixes two line styles.
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets) { Font = { IsBold = true } };
        style.SetBorder(3, StringTable.GetString(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(5, StringTable.GetString(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    public override Aspose.Cells.Style FirstSubtotalColumnStyle()
    {
        // The three subtotal column styles each return their own new plain style with only borders
        // 3 and 4. Changing one returned style therefore leaves the others as they are.
        return this.CreatePlainStyle();
    }

    public override Aspose.Cells.Style SecondSubtotalColumnStyle()
    {
        return this.CreatePlainStyle();
    }

    public override Aspose.Cells.Style ThirdSubtotalColumnStyle()
    {
        return this.CreatePlainStyle();
    }

    /// <summary>
    /// The four borders are added for every kind, so kind 11 gets both the gray fill and the
    /// borders while kind 15 gets only the borders. CreateSubtotalColumnStyle does not combine them
    /// this way.
    /// </summary>
    public Aspose.Cells.Style CreateSubheadingStyle(StyleKind kind)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        if (kind == (StyleKind)11)
        {
            style.Font.IsBold = true;
            style.Font.Color = System.Drawing.Color.FromArgb(51, 51, 153);
            style.Pattern = Aspose.Cells.BackgroundType.Solid;
            style.ForegroundColor = System.Drawing.Color.FromArgb(192, 192, 192);
        }
        style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    public override void ApplyFirstColumnSubheadingStyle()
    {
        // Kinds 11 and 15 each get a separate style instance from CreateSubheadingStyle.
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading, new CellStylePair[] { new CellStylePair((StyleKind)11, CreateSubheadingStyle((StyleKind)11)), new CellStylePair((StyleKind)15, CreateSubheadingStyle((StyleKind)15)) });
    }

    /// <summary>
    /// Fill and borders exclude each other here. Kind 11 gets bold coloured text on a solid
    /// RGB(192,192,192) fill and no borders, and every other kind gets the four borders and no
    /// fill.
    /// </summary>
    public Aspose.Cells.Style CreateSubtotalColumnStyle(StyleKind kind)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        if (kind == (StyleKind)11)
        {
            style.Font.IsBold = true;
            style.Font.Color = System.Drawing.Color.FromArgb(51, 51, 153);
            style.Pattern = Aspose.Cells.BackgroundType.Solid;
            style.ForegroundColor = System.Drawing.Color.FromArgb(192, 192, 192);
        }
        else
        {
            style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
            style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
            style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
            style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        }
        return style;
    }

    public override void ApplyFirstSubtotalColumnStyle()
    {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, new CellStylePair[] { new CellStylePair((StyleKind)11, CreateSubtotalColumnStyle((StyleKind)11)), new CellStylePair((StyleKind)15, CreateSubtotalColumnStyle((StyleKind)15)) });
    }

    /// <summary>
    /// The second and third column subheadings look the same, but each call builds its own bold
    /// four-border style.
    /// </summary>
    public override Aspose.Cells.Style SecondColumnSubheadingStyle()
    {
        return this.CreateBoldStyle();
    }

    public override Aspose.Cells.Style ThirdColumnSubheadingStyle()
    {
        return this.CreateBoldStyle();
    }

    /// <summary>
    /// Every kind gets bold right-aligned text and borders 3, 4 and 5. Border 0 is added only for
    /// kind 0, so the kind 15 style registered by ApplyLastColumnSubheadingStyle lacks it.
    /// </summary>
    public Aspose.Cells.Style CreateRightAlignedStyle(StyleKind kind)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.Font.IsBold = true;
        style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Right;
        style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        if (kind == (StyleKind)0)
        {
            style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        }
        return style;
    }

    public override void ApplyLastColumnSubheadingStyle()
    {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastColumnSubheading, new CellStylePair[] { new CellStylePair((StyleKind)0, CreateRightAlignedStyle((StyleKind)0)), new CellStylePair((StyleKind)15, CreateRightAlignedStyle((StyleKind)15)) });
    }

    /// <summary>
    /// Blank rows get a single border, index 5, with no font or fill changes.
    /// </summary>
    public override Aspose.Cells.Style BlankRowStyle()
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// CreateBoldStyle and CreatePlainStyle repeat the same settings as their static FromCollection
    /// counterparts but use this builder's Worksheets. Because the code is duplicated, editing one
    /// of a pair changes only that one.
    /// </summary>
    internal Aspose.Cells.Style CreateBoldStyle()
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets) { Font = { IsBold = true } };
        style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    internal Aspose.Cells.Style CreatePlainStyle()
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// This method is static, so a style matching CreateBoldStyle can be built from a
    /// WorksheetCollection without a builder instance.
    /// </summary>
    internal static Aspose.Cells.Style CreateBoldStyleFromCollection(Aspose.Cells.WorksheetCollection worksheets)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(worksheets) { Font = { IsBold = true } };
        style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    internal static Aspose.Cells.Style CreatePlainStyleFromCollection(Aspose.Cells.WorksheetCollection worksheets)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(worksheets);
        style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// Kinds other than 11, 3 and 12 fall through the switch and get a style with no settings. Kind
    /// 11 always gets its fill and a border 0 using the third key. Its border 4, like the single
    /// border of kinds 3 and 12, appears only when HasRowFieldSubtotals is true.
    /// </summary>
    private Aspose.Cells.Style CreateFirstRowSubheadingStyle(StyleKind kind)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        switch (kind)
        {
            case (StyleKind)11:
                style.Font.Color = System.Drawing.Color.FromArgb(102, 102, 153);
                style.Font.IsBold = true;
                style.Pattern = Aspose.Cells.BackgroundType.Solid;
                style.ForegroundColor = System.Drawing.Color.FromArgb(192, 192, 192);
                if (HasRowFieldSubtotals)
                {
                    style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
                }
                style.SetBorder(0, StringTable.GetString(-301360931), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
                break;
            case (StyleKind)3:
                if (HasRowFieldSubtotals)
                {
                    style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
                }
                break;
            case (StyleKind)12:
                if (HasRowFieldSubtotals)
                {
                    style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
                }
                break;
        }
        return style;
    }

    /// <summary>
    /// The text is always bold, but the four borders appear only when HasRowFieldSubtotals is true.
    /// Without subtotals this still returns a bold-only style rather than null.
    /// </summary>
    public override Aspose.Cells.Style SecondRowSubheadingStyle()
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.Font.IsBold = true;
        if (HasRowFieldSubtotals)
        {
            style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
            style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
            style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
            style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        }
        return style;
    }

    public override Aspose.Cells.Style ThirdRowSubheadingStyle()
    {
        // With no row field subtotals this returns null instead of a style, so callers must handle
        // a missing third row subheading style.
        if (!HasRowFieldSubtotals)
        {
            return null;
        }

        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// Every kind is right-aligned. Border 3 with the second key appears only for kind 30 when the
    /// pivot table has more than one row field. For example, with one row field, kinds 30 and 15
    /// produce the same style.
    /// </summary>
    public Aspose.Cells.Style CreateLastRowStyle(StyleKind kind)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Right;
        if (kind == (StyleKind)30 && PivotTable.RowFields.Count > 1)
        {
            style.SetBorder(3, StringTable.GetString(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        }
        return style;
    }

    public override void ApplyLastRowSubheadingStyle()
    {
        // Without row field subtotals nothing is registered for the last row subheading, so this
        // builder leaves that element untouched.
        if (!HasRowFieldSubtotals)
        {
            return;
        }

        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)30, CreateLastRowStyle((StyleKind)30)), new CellStylePair((StyleKind)15, CreateLastRowStyle((StyleKind)15)) });
    }

    public override Aspose.Cells.Style FirstSubtotalRowStyle()
    {
        // This gives white bold size 11 text on a solid RGB(102,102,153) fill, with border 0 using
        // the third key and border 8 using the second.
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets) { Font = { IsBold = true, Color = System.Drawing.Color.White, Size = 11 }, Pattern = Aspose.Cells.BackgroundType.Solid, ForegroundColor = System.Drawing.Color.FromArgb(102, 102, 153) };
        style.SetBorder(0, StringTable.GetString(-301360931), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(8, StringTable.GetString(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    public override Aspose.Cells.Style SecondSubtotalRowStyle()
    {
        // Second subtotal rows get bold text on the gray fill with borders 5 and 0. Third subtotal
        // rows keep the same two borders but have no fill and no bold.
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets) { Font = { IsBold = true }, Pattern = Aspose.Cells.BackgroundType.Solid, ForegroundColor = System.Drawing.Color.FromArgb(192, 192, 192) };
        style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    public override Aspose.Cells.Style ThirdSubtotalRowStyle()
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    /// <summary>
    /// As in CreateSubtotalColumnStyle, kind 11 gets the fill without borders and other kinds get
    /// the borders without fill. Right alignment is set for every kind after the branch.
    /// </summary>
    public Aspose.Cells.Style CreateGrandTotalStyle(StyleKind kind)
    {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        if (kind == (StyleKind)11)
        {
            style.Font.IsBold = true;
            style.Font.Color = System.Drawing.Color.FromArgb(51, 51, 153);
            style.Pattern = Aspose.Cells.BackgroundType.Solid;
            style.ForegroundColor = System.Drawing.Color.FromArgb(192, 192, 192);
        }
        else
        {
            style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
            style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
            style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
            style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        }
        style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Right;
        return style;
    }
    
    public override Aspose.Cells.Style GrandTotalRowStyle()
    {
        // Only this style sets border 7. It mixes three line styles: border 3 uses the common key,
        // border 0 the third key, and borders 7 and 8 the second key.
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets) { Font = { IsBold = true, Color = System.Drawing.Color.FromArgb(102, 102, 153) }, Pattern = Aspose.Cells.BackgroundType.Solid, ForegroundColor = System.Drawing.Color.FromArgb(192, 192, 192) };
        style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(0, StringTable.GetString(-301360931), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(7, StringTable.GetString(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        style.SetBorder(8, StringTable.GetString(-301365065), Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0);
        return style;
    }

    public override void ApplyFirstColumnStyle()
    {
        // Pairs for kinds 0 and 17 come from CreateFirstColumnStyle, which adds bold and border 8
        // only for kind 17.
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, new CellStylePair[] { new CellStylePair((StyleKind)0, this.CreateFirstColumnStyle((StyleKind)0)), new CellStylePair((StyleKind)17, this.CreateFirstColumnStyle((StyleKind)17)) });
    }

    public override void ApplyGrandTotalColumnStyle()
    {
        // Kind 11 gets the filled, borderless variant and kind 0 the bordered one, and both are
        // right-aligned.
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalColumn, new CellStylePair[] { new CellStylePair((StyleKind)11, CreateGrandTotalStyle((StyleKind)11)), new CellStylePair((StyleKind)0, CreateGrandTotalStyle((StyleKind)0)) });
    }

    public override void ApplyFirstRowSubheadingStyle()
    {
        // The array always has three entries. Without row field subtotals, the kind 3 and kind 12
        // entries are null rather than left out, so SetElementStyle receives nulls in those
        // positions.
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, new CellStylePair[] { new CellStylePair((StyleKind)11, CreateFirstRowSubheadingStyle((StyleKind)11)), HasRowFieldSubtotals ? new CellStylePair((StyleKind)3, CreateFirstRowSubheadingStyle((StyleKind)3)) : null, HasRowFieldSubtotals ? new CellStylePair((StyleKind)12, CreateFirstRowSubheadingStyle((StyleKind)12)) : null });
    }
}
