    /// <summary>
    /// Evaluates the conditional formats covering a worksheet cell and merges style attributes
    /// between Style objects. ResolveCellStyle calls EvaluateConditionalFormats. That method
    /// gathers matching conditions, orders them with SortConditionsByPriority and tests each
    /// through EvaluateCondition on one shared calculation context. It folds matched styles
    /// together with CopyMissingStyleChanges and keeps icon set, data bar and color scale objects
    /// in a hashtable; CopyStyleChanges then lays the folded style over the cell's own style. The
    /// other copy helpers differ in whether they overwrite or only fill attributes the target has
    /// not modified, and in how borders follow a cell's place inside an area. Border color indexes
    /// are packed one byte per edge into an int.
    /// </summary>
    internal sealed class StyleMerger
    {
        /// <summary>
        /// The class keeps no instance state, and every member below is static, so this constructor
        /// has nothing to set up.
        /// </summary>
        public StyleMerger()
        {
        }
        /// <summary>
        /// Returns a kat describing the cell's conditional formatting, with the cell's style
        /// attached either as the third constructor argument or through bwpy. conditionTypeMask is
        /// tested bit by bit against each condition's cfgr, and modifyFlag narrows which conditions
        /// are worth evaluating; both go straight through to EvaluateConditionalFormats.
        /// </summary>
        public static kat ResolveCellStyle(CellFormatState3 cellState, Aspose.Cells.StyleModifyFlag modifyFlag, int conditionTypeMask)
        {
            kat result = EvaluateConditionalFormats(cellState, modifyFlag, conditionTypeMask);
            Aspose.Cells.Style cellStyle = cellState.Style;
            if (result == null)
            {
                // No conditional format applies here, so the result carries no conditional style
                // and no visuals, just the cell's own style as the third argument.
                return new kat((Aspose.Cells.Style)null, (System.Collections.Hashtable)null, cellStyle);
            }
            // A null bwpx means the matches produced visual objects in the hashtable but no style,
            // so the cell style is attached as it is, with nothing copied or overlaid.
            if (result.bwpx == null)
            {
                result.bwpy = cellStyle;
                return result;
            }
            Aspose.Cells.Style conditionalStyle = result.bwpx;
            // When bfea is set, the overlay is written into a new Style created from
            // cellState.Cells.cbnq() and passed through chyq with cellState.Style, instead of into
            // cellState.Style itself; when bfea is clear, CopyStyleChanges below writes straight
            // into the cell's own style object.
            if (cellState.bfea)
            {
                cellStyle = new Aspose.Cells.Style(cellState.Cells.cbnq());
                cellStyle.chyq(cellState.Style, (Aspose.Cells.CopyOptions)null);
            }
            // CopyStyleChanges overwrites the target attributes that the conditional style marks
            // as modified and returns a flag set of what it reported copying, which is stored on
            // the cell state in bfee.
            cellState.bfee = CopyStyleChanges(cellStyle, conditionalStyle);
            result.bwpy = cellStyle;
            return result;
        }
        /// <summary>
        /// Builds a fresh EvalContext3 for the worksheet with a new CalculationOptions whose
        /// Recursive switch is off. EvaluateConditionalFormats uses it when the workbook offers no
        /// context to borrow, and then disposes of it itself once evaluation ends.
        /// </summary>
        internal static EvalContext3 CreateCalculationContext(Aspose.Cells.Worksheet worksheet, CalcTarget target)
        {
            Aspose.Cells.CalculationOptions calculationOptions = new Aspose.Cells.CalculationOptions();
            calculationOptions.Recursive = false;
            return new EvalContext3(worksheet, CalcTarget.Standard, calculationOptions);
        }
        /// <summary>
        /// Overwrites target attributes with those the source marks as modified, but each group
        /// (font, borders, fill, alignment, number format) is taken only when the source's matching
        /// Is...Applied property is also true. WrapText is the exception and needs only its modify
        /// flag. Nothing is returned, unlike CopyStyleChanges.
        /// </summary>
        internal static void CopyModifiedStyle(Aspose.Cells.Style target, Aspose.Cells.Style source)
        {
            // Both the Font group flag and IsFontApplied must hold before any single font
            // attribute is looked at, so a source with FontSize modified but IsFontApplied false
            // leaves the target font untouched.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Font) && source.IsFontApplied)
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontName))
                {
                    // The name is set through Font.cetl rather than the Name setter, passing the
                    // source's SchemeType along with it.
                    target.Font.cetl(source.Font.Name, true, source.Font.SchemeType);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontSize))
                {
                    target.Font.Size = source.Font.Size;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontColor))
                {
                    // Font color is moved with Font.cfev on the whole source font and then
                    // target.chyq(FontColor) is called; the other font attributes are plain
                    // property assignments with no chyq call.
                    target.Font.cfev(source.Font);
                    target.chyq(Aspose.Cells.StyleModifyFlag.FontColor);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic))
                {
                    target.Font.IsItalic = source.Font.IsItalic;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
                {
                    target.Font.IsBold = source.Font.IsBold;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline))
                {
                    target.Font.Underline = source.Font.Underline;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontScript))
                {
                    target.Font.cfel(source.Font.cfeq());
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike))
                {
                    target.Font.IsStrikeout = source.Font.IsStrikeout;
                }
            }
            // Each of the six edges is copied by cbid from the matching source border and followed
            // by target.chyq with that edge's flag, and only when the Borders group flag and
            // IsBorderApplied both hold.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Borders) && source.IsBorderApplied)
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder))
                {
                    target.Borders[Aspose.Cells.BorderType.LeftBorder].cbid(source.Borders[Aspose.Cells.BorderType.LeftBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.LeftBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder))
                {
                    target.Borders[Aspose.Cells.BorderType.RightBorder].cbid(source.Borders[Aspose.Cells.BorderType.RightBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.RightBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder))
                {
                    target.Borders[Aspose.Cells.BorderType.TopBorder].cbid(source.Borders[Aspose.Cells.BorderType.TopBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.TopBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder))
                {
                    target.Borders[Aspose.Cells.BorderType.BottomBorder].cbid(source.Borders[Aspose.Cells.BorderType.BottomBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.BottomBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder))
                {
                    target.Borders[Aspose.Cells.BorderType.DiagonalUp].cbid(source.Borders[Aspose.Cells.BorderType.DiagonalUp]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder))
                {
                    target.Borders[Aspose.Cells.BorderType.DiagonalDown].cbid(source.Borders[Aspose.Cells.BorderType.DiagonalDown]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder);
                }
            }
            // Fill needs CellShading on the source and IsFillApplied; pattern, chxw and chxv are
            // handled separately, so a source that changes one of them leaves the others on the
            // target alone.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.CellShading) && source.IsFillApplied)
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
                {
                    target.Pattern = source.Pattern;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
                {
                    target.chxw.bfax(source.chxw);
                    target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
                {
                    // On a target whose pattern is None or Solid, a source background color turns
                    // the pattern Solid and lands in the target's chxw slot, flagged
                    // ForegroundColor, since a solid fill shows its foreground color; any other
                    // pattern keeps both colors, so it goes into chxv. Example: target pattern
                    // None, source background red, and the target ends up Solid with red in chxw.
                    if (target.Pattern == Aspose.Cells.BackgroundType.None || target.Pattern == Aspose.Cells.BackgroundType.Solid)
                    {
                        target.Pattern = Aspose.Cells.BackgroundType.Solid;
                        target.chxw.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                    }
                    else
                    {
                        target.chxv.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                    }
                }
            }
            // Text wrapping is not tied to an Is...Applied check, so it is copied whenever its
            // modify flag is set.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.WrapText))
            {
                target.IsTextWrapped = source.IsTextWrapped;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment) && source.IsAlignmentApplied)
            {
                target.HorizontalAlignment = source.HorizontalAlignment;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.VerticalAlignment) && source.IsAlignmentApplied)
            {
                target.VerticalAlignment = source.VerticalAlignment;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Rotation) && source.IsAlignmentApplied)
            {
                target.RotationAngle = source.RotationAngle;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Indent) && source.IsAlignmentApplied)
            {
                target.IndentLevel = source.IndentLevel;
            }
            // The number format is copied in two steps, chyr with the source's chzf() and then
            // chys with source.Number; CopyStyleToArea uses a two-argument chyr instead, and
            // CopyStyleWithBorderFlags does not copy the number format at all.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat) && source.IsNumberFormatApplied)
            {
                target.chyr(source.chzf());
                target.chys(source.Number);
            }
        }
        /// <summary>
        /// Overwrites the target with each attribute the source marks as modified, with no
        /// Is...Applied checks and no regard for what the target already holds, and returns the
        /// flags it reports as copied. ResolveCellStyle uses it to lay a merged conditional style
        /// over the cell's style. Unlike CopyModifiedStyle it also adjusts pattern and gradient
        /// state so that a copied color shows.
        /// </summary>
        internal static Aspose.Cells.StyleModifyFlag CopyStyleChanges(Aspose.Cells.Style target, Aspose.Cells.Style source)
        {
            Aspose.Cells.StyleModifyFlag styleModifyFlag = Aspose.Cells.StyleModifyFlag.None;
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Font))
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontName))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontName;
                    target.Font.cetl(source.Font.Name, true, source.Font.SchemeType);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontSize))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontSize;
                    target.Font.Size = source.Font.Size;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontColor))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontColor;
                    target.Font.cfev(source.Font);
                    target.chyq(Aspose.Cells.StyleModifyFlag.FontColor);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontItalic;
                    target.Font.IsItalic = source.Font.IsItalic;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontWeight;
                    target.Font.IsBold = source.Font.IsBold;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontUnderline;
                    target.Font.Underline = source.Font.Underline;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontScript))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontScript;
                    target.Font.cfel(source.Font.cfeq());
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontStrike;
                    target.Font.IsStrikeout = source.Font.IsStrikeout;
                }
            }
            // Border edges are delegated to CopyBorderChanges, which returns None without touching
            // the target when the source has no Borders flag.
            styleModifyFlag |= CopyBorderChanges(target, source);
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
            {
                // Any target gradient is switched off as soon as the source touches shading, so
                // the source's plain pattern and colors replace it; a gradient in the source turns
                // it back on further down.
                if (target.IsGradient)
                {
                    target.IsGradient = false;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Pattern;
                    target.Pattern = source.Pattern;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.ForegroundColor;
                    target.chxw.bfax(source.chxw);
                    target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                    // A foreground color alone does not show on a target with pattern None, so the
                    // pattern is raised to Solid, but only when the source sets neither Pattern
                    // nor BackgroundColor, leaving those cases to their own branches.
                    if (target.Pattern == Aspose.Cells.BackgroundType.None && !source.IsModified(Aspose.Cells.StyleModifyFlag.Pattern) && !source.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
                    {
                        target.Pattern = Aspose.Cells.BackgroundType.Solid;
                    }
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
                {
                    // As in CopyModifiedStyle, a None or Solid target receives the background
                    // color in chxw under the ForegroundColor flag. The pattern is forced to Solid
                    // only when the source did not set its own Pattern, so an explicit source
                    // pattern survives. Example: source sets Pattern None and BackgroundColor
                    // blue; the pattern becomes None above, chxw takes blue, and the pattern stays
                    // None.
                    if (target.Pattern == Aspose.Cells.BackgroundType.None || target.Pattern == Aspose.Cells.BackgroundType.Solid)
                    {
                        target.IsGradient = false;
                        if (!source.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
                        {
                            target.Pattern = Aspose.Cells.BackgroundType.Solid;
                        }
                        target.chxw.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                    }
                    else
                    {
                        target.chxv.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                    }
                }
            }
            // The gradient check sits outside the CellShading block, so a source whose IsGradient
            // is true hands over its gradient settings, both colors and the ForegroundColor and
            // BackgroundColor result flags even when CellShading is not marked modified.
            if (source.IsGradient)
            {
                target.IsGradient = true;
                // chyz receives source.chzb() and chyq receives source.chzl() before the two
                // colors are assigned through the public ForegroundColor and BackgroundColor
                // properties and flagged.
                target.chyz(source.chzb());
                target.chyq(source.chzl());
                target.ForegroundColor = source.ForegroundColor;
                target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                target.BackgroundColor = source.BackgroundColor;
                target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                styleModifyFlag |= (Aspose.Cells.StyleModifyFlag.ForegroundColor | Aspose.Cells.StyleModifyFlag.BackgroundColor);
            }
            // Alignment here includes VerticalAlignment; CopyStyleChangesByFlags,
            // CopyStyleWithBorderFlags and CopyStyleToArea copy horizontal alignment, rotation and
            // indent but not vertical alignment.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.HorizontalAlignment;
                target.HorizontalAlignment = source.HorizontalAlignment;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.VerticalAlignment))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.VerticalAlignment;
                target.VerticalAlignment = source.VerticalAlignment;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Rotation;
                target.RotationAngle = source.RotationAngle;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Indent))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Indent;
                target.IndentLevel = source.IndentLevel;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.NumberFormat;
                target.chyr(source.chzf());
                target.chys(source.Number);
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.WrapText))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.WrapText;
                target.IsTextWrapped = source.IsTextWrapped;
            }
            // The result holds single-attribute flags such as FontSize or LeftBorder rather than
            // group flags such as Font or Borders.
            return styleModifyFlag;
        }
        /// <summary>
        /// Copies each border edge the source marks as modified onto the target, overwriting what
        /// the target had, and returns the union of the edges copied; nothing is looked at unless
        /// the source's Borders group flag is set. Example: a source with left and top modified
        /// yields LeftBorder | TopBorder.
        /// </summary>
        internal static Aspose.Cells.StyleModifyFlag CopyBorderChanges(Aspose.Cells.Style target, Aspose.Cells.Style source)
        {
            if (!source.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
            {
                return Aspose.Cells.StyleModifyFlag.None;
            }
            Aspose.Cells.StyleModifyFlag styleModifyFlag = Aspose.Cells.StyleModifyFlag.None;
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.LeftBorder;
                target.Borders[Aspose.Cells.BorderType.LeftBorder].cbid(source.Borders[Aspose.Cells.BorderType.LeftBorder]);
                target.chyq(Aspose.Cells.StyleModifyFlag.LeftBorder);
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.RightBorder;
                target.Borders[Aspose.Cells.BorderType.RightBorder].cbid(source.Borders[Aspose.Cells.BorderType.RightBorder]);
                target.chyq(Aspose.Cells.StyleModifyFlag.RightBorder);
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.TopBorder;
                target.Borders[Aspose.Cells.BorderType.TopBorder].cbid(source.Borders[Aspose.Cells.BorderType.TopBorder]);
                target.chyq(Aspose.Cells.StyleModifyFlag.TopBorder);
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.BottomBorder;
                target.Borders[Aspose.Cells.BorderType.BottomBorder].cbid(source.Borders[Aspose.Cells.BorderType.BottomBorder]);
                target.chyq(Aspose.Cells.StyleModifyFlag.BottomBorder);
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.DiagonalUpBorder;
                target.Borders[Aspose.Cells.BorderType.DiagonalUp].cbid(source.Borders[Aspose.Cells.BorderType.DiagonalUp]);
                target.chyq(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder);
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.DiagonalDownBorder;
                target.Borders[Aspose.Cells.BorderType.DiagonalDown].cbid(source.Borders[Aspose.Cells.BorderType.DiagonalDown]);
                target.chyq(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder);
            }
            return styleModifyFlag;
        }
        /// <summary>
        /// Fills in only what the target has not yet modified, so attributes already set on the
        /// target win. EvaluateConditionalFormats relies on this by calling it in priority order,
        /// letting the earliest matching condition keep its values. skipBorders leaves borders
        /// alone. RelativeIndent is the exception to fill-only: it is added to whatever indent the
        /// target holds.
        /// </summary>
        internal static Aspose.Cells.StyleModifyFlag CopyMissingStyleChanges(Aspose.Cells.Style target, Aspose.Cells.Style source, bool skipBorders)
        {
            Aspose.Cells.StyleModifyFlag styleModifyFlag = Aspose.Cells.StyleModifyFlag.None;
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Font))
            {
                // The Font group flag is added as soon as the source reports a font change, even
                // when every single font attribute is already set on the target and nothing is
                // copied.
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Font;
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontName) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontName))
                {
                    target.Font.cetl(source.Font.Name, true, source.Font.SchemeType);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontSize) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontSize))
                {
                    target.Font.Size = source.Font.Size;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontColor) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontColor))
                {
                    target.Font.cfev(source.Font);
                    target.chyq(Aspose.Cells.StyleModifyFlag.FontColor);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic))
                {
                    target.Font.IsItalic = source.Font.IsItalic;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
                {
                    target.Font.IsBold = source.Font.IsBold;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline))
                {
                    target.Font.Underline = source.Font.Underline;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontScript) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontScript))
                {
                    target.Font.cfel(source.Font.cfeq());
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike))
                {
                    target.Font.IsStrikeout = source.Font.IsStrikeout;
                }
            }
            // With skipBorders true the border block is skipped entirely, leaving every target
            // edge, and the border flags in the result, untouched.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Borders) && !skipBorders)
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.LeftBorder;
                    target.Borders[Aspose.Cells.BorderType.LeftBorder].cbid(source.Borders[Aspose.Cells.BorderType.LeftBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.LeftBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.RightBorder;
                    target.Borders[Aspose.Cells.BorderType.RightBorder].cbid(source.Borders[Aspose.Cells.BorderType.RightBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.RightBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.TopBorder;
                    target.Borders[Aspose.Cells.BorderType.TopBorder].cbid(source.Borders[Aspose.Cells.BorderType.TopBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.TopBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.BottomBorder;
                    target.Borders[Aspose.Cells.BorderType.BottomBorder].cbid(source.Borders[Aspose.Cells.BorderType.BottomBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.BottomBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.DiagonalUpBorder;
                    target.Borders[Aspose.Cells.BorderType.DiagonalUp].cbid(source.Borders[Aspose.Cells.BorderType.DiagonalUp]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.DiagonalDownBorder;
                    target.Borders[Aspose.Cells.BorderType.DiagonalDown].cbid(source.Borders[Aspose.Cells.BorderType.DiagonalDown]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder);
                }
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
            {
                // Pattern is copied only when the target has none of its own, and a gradient
                // travels with that copy, so a target that already set a pattern does not receive
                // the source's gradient either.
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.Pattern) && !target.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Pattern;
                    target.Pattern = source.Pattern;
                    if (source.IsGradient)
                    {
                        target.IsGradient = true;
                        target.chyz(source.chzb());
                        target.chyq(source.chzl());
                        target.ForegroundColor = source.ForegroundColor;
                        target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                        target.BackgroundColor = source.BackgroundColor;
                        target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                        styleModifyFlag |= (Aspose.Cells.StyleModifyFlag.ForegroundColor | Aspose.Cells.StyleModifyFlag.BackgroundColor);
                    }
                }
                // A gradient source had its colors handled with the pattern above, so the plain
                // color rules below run only for non-gradient sources.
                if (!source.IsGradient)
                {
                    bool foregroundCopied = false;
                    // The source foreground color is taken only when the source's chxz is neither
                    // Solid nor None and the target has no foreground color of its own; for a
                    // Solid or None source the target's chxw may instead be filled from the source
                    // background color below.
                    if (source.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor) && source.chxz != Aspose.Cells.BackgroundType.Solid && source.chxz != Aspose.Cells.BackgroundType.None && !target.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
                    {
                        foregroundCopied = true;
                        target.chxw.bfax(source.chxw);
                        target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                        styleModifyFlag |= Aspose.Cells.StyleModifyFlag.ForegroundColor;
                    }
                    if (source.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
                    {
                        if (target.Pattern == Aspose.Cells.BackgroundType.None || target.Pattern == Aspose.Cells.BackgroundType.Solid)
                        {
                            // On a None or Solid target the background color is written into chxw,
                            // so it must not replace a foreground color the target already owns;
                            // it goes ahead when that slot is free or when it was just filled from
                            // this same source. Example: a target with pattern Solid and its own
                            // foreground color, given a source background color, stays unchanged.
                            if (foregroundCopied || !target.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
                            {
                                target.IsGradient = false;
                                if (!target.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
                                {
                                    target.Pattern = Aspose.Cells.BackgroundType.Solid;
                                }
                                target.chxw.bfax(source.chxv);
                                target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.ForegroundColor;
                            }
                        }
                        else if (!target.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
                        {
                            // A patterned target keeps both colors, so the source background goes
                            // into chxv, again only when the target has no BackgroundColor of its
                            // own yet.
                            target.chxv.bfax(source.chxv);
                            target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                            styleModifyFlag |= Aspose.Cells.StyleModifyFlag.BackgroundColor;
                        }
                    }
                }
            }
            // Alignment, rotation and number format follow the same fill-only rule: each is copied
            // when the source sets it and the target has not.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment) && !target.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.HorizontalAlignment;
                target.HorizontalAlignment = source.HorizontalAlignment;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.VerticalAlignment) && !target.IsModified(Aspose.Cells.StyleModifyFlag.VerticalAlignment))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.VerticalAlignment;
                target.VerticalAlignment = source.VerticalAlignment;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Rotation) && !target.IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Rotation;
                target.RotationAngle = source.RotationAngle;
            }
            // This condition checks the target's Indent flag.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Indent) && !target.IsModified(Aspose.Cells.StyleModifyFlag.Indent))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Indent;
                target.IndentLevel = source.IndentLevel;
            }
            // RelativeIndent ignores the target's Indent flag and runs after the Indent step, so
            // an indent just copied from the source is shifted too. The sum is floored at 0 and
            // dropped if 250 or more, but the flag is reported either way. Example: indent 3 with
            // source.chyz() returning -5 gives -2, raised to 0; indent 245 with 10 gives 255, so
            // 245 stays.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.RelativeIndent))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.RelativeIndent;
                int num = target.IndentLevel + source.chyz();
                num = num < 0 ? 0 : num;
                if (num < 250)
                {
                    target.IndentLevel = num;
                }
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat) && !target.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.NumberFormat;
                target.chyr(source.chzf());
                target.chys(source.Number);
            }
            return styleModifyFlag;
        }
        /// <summary>
        /// Fills a Font object, not a whole Style, from the source style's font and returns the
        /// flags of what was copied. For most attributes a true result from font.cfel(flag) blocks
        /// the copy; the color instead depends on comparing font.cetw() with the default style's
        /// font through bfar.
        /// </summary>
        internal static Aspose.Cells.StyleModifyFlag CopyFontChanges(Aspose.Cells.Font font, Aspose.Cells.Style source, Aspose.Cells.Style defaultStyle)
        {
            Aspose.Cells.StyleModifyFlag styleModifyFlag = Aspose.Cells.StyleModifyFlag.None;
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontName) && !font.cfel(Aspose.Cells.StyleModifyFlag.FontName))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontName;
                font.cetl(source.Font.Name, true, source.Font.SchemeType);
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontSize) && !font.cfel(Aspose.Cells.StyleModifyFlag.FontSize))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontSize;
                font.Size = source.Font.Size;
            }
            // The color copy is guarded by font.cetw().bfar with defaultStyle.Font.cetw() rather
            // than by a flag check, so defaultStyle must be non-null whenever the source has
            // FontColor modified.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontColor) && font.cetw().bfar(defaultStyle.Font.cetw()))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontColor;
                font.cfev(source.Font);
                font.cfeq(Aspose.Cells.StyleModifyFlag.FontColor);
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic) && !font.cfel(Aspose.Cells.StyleModifyFlag.FontItalic))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontItalic;
                font.IsItalic = source.Font.IsItalic;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight) && !font.cfel(Aspose.Cells.StyleModifyFlag.FontWeight))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontWeight;
                font.IsBold = source.Font.IsBold;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline) && !font.cfel(Aspose.Cells.StyleModifyFlag.FontUnderline))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontUnderline;
                font.Underline = source.Font.Underline;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontScript) && !font.cfel(Aspose.Cells.StyleModifyFlag.FontScript))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontScript;
                font.cfel(source.Font.cfeq());
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike) && !font.cfel(Aspose.Cells.StyleModifyFlag.FontStrike))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontStrike;
                font.IsStrikeout = source.Font.IsStrikeout;
            }
            return styleModifyFlag;
        }
        /// <summary>
        /// Runs CopyStyleChangesByFlags with StyleModifyFlag.All as the mask, so the flags argument
        /// filters out no group and only the source and target state decide what is copied.
        /// </summary>
        internal static Aspose.Cells.StyleModifyFlag CopyAllStyleChanges(Aspose.Cells.Style target, Aspose.Cells.Style source, Aspose.Cells.Style defaultStyle)
        {
            return CopyStyleChangesByFlags(target, source, defaultStyle, Aspose.Cells.StyleModifyFlag.All);
        }
        /// <summary>
        /// A fill-in copy limited by a flag mask: a group or attribute is considered only when the
        /// mask shares a bit with it and the source has modified it. A null source returns None at
        /// once; target must be non-null, and defaultStyle is read in the font color and pattern
        /// checks. Font, border and foreground attributes fill only gaps, while background color,
        /// gradient, horizontal alignment, rotation, indent and number format overwrite.
        /// </summary>
        internal static Aspose.Cells.StyleModifyFlag CopyStyleChangesByFlags(Aspose.Cells.Style target, Aspose.Cells.Style source, Aspose.Cells.Style defaultStyle, Aspose.Cells.StyleModifyFlag flags)
        {
            if (source == null)
            {
                return Aspose.Cells.StyleModifyFlag.None;
            }
            Aspose.Cells.StyleModifyFlag styleModifyFlag = Aspose.Cells.StyleModifyFlag.None;
            if ((flags & Aspose.Cells.StyleModifyFlag.Font) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.Font))
            {
                if ((flags & Aspose.Cells.StyleModifyFlag.FontName) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.FontName) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontName))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontName;
                    target.Font.cetl(source.Font.Name, true, source.Font.SchemeType);
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.FontSize) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.FontSize) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontSize))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontSize;
                    target.Font.Size = source.Font.Size;
                }
                // The font color counts as free when target.chzd() is null or when its cetw()
                // passes bfar against the default style's font cetw(), rather than by the target's
                // FontColor flag as in the other fill-in methods.
                if ((flags & Aspose.Cells.StyleModifyFlag.FontColor) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.FontColor) && (target.chzd() == null || target.chzd().cetw().bfar(defaultStyle.Font.cetw())))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontColor;
                    target.Font.cfev(source.Font);
                    target.chyq(Aspose.Cells.StyleModifyFlag.FontColor);
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.FontItalic) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontItalic;
                    target.Font.IsItalic = source.Font.IsItalic;
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.FontWeight) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontWeight;
                    target.Font.IsBold = source.Font.IsBold;
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.FontUnderline) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontUnderline;
                    target.Font.Underline = source.Font.Underline;
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.FontScript) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.FontScript) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontScript))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontScript;
                    target.Font.cfel(source.Font.cfeq());
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.FontStrike) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike) && !target.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.FontStrike;
                    target.Font.IsStrikeout = source.Font.IsStrikeout;
                }
            }
            if ((flags & Aspose.Cells.StyleModifyFlag.Borders) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
            {
                if ((flags & Aspose.Cells.StyleModifyFlag.LeftBorder) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.LeftBorder;
                    target.Borders[Aspose.Cells.BorderType.LeftBorder].cbid(source.Borders[Aspose.Cells.BorderType.LeftBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.LeftBorder);
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.RightBorder) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.RightBorder;
                    target.Borders[Aspose.Cells.BorderType.RightBorder].cbid(source.Borders[Aspose.Cells.BorderType.RightBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.RightBorder);
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.TopBorder) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.TopBorder;
                    target.Borders[Aspose.Cells.BorderType.TopBorder].cbid(source.Borders[Aspose.Cells.BorderType.TopBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.TopBorder);
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.BottomBorder) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.BottomBorder;
                    target.Borders[Aspose.Cells.BorderType.BottomBorder].cbid(source.Borders[Aspose.Cells.BorderType.BottomBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.BottomBorder);
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.DiagonalUpBorder) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.DiagonalUpBorder;
                    target.Borders[Aspose.Cells.BorderType.DiagonalUp].cbid(source.Borders[Aspose.Cells.BorderType.DiagonalUp]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.DiagonalUpBorder);
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.DiagonalDownBorder) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder) && !target.IsModified(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.DiagonalDownBorder;
                    target.Borders[Aspose.Cells.BorderType.DiagonalDown].cbid(source.Borders[Aspose.Cells.BorderType.DiagonalDown]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.DiagonalDownBorder);
                }
            }
            if ((flags & Aspose.Cells.StyleModifyFlag.CellShading) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
            {
                // The pattern test compares target.chxz with defaultStyle.chxz instead of a modify
                // flag, so a target whose chxz still equals the default style's accepts the source
                // pattern.
                if ((flags & Aspose.Cells.StyleModifyFlag.Pattern) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.Pattern) && target.chxz == defaultStyle.chxz)
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Pattern;
                    target.Pattern = source.Pattern;
                }
                if ((flags & Aspose.Cells.StyleModifyFlag.ForegroundColor) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor) && !target.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.ForegroundColor;
                    target.chxw.bfax(source.chxw);
                    target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                }
                // Background color has no target-side check: on a None or Solid target it
                // overwrites chxw, forcing the pattern Solid and the gradient off, and otherwise
                // it overwrites chxv, so it can replace a foreground color copied just above.
                if ((flags & Aspose.Cells.StyleModifyFlag.BackgroundColor) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
                {
                    if (target.Pattern == Aspose.Cells.BackgroundType.None || target.Pattern == Aspose.Cells.BackgroundType.Solid)
                    {
                        target.IsGradient = false;
                        target.Pattern = Aspose.Cells.BackgroundType.Solid;
                        target.chxw.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                        styleModifyFlag |= Aspose.Cells.StyleModifyFlag.ForegroundColor;
                    }
                    else
                    {
                        target.chxv.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                        styleModifyFlag |= Aspose.Cells.StyleModifyFlag.BackgroundColor;
                    }
                }
            }
            // A gradient source overwrites the gradient settings and both colors whenever
            // CellShading passes the mask, even if the source's CellShading modify flag is not
            // set.
            if ((flags & Aspose.Cells.StyleModifyFlag.CellShading) != 0 && source.IsGradient)
            {
                target.IsGradient = true;
                target.chyz(source.chzb());
                target.chyq(source.chzl());
                target.ForegroundColor = source.ForegroundColor;
                target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                target.BackgroundColor = source.BackgroundColor;
                target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                styleModifyFlag |= (Aspose.Cells.StyleModifyFlag.ForegroundColor | Aspose.Cells.StyleModifyFlag.BackgroundColor);
            }
            // Alignment is gated by the AlignmentSettings bit of the mask, and its three
            // attributes then overwrite the target without asking whether the target set them.
            if ((flags & Aspose.Cells.StyleModifyFlag.AlignmentSettings) != 0)
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.HorizontalAlignment;
                    target.HorizontalAlignment = source.HorizontalAlignment;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Rotation;
                    target.RotationAngle = source.RotationAngle;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.Indent))
                {
                    styleModifyFlag |= Aspose.Cells.StyleModifyFlag.Indent;
                    target.IndentLevel = source.IndentLevel;
                }
            }
            // The number format likewise overwrites the target whenever it passes the mask and the
            // source set it.
            if ((flags & Aspose.Cells.StyleModifyFlag.NumberFormat) != 0 && source.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat))
            {
                styleModifyFlag |= Aspose.Cells.StyleModifyFlag.NumberFormat;
                target.chyr(source.chzf());
                target.chys(source.Number);
            }
            return styleModifyFlag;
        }
        /// <summary>
        /// Reads one border's color index from an int that packs four bytes: left in bits 0–7,
        /// right 8–15, top 16–23 and bottom 24–31. A byte of 255 marks no index and comes back as
        /// -1. Example: 0x00FF0305 gives left 5, right 3, top -1 and bottom 0.
        /// </summary>
        internal static int GetBorderColorIndex(int colorIndexes, Aspose.Cells.BorderType borderType)
        {
            int num = -1;
            switch (borderType)
            {
            case Aspose.Cells.BorderType.LeftBorder:
                num = (colorIndexes & 255);
                break;
            case Aspose.Cells.BorderType.RightBorder:
                num = (colorIndexes >> 8 & 255);
                break;
            case Aspose.Cells.BorderType.TopBorder:
                num = (colorIndexes >> 16 & 255);
                break;
            case Aspose.Cells.BorderType.BottomBorder:
                // For a negative packed value the right shift copies the sign bit, but masking
                // with 255 keeps just the top byte, so a bottom byte of 0xFF still reads as 255
                // and becomes -1.
                num = (colorIndexes >> 24 & 255);
                break;
            default:
                // Only the four side borders have a slot in the packed value; diagonals and other
                // types raise a CellsException of type InvalidOperator.
                throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidOperator, StringTable.xjd(-301368083));
            }
            if (num != 255)
            {
                return num;
            }
            return -1;
        }
        /// <summary>
        /// Writes one border's color index into the packed int and returns the new value, leaving
        /// the other three bytes as they were. A negative colorIndex stores 255, which
        /// GetBorderColorIndex reads back as -1. colorIndex is not masked, so it must lie in 0–254
        /// to stay inside its byte and read back as itself. Example: writing 9 for RightBorder into
        /// 0x00FF0905's predecessor 0x00FF0305 gives 0x00FF0905.
        /// </summary>
        internal static int SetBorderColorIndex(int colorIndexes, Aspose.Cells.BorderType borderType, int colorIndex)
        {
            switch (borderType)
            {
            case Aspose.Cells.BorderType.LeftBorder:
                if (colorIndex < 0)
                {
                    return (colorIndexes | 255);
                }
                // The mask is applied in long arithmetic because the constant does not fit an int,
                // and the cast back to int keeps the low 32 bits, restoring the sign of a negative
                // packed value. Example: 4294967040 is 0xFFFFFF00, clearing only the left byte.
                return (int)((long)colorIndexes & 4294967040L | (long)colorIndex);
            case Aspose.Cells.BorderType.RightBorder:
                if (colorIndex < 0)
                {
                    return (colorIndexes | 65280);
                }
                return (int)((long)colorIndexes & 4294902015L | (long)(colorIndex << 8));
            case Aspose.Cells.BorderType.TopBorder:
                if (colorIndex < 0)
                {
                    return (colorIndexes | 16711680);
                }
                return (int)((long)colorIndexes & 4278255615L | (long)(colorIndex << 16));
            case Aspose.Cells.BorderType.BottomBorder:
                if (colorIndex < 0)
                {
                    // Storing 255 in the bottom byte sets the int's sign bit, so the OR is done in
                    // long with 0xFF000000 and cast back.
                    return (int)((long)colorIndexes | 4278190080L);
                }
                // For a non-negative index the bottom byte is cleared with 0x00FFFFFF in int
                // arithmetic, and shifting colorIndex left by 24 places it in the top byte,
                // possibly making the result negative, which GetBorderColorIndex still decodes.
                return (colorIndexes & 16777215 | colorIndex << 24);
            default:
                throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidOperator, StringTable.xjd(-301368083));
            }
        }
        /// <summary>
        /// Overwrites the target from the source much like CopyStyleToArea, but the choice of
        /// borders comes from the eight RecordFlags booleans instead of row and column positions,
        /// and every border written also records colorIndex for that edge in the packed value.
        /// Returns the updated packed indexes, equal to colorIndexes when no border is written.
        /// Number format, vertical alignment and wrap text are not copied.
        /// </summary>
        internal static int CopyStyleWithBorderFlags(Aspose.Cells.Style target, Aspose.Cells.Style source, RecordFlags flags, int colorIndex, int colorIndexes)
        {
            int num = colorIndexes;
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Font))
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontName))
                {
                    target.Font.cetl(source.Font.Name, true, source.Font.SchemeType);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontSize))
                {
                    target.Font.Size = source.Font.Size;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontColor))
                {
                    target.Font.cfev(source.Font);
                    target.chyq(Aspose.Cells.StyleModifyFlag.FontColor);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic))
                {
                    target.Font.IsItalic = source.Font.IsItalic;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
                {
                    target.Font.IsBold = source.Font.IsBold;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline))
                {
                    target.Font.Underline = source.Font.Underline;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontScript))
                {
                    target.Font.cfel(source.Font.cfeq());
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike))
                {
                    target.Font.IsStrikeout = source.Font.IsStrikeout;
                }
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
            {
                // Side borders are taken only with their flag: FlagThree for left, FlagFour for
                // right, FlagOne for top, FlagTwo for bottom. Those four flags also block the
                // cbik() and cbim() copies below, so an edge claimed here is not overwritten
                // afterwards.
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder) && flags.FlagThree)
                {
                    target.Borders[Aspose.Cells.BorderType.LeftBorder].cbid(source.Borders[Aspose.Cells.BorderType.LeftBorder]);
                    num = SetBorderColorIndex(num, Aspose.Cells.BorderType.LeftBorder, colorIndex);
                    target.chyq(Aspose.Cells.StyleModifyFlag.LeftBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder) && flags.FlagFour)
                {
                    target.Borders[Aspose.Cells.BorderType.RightBorder].cbid(source.Borders[Aspose.Cells.BorderType.RightBorder]);
                    num = SetBorderColorIndex(num, Aspose.Cells.BorderType.RightBorder, colorIndex);
                    target.chyq(Aspose.Cells.StyleModifyFlag.RightBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder) && flags.FlagOne)
                {
                    target.Borders[Aspose.Cells.BorderType.TopBorder].cbid(source.Borders[Aspose.Cells.BorderType.TopBorder]);
                    num = SetBorderColorIndex(num, Aspose.Cells.BorderType.TopBorder, colorIndex);
                    target.chyq(Aspose.Cells.StyleModifyFlag.TopBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder) && flags.FlagTwo)
                {
                    target.Borders[Aspose.Cells.BorderType.BottomBorder].cbid(source.Borders[Aspose.Cells.BorderType.BottomBorder]);
                    num = SetBorderColorIndex(num, Aspose.Cells.BorderType.BottomBorder, colorIndex);
                    target.chyq(Aspose.Cells.StyleModifyFlag.BottomBorder);
                }
                // When the source has a cbik() border, FlagFive places it on the top edge and
                // FlagSix on the bottom, the same pairing CopyStyleToArea makes from row positions
                // for rows inside the area.
                if (source.Borders.cbik() != null)
                {
                    if (flags.FlagFive && !flags.FlagOne)
                    {
                        target.Borders[Aspose.Cells.BorderType.TopBorder].cbid(source.Borders.cbik());
                        num = SetBorderColorIndex(num, Aspose.Cells.BorderType.TopBorder, colorIndex);
                        target.chyq(Aspose.Cells.StyleModifyFlag.TopBorder);
                    }
                    if (flags.FlagSix && !flags.FlagTwo)
                    {
                        target.Borders[Aspose.Cells.BorderType.BottomBorder].cbid(source.Borders.cbik());
                        num = SetBorderColorIndex(num, Aspose.Cells.BorderType.BottomBorder, colorIndex);
                        target.chyq(Aspose.Cells.StyleModifyFlag.BottomBorder);
                    }
                }
                // cbim() is the vertical counterpart: FlagSeven puts it on the left edge and
                // FlagEight on the right, unless FlagThree or FlagFour already claimed that edge.
                if (source.Borders.cbim() != null)
                {
                    if (flags.FlagSeven && !flags.FlagThree)
                    {
                        target.Borders[Aspose.Cells.BorderType.LeftBorder].cbid(source.Borders.cbim());
                        num = SetBorderColorIndex(num, Aspose.Cells.BorderType.LeftBorder, colorIndex);
                        target.chyq(Aspose.Cells.StyleModifyFlag.LeftBorder);
                    }
                    if (flags.FlagEight && !flags.FlagFour)
                    {
                        target.Borders[Aspose.Cells.BorderType.RightBorder].cbid(source.Borders.cbim());
                        num = SetBorderColorIndex(num, Aspose.Cells.BorderType.RightBorder, colorIndex);
                        target.chyq(Aspose.Cells.StyleModifyFlag.RightBorder);
                    }
                }
            }
            // Fill follows the overwrite rules of CopyModifiedStyle without its Is...Applied
            // checks, and here the gradient copy sits inside the CellShading block, unlike in
            // CopyStyleChanges.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
                {
                    target.Pattern = source.Pattern;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
                {
                    target.chxw.bfax(source.chxw);
                    target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
                {
                    if (target.Pattern == Aspose.Cells.BackgroundType.None || target.Pattern == Aspose.Cells.BackgroundType.Solid)
                    {
                        target.Pattern = Aspose.Cells.BackgroundType.Solid;
                        target.chxw.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                    }
                    else
                    {
                        target.chxv.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                    }
                }
                if (source.IsGradient)
                {
                    target.IsGradient = true;
                    target.chyz(source.chzb());
                    target.chyq(source.chzl());
                    target.ForegroundColor = source.ForegroundColor;
                    target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                    target.BackgroundColor = source.BackgroundColor;
                    target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                }
            }
            // Just horizontal alignment, rotation and indent are copied from the alignment
            // attributes.
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
            {
                target.HorizontalAlignment = source.HorizontalAlignment;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
            {
                target.RotationAngle = source.RotationAngle;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Indent))
            {
                target.IndentLevel = source.IndentLevel;
            }
            // The packed value returned reflects every border written above, each carrying the
            // single colorIndex passed in.
            return num;
        }
        /// <summary>
        /// Copies the source's left border onto the target's right edge and flags RightBorder; any
        /// borderType other than LeftBorder leaves the target unchanged.
        /// </summary>
        internal static void CopyAdjacentRightBorder(Aspose.Cells.Style target, Aspose.Cells.Style source, Aspose.Cells.BorderType borderType)
        {
            if (borderType == Aspose.Cells.BorderType.LeftBorder)
            {
                target.Borders[Aspose.Cells.BorderType.RightBorder].cbid(source.Borders[borderType]);
                target.chyq(Aspose.Cells.StyleModifyFlag.RightBorder);
            }
        }
        /// <summary>
        /// Overwrites the target from the source for the cell at (row, column) in area, taking
        /// outer borders only on the matching edge of the area and inner borders, cbik()
        /// horizontally and cbim() vertically, between cells. A null source returns at once.
        /// Example: area rows 2–4, columns 1–3, cell (3,1): no outer top or bottom, cbik() on top
        /// and bottom, the source left border, and cbim() on the right.
        /// </summary>
        internal static void CopyStyleToArea(Aspose.Cells.Style target, Aspose.Cells.Style source, Aspose.Cells.CellArea area, int row, int column, bool includeRightBorder)
        {
            if (source == null)
            {
                return;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Font))
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontName))
                {
                    target.Font.cetl(source.Font.Name, true, source.Font.SchemeType);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontSize))
                {
                    target.Font.Size = source.Font.Size;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontColor))
                {
                    target.Font.cfev(source.Font);
                    target.chyq(Aspose.Cells.StyleModifyFlag.FontColor);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontItalic))
                {
                    target.Font.IsItalic = source.Font.IsItalic;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontWeight))
                {
                    target.Font.IsBold = source.Font.IsBold;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontUnderline))
                {
                    target.Font.Underline = source.Font.Underline;
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontScript))
                {
                    target.Font.cfel(source.Font.cfeq());
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.FontStrike))
                {
                    target.Font.IsStrikeout = source.Font.IsStrikeout;
                }
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Borders))
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.LeftBorder) && area.StartColumn == column)
                {
                    target.Borders[Aspose.Cells.BorderType.LeftBorder].cbid(source.Borders[Aspose.Cells.BorderType.LeftBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.LeftBorder);
                }
                // The right edge also needs includeRightBorder; the non-short-circuit & evaluates
                // both sides but gives the same result as &&. With includeRightBorder false the
                // last column's right edge stays as it was, since the cbim() step below also skips
                // column == EndColumn.
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.RightBorder) && (area.EndColumn == column & includeRightBorder))
                {
                    target.Borders[Aspose.Cells.BorderType.RightBorder].cbid(source.Borders[Aspose.Cells.BorderType.RightBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.RightBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.TopBorder) && area.StartRow == row)
                {
                    target.Borders[Aspose.Cells.BorderType.TopBorder].cbid(source.Borders[Aspose.Cells.BorderType.TopBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.TopBorder);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.BottomBorder) && area.EndRow == row)
                {
                    target.Borders[Aspose.Cells.BorderType.BottomBorder].cbid(source.Borders[Aspose.Cells.BorderType.BottomBorder]);
                    target.chyq(Aspose.Cells.StyleModifyFlag.BottomBorder);
                }
                // Inner horizontal lines apply only while the row lies in the area: top for rows
                // after StartRow, bottom for rows before EndRow, so in a one-row area neither is
                // written and the outer edges above decide.
                if (source.Borders.cbik() != null && row >= area.StartRow && row <= area.EndRow)
                {
                    if (row > area.StartRow)
                    {
                        target.Borders[Aspose.Cells.BorderType.TopBorder].cbid(source.Borders.cbik());
                        target.chyq(Aspose.Cells.StyleModifyFlag.TopBorder);
                    }
                    if (row < area.EndRow)
                    {
                        target.Borders[Aspose.Cells.BorderType.BottomBorder].cbid(source.Borders.cbik());
                        target.chyq(Aspose.Cells.StyleModifyFlag.BottomBorder);
                    }
                }
                // Columns work the same way: cbim() goes on the left for columns after StartColumn
                // and on the right for columns before EndColumn.
                if (source.Borders.cbim() != null && column >= area.StartColumn && column <= area.EndColumn)
                {
                    if (column > area.StartColumn)
                    {
                        target.Borders[Aspose.Cells.BorderType.LeftBorder].cbid(source.Borders.cbim());
                        target.chyq(Aspose.Cells.StyleModifyFlag.LeftBorder);
                    }
                    if (column < area.EndColumn)
                    {
                        target.Borders[Aspose.Cells.BorderType.RightBorder].cbid(source.Borders.cbim());
                        target.chyq(Aspose.Cells.StyleModifyFlag.RightBorder);
                    }
                }
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
            {
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.Pattern))
                {
                    target.Pattern = source.Pattern;
                    // After the pattern is copied, a target whose chxz is None has its chxw reset
                    // through bfar to ColorType.Automatic, so a pattern cleared by the source does
                    // not carry an old foreground color.
                    if (target.chxz == Aspose.Cells.BackgroundType.None)
                    {
                        target.chxw.bfar(Aspose.Cells.ColorType.Automatic, 0U);
                    }
                }
                // This step runs after the reset above, so a foreground color set by the same
                // source replaces the automatic color.
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.ForegroundColor))
                {
                    target.chxw.bfax(source.chxw);
                    target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                }
                if (source.IsModified(Aspose.Cells.StyleModifyFlag.BackgroundColor))
                {
                    if (target.Pattern == Aspose.Cells.BackgroundType.None || target.Pattern == Aspose.Cells.BackgroundType.Solid)
                    {
                        target.Pattern = Aspose.Cells.BackgroundType.Solid;
                        target.chxw.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                    }
                    else
                    {
                        target.chxv.bfax(source.chxv);
                        target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                    }
                }
                if (source.IsGradient)
                {
                    target.IsGradient = true;
                    target.chyz(source.chzb());
                    target.chyq(source.chzl());
                    target.ForegroundColor = source.ForegroundColor;
                    target.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
                    target.BackgroundColor = source.BackgroundColor;
                    target.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
                }
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.HorizontalAlignment))
            {
                target.HorizontalAlignment = source.HorizontalAlignment;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Rotation))
            {
                target.RotationAngle = source.RotationAngle;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.Indent))
            {
                target.IndentLevel = source.IndentLevel;
            }
            if (source.IsModified(Aspose.Cells.StyleModifyFlag.NumberFormat))
            {
                // The number format goes through the two-argument chyr with source.chza() and
                // source.chzg(), not the chzf()/Number pair the other methods use.
                target.chyr(source.chza(), source.chzg());
            }
        }
        /// <summary>
        /// Returns the worksheet's conditional-format collections whose range test cfhz.rvp(row,
        /// column) gives a value above -1, in worksheet.cizf order. Returns null when
        /// worksheet.cjbi() is false or nothing matches, so callers never receive an empty array.
        /// </summary>
        internal static Aspose.Cells.FormatConditionCollection[] GetMatchingConditions(Aspose.Cells.Worksheet worksheet, int row, int column)
        {
            if (!worksheet.cjbi())
            {
                return (Aspose.Cells.FormatConditionCollection[])null;
            }
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            foreach (Aspose.Cells.FormatConditionCollection formatConditionCollection in worksheet.cizf)
            {
                if (formatConditionCollection.cfhz.rvp(row, column) > -1)
                {
                    arrayList.Add((object)formatConditionCollection);
                }
            }
            if (arrayList.Count == 0)
            {
                return (Aspose.Cells.FormatConditionCollection[])null;
            }
            Aspose.Cells.FormatConditionCollection[] array = new Aspose.Cells.FormatConditionCollection[arrayList.Count];
            for (int i = 0; i < arrayList.Count; i++)
            {
                array[i] = (Aspose.Cells.FormatConditionCollection)arrayList[i];
            }
            return array;
        }
        /// <summary>
        /// Returns a new list of the FormatCondition objects in ascending cfgy order by insertion:
        /// each item goes in front of the first placed item with a strictly larger cfgy, else at
        /// the end, so ties keep their input order and the input list is only read. Example: cfgy
        /// 3, 1, 3, 2 comes out 1, 2, 3, 3 with the first 3 ahead. Cost grows with the square of
        /// the count.
        /// </summary>
        internal static System.Collections.ArrayList SortConditionsByPriority(System.Collections.ArrayList conditions)
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            for (int i = 0; i < conditions.Count; i++)
            {
                Aspose.Cells.FormatCondition formatCondition = (Aspose.Cells.FormatCondition)conditions[i];
                bool flag = false;
                for (int j = 0; j < arrayList.Count; j++)
                {
                    if (((Aspose.Cells.FormatCondition)arrayList[j]).cfgy > formatCondition.cfgy)
                    {
                        arrayList.Insert(j, (object)formatCondition);
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    arrayList.Add((object)formatCondition);
                }
            }
            return arrayList;
        }
        /// <summary>
        /// Collects the conditions covering the cell that are relevant to modifyFlag and
        /// conditionTypeMask, evaluates them in cfgy order and builds a kat holding the merged
        /// style and a hashtable of visual objects. Returns null when cjbi() is false, when the
        /// cixu check rejects the cell, when nothing qualifies, or when a matched stop-if-true
        /// condition has no style. Inside the evaluation loop every return releases the context
        /// first.
        /// </summary>
        private static kat EvaluateConditionalFormats(CellFormatState3 cellState, Aspose.Cells.StyleModifyFlag modifyFlag, int conditionTypeMask)
        {
            Aspose.Cells.Worksheet worksheet = cellState.Cells.cbmq;
            if (!worksheet.cjbi())
            {
                return null;
            }
            EvalContext3 context = null;
            // When worksheet.cixu reports AccessFlag.ConditionalFormatting, the cell must pass
            // bvuh().cblo(row, column), and the context comes from the workbook's cirv.auxu()
            // instead of being created; such a borrowed context is later handed back through
            // alwv.abao() instead of being disposed.
            if (worksheet.cixu.bvug(AccessFlag.ConditionalFormatting))
            {
                if (!worksheet.cixu.bvuh().cblo(cellState.RowIndex, cellState.ColumnIndex))
                {
                    return null;
                }
                context = worksheet.Workbook.cirv.auxu();
            }
            Aspose.Cells.Style conditionalStyle = (Aspose.Cells.Style)null;
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            // Collections are scanned in worksheet order and, inside a collection, from the last
            // condition to the first; matched is reset per collection, so a stop-if-true condition
            // rides along only when a later condition of the same collection was taken first.
            foreach (Aspose.Cells.FormatConditionCollection formatConditionCollection in worksheet.cizf)
            {
                if (formatConditionCollection.cfhz.rvp(cellState.RowIndex, cellState.ColumnIndex) > -1)
                {
                    bool matched = false;
                    for (int j = formatConditionCollection.Count - 1; j > -1; j--)
                    {
                        Aspose.Cells.FormatCondition formatCondition = formatConditionCollection[j];
                        // A condition whose cfgr shares no bit with conditionTypeMask is not kept
                        // for its own result, but is kept when it is stop-if-true and something
                        // later in its collection matched, so its StopIfTrue can still end the
                        // loop below.
                        if ((conditionTypeMask & (int)formatCondition.cfgr) == 0)
                        {
                            if (matched && formatCondition.StopIfTrue)
                            {
                                arrayList.Add((object)formatConditionCollection[j]);
                            }
                        }
                        else if (modifyFlag == Aspose.Cells.StyleModifyFlag.All || (matched && formatCondition.StopIfTrue))
                        {
                            // With modifyFlag All every condition of a wanted type is kept, as is
                            // a stop-if-true condition once something in the collection matched.
                            arrayList.Add((object)formatConditionCollection[j]);
                        }
                        else if (formatCondition.cfgs == null)
                        {
                            // A condition without a style (cfgs null) is kept unless it is a color
                            // scale and modifyFlag lacks CellShading, since a color scale affects
                            // only the fill.
                            if (formatCondition.cfgr != Aspose.Cells.FormatConditionType.ColorScale || (modifyFlag & Aspose.Cells.StyleModifyFlag.CellShading) != 0)
                            {
                                matched = true;
                                arrayList.Add((object)formatConditionCollection[j]);
                            }
                        }
                        else if (formatCondition.cfgs.IsModified(modifyFlag))
                        {
                            // A styled condition is kept only when its style modifies something in
                            // modifyFlag. Example: modifyFlag FontColor skips a condition whose
                            // style changes just a border.
                            matched = true;
                            arrayList.Add((object)formatConditionCollection[j]);
                        }
                    }
                }
            }
            // Nothing collected means nothing to evaluate, so null is returned before any context
            // is created.
            if (arrayList.Count < 1)
            {
                return null;
            }
            bool ownsContext = false;
            // ownsContext decides how the context is released at the end: Dispose for one made
            // here, alwv.abao() for a borrowed one.
            if (context == null)
            {
                ownsContext = true;
                context = CreateCalculationContext(worksheet, CalcTarget.ConditionalFormat);
            }
            else
            {
                // A borrowed context is prepared with adsb() and pointed at this worksheet through
                // adry when its adrp refers to another sheet.
                context.adsb();
                if (context.adrp != worksheet)
                {
                    context.adry(worksheet);
                }
            }
            // The cell's row and column are stored in adrq and adrr, the column narrowed to short,
            // before any condition is evaluated.
            context.adrq = cellState.RowIndex;
            context.adrr = (short)cellState.ColumnIndex;
            Aspose.Cells.FormatCondition currentCondition;
            // Sorting runs across collections, so conditions from different collections interleave
            // by cfgy; the lowest cfgy is evaluated first and, through CopyMissingStyleChanges,
            // keeps its attributes against later ones.
            System.Collections.ArrayList sortedConditions = SortConditionsByPriority(arrayList);
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
            // A one-byte array acts as an out slot for EvaluateCondition: bit 128 means a
            // style-type condition held, and bits 1, 2 and 4 mean an icon set, data bar or color
            // scale object came back. It is cleared before each call.
            byte[] array = new byte[1];
            for (int i = 0; i < sortedConditions.Count; i++)
            {
                currentCondition = (Aspose.Cells.FormatCondition)sortedConditions[i];
                array[0] = 0;
                object obj = EvaluateCondition(cellState.GetCellRecord(), currentCondition, context, array);
                if (obj == null)
                {
                    // A condition that held but has no style (bit 128 set, null result) and is
                    // stop-if-true ends the search with null, dropping any style or visuals
                    // gathered from earlier conditions; without StopIfTrue it is simply skipped.
                    if ((array[0] & 128) != 0 && currentCondition.StopIfTrue)
                    {
                        if (ownsContext)
                        {
                            context.Dispose();
                        }
                        else
                        {
                            context.alwv.abao();
                        }
                        return null;
                    }
                    continue;
                }
                // With StopIfTrue the result is merged and returned at once. A style result is
                // folded in and the hashtable is set to null, so earlier visuals are dropped; a
                // visual result is stored under its own ToString() key unless that key exists, and
                // earlier visuals stay.
                if (currentCondition.StopIfTrue)
                {
                    if ((array[0] & 7) == 0)
                    {
                        if (conditionalStyle == null)
                        {
                            conditionalStyle = new Aspose.Cells.Style(worksheet.cixw);
                        }
                        CopyMissingStyleChanges(conditionalStyle, (Aspose.Cells.Style)obj, false);
                        hashtable = null;
                    }
                    else if (!hashtable.ContainsKey(obj.ToString()))
                    {
                        hashtable[obj.ToString()] = obj;
                    }
                    if (ownsContext)
                    {
                        context.Dispose();
                    }
                    else
                    {
                        context.alwv.abao();
                    }
                    return new kat(conditionalStyle, hashtable, (Aspose.Cells.Style)null);
                }
                // A style result without StopIfTrue fills only what earlier, higher-priority
                // styles left unset.
                if ((array[0] & 7) == 0)
                {
                    if (conditionalStyle == null)
                    {
                        conditionalStyle = new Aspose.Cells.Style(worksheet.cixw);
                    }
                    CopyMissingStyleChanges(conditionalStyle, (Aspose.Cells.Style)obj, false);
                }
                else
                {
                    // Visuals are kept one per kind under fixed keys from StringTable.xjd: the
                    // first icon set (1) and the first data bar (2) win and later ones are
                    // skipped. A color scale (4) falls through to the check below.
                    switch (array[0] & 7)
                    {
                    case 1:
                        if (hashtable.Contains(StringTable.xjd(-301368123)))
                        {
                            continue;
                        }
                        hashtable[StringTable.xjd(-301368123)] = obj;
                        continue;
                    case 2:
                        if (hashtable.Contains(StringTable.xjd(-301368278)))
                        {
                            continue;
                        }
                        hashtable[StringTable.xjd(-301368278)] = obj;
                        continue;
                    case 4:
                        break;
                    default:
                        continue;
                    }
                    // A color scale is stored when none is held yet and the style merged so far
                    // has no CellShading, so an earlier fill from a style shuts it out, while a
                    // fill matched later does not remove a stored color scale.
                    if (conditionalStyle == null || !conditionalStyle.IsModified(Aspose.Cells.StyleModifyFlag.CellShading))
                    {
                        if (!hashtable.Contains(StringTable.xjd(-301368289)))
                        {
                            hashtable[StringTable.xjd(-301368289)] = obj;
                        }
                    }
                }
            }
            // The loop finished without a stop: the context is released as on the early exits, and
            // the kat carries the merged style, null when no style matched, and the hashtable.
            if (ownsContext)
            {
                context.Dispose();
            }
            else
            {
                context.alwv.abao();
            }
            return new kat(conditionalStyle, hashtable, (Aspose.Cells.Style)null);
        }
        /// <summary>
        /// Tests one condition for the cell and returns its style (cfgs) when it holds, a visual
        /// object for icon set, data bar or color scale, or null. resultFlags[0] gets bit 128 when
        /// a style-type condition holds, even if cfgs is null, or bit 1, 2 or 4 for a visual. cell
        /// may be null; it then counts as blank, as error-free, and as NullTypeMarker.NullRef in
        /// comparisons.
        /// </summary>
        private static object EvaluateCondition(CellRecord4 cell, Aspose.Cells.FormatCondition condition, EvalContext3 context, byte[] resultFlags)
        {
            // The context holds the condition being evaluated in adro, and adry switches it only
            // when a different condition arrives.
            if (context.adro != condition)
            {
                context.adry(condition);
            }
            switch (condition.cfgr)
            {
            case Aspose.Cells.FormatConditionType.DuplicateValues:
                // Duplicate and unique tests both go to cfgp.cfie on the context and differ only
                // in the boolean argument, true for DuplicateValues and false for UniqueValues.
                if (condition.cfgp.cfie(context, true))
                {
                    resultFlags[0] |= 128;
                    return condition.cfgs;
                }
                return null;
            case Aspose.Cells.FormatConditionType.UniqueValues:
                if (condition.cfgp.cfie(context, false))
                {
                    resultFlags[0] |= 128;
                    return condition.cfgs;
                }
                return null;
            case Aspose.Cells.FormatConditionType.ContainsBlanks:
                // A null cell counts as blank here; otherwise cell.bwai() decides.
                // NotContainsBlanks below is the exact opposite.
                if (cell == null || cell.bwai())
                {
                    resultFlags[0] |= 128;
                    return condition.cfgs;
                }
                return null;
            case Aspose.Cells.FormatConditionType.NotContainsBlanks:
                if (cell != null && !cell.bwai())
                {
                    resultFlags[0] |= 128;
                    return condition.cfgs;
                }
                return null;
            case Aspose.Cells.FormatConditionType.ContainsErrors:
                if (cell != null)
                {
                    // An error is either an Error value kind or a formula whose avcz is Error;
                    // NotContainsErrors below matches exactly the remaining cases, including a
                    // null cell.
                    if (cell.bwad == ValueKind5.Error || (cell.bwad == ValueKind5.Formula && ((FormulaCell)cell.bwae).avcz == ValueKind5.Error))
                    {
                        resultFlags[0] |= 128;
                        return condition.cfgs;
                    }
                }
                return null;
            case Aspose.Cells.FormatConditionType.NotContainsErrors:
                if (cell == null || (cell.bwad != ValueKind5.Error && (cell.bwad != ValueKind5.Formula || ((FormulaCell)cell.bwae).avcz != ValueKind5.Error)))
                {
                    resultFlags[0] |= 128;
                    return condition.cfgs;
                }
                return null;
            case Aspose.Cells.FormatConditionType.CellValue:
            case Aspose.Cells.FormatConditionType.ColorScale:
            case Aspose.Cells.FormatConditionType.DataBar:
            case Aspose.Cells.FormatConditionType.IconSet:
            {
                // The visual kinds need a non-null cell whose bwam() is true; each object is built
                // on a new EvalContext3 constructed from this context, plus cell.bwal(). The
                // dispatch reads condition.Type, while the outer switch used cfgr.
                if (cell != null && cell.bwam())
                {
                    if (condition.Type == Aspose.Cells.FormatConditionType.IconSet)
                    {
                        if (condition.IconSet != null)
                        {
                            resultFlags[0] |= 1;
                            return new IconSetVisual(new EvalContext3(context), cell.bwal(), condition.IconSet, (rv)null);
                        }
                    }
                    else if (condition.Type == Aspose.Cells.FormatConditionType.DataBar)
                    {
                        if (condition.DataBar != null)
                        {
                            resultFlags[0] |= 2;
                            return new DataBarRenderer(new EvalContext3(context), cell.bwal(), condition.DataBar);
                        }
                    }
                    else if (condition.Type == Aspose.Cells.FormatConditionType.ColorScale && condition.ColorScale != null)
                    {
                        resultFlags[0] |= 4;
                        return new ColorScalePainter(new EvalContext3(context), cell.bwal(), condition.ColorScale);
                    }
                }
                // A color scale, data bar or icon set that produced no object, because bwam()
                // failed or its settings object is null, yields null without touching resultFlags,
                // so it never counts as a stop-if-true match.
                if (condition.Type == Aspose.Cells.FormatConditionType.ColorScale || condition.Type == Aspose.Cells.FormatConditionType.DataBar || condition.Type == Aspose.Cells.FormatConditionType.IconSet)
                {
                    return null;
                }
                // A CellValue condition needs an operator and a first formula (cfhj()); lacking
                // either, it does not match.
                if (condition.Operator == Aspose.Cells.OperatorType.None || condition.cfhj() == null)
                {
                    return null;
                }
                CriteriaExpression expression;
                switch (condition.cfgq)
                {
                // Between and NotBetween accept bounds in either order by testing the value
                // against both, using the factory paired with GreaterThan below for > and the one
                // paired with Equal for =. Any comparison that is not boolean (ziu() false) ends
                // with null. Example: bounds 10 and 20, value 15: 15 > 10 holds and 15 > 20 fails,
                // so Between matches; with bounds 20 and 10, 15 > 20 fails and 15 > 10 holds, so
                // it matches too.
                case Aspose.Cells.OperatorType.Between:
                case Aspose.Cells.OperatorType.NotBetween:
                {
                    // Both bound formulas are evaluated through FormulaParser.tqz before any
                    // comparison, and a null from either means no match.
                    FormulaValue2 lowerBound = FormulaParser.tqz(context, condition.cfhj(), 0, -1);
                    if (lowerBound == null)
                    {
                        return null;
                    }
                    FormulaValue2 upperBound = FormulaParser.tqz(context, condition.cfhl(), 0, -1);
                    if (upperBound == null)
                    {
                        return null;
                    }
                    expression = CriteriaExpression.MakeBlank();
                    FormulaValue2 cellValue;
                    if (cell != null)
                    {
                        // The cell's kind bwad and value bwae become a FormulaValue2 through
                        // ValueConverter2.ConvertTypedValue; a null cell compares as
                        // NullTypeMarker.NullRef instead.
                        cellValue = ValueConverter2.ConvertTypedValue(cell.bwad, cell.bwae);
                    }
                    else
                    {
                        cellValue = NullTypeMarker.NullRef;
                    }
                    expression.SetLeft(cellValue);
                    expression.SetRight(lowerBound.nql(context));
                    FormulaValue2 result = expression.ResolveCached(context);
                    if (!result.ziu())
                    {
                        return null;
                    }
                    // The value is above the first bound: Between now matches when it is not above
                    // the second, NotBetween when it is, which the test IsTrue() == (operator is
                    // Between) encodes. Example: NotBetween with bounds 10 and 20 and value 25: 25
                    // > 20 is true, true == false fails, so the condition matches.
                    if (((BoolValue)result).IsTrue())
                    {
                        expression.SetRight(upperBound);
                        result = expression.ResolveCached(context);
                        if (!result.ziu())
                        {
                            return null;
                        }
                        if (((BoolValue)result).IsTrue() == (condition.cfgq == Aspose.Cells.OperatorType.Between))
                        {
                            return null;
                        }
                        resultFlags[0] |= 128;
                        return condition.cfgs;
                    }
                    // The value is not above the first bound: the resolved first bound is kept
                    // from the expression for the equality tests, and a value above the second
                    // bound means the bounds were given high to low with the value between them.
                    lowerBound = expression.GetRight();
                    expression.SetRight(upperBound.nql(context));
                    result = expression.ResolveCached(context);
                    if (!result.ziu())
                    {
                        return null;
                    }
                    if (((BoolValue)result).IsTrue())
                    {
                        if (condition.cfgq == Aspose.Cells.OperatorType.NotBetween)
                        {
                            return null;
                        }
                        resultFlags[0] |= 128;
                        return condition.cfgs;
                    }
                    FormulaValue2 leftValue = expression.GetLeft();
                    upperBound = expression.GetRight();
                    // Neither > test held, so only equality with a bound can place the value in
                    // range: equal to the first bound matches Between, and the second bound is
                    // tested next. Example: bounds 10 and 20, value 10 matches Between; value 5
                    // equals neither and matches NotBetween.
                    expression = CriteriaExpression.MakeNone();
                    expression.SetLeft(leftValue);
                    expression.SetRight(lowerBound);
                    result = expression.ResolveCached(context);
                    if (!result.ziu())
                    {
                        return null;
                    }
                    if (((BoolValue)result).IsTrue())
                    {
                        if (condition.cfgq == Aspose.Cells.OperatorType.NotBetween)
                        {
                            return null;
                        }
                        resultFlags[0] |= 128;
                        return condition.cfgs;
                    }
                    expression.SetRight(upperBound);
                    result = expression.ResolveCached(context);
                    if (!result.ziu())
                    {
                        return null;
                    }
                    if (((BoolValue)result).IsTrue() == (condition.cfgq == Aspose.Cells.OperatorType.NotBetween))
                    {
                        return null;
                    }
                    resultFlags[0] |= 128;
                    return condition.cfgs;
                }
                // Each remaining operator picks one CriteriaExpression factory, as this switch
                // shows; the comparison then has the cell value on the left and the first
                // formula's result on the right.
                case Aspose.Cells.OperatorType.Equal:
                    expression = CriteriaExpression.MakeNone();
                    break;
                case Aspose.Cells.OperatorType.GreaterOrEqual:
                    expression = CriteriaExpression.MakeAny();
                    break;
                case Aspose.Cells.OperatorType.GreaterThan:
                    expression = CriteriaExpression.MakeBlank();
                    break;
                case Aspose.Cells.OperatorType.LessOrEqual:
                    expression = CriteriaExpression.MakeDate();
                    break;
                case Aspose.Cells.OperatorType.LessThan:
                    expression = CriteriaExpression.MakeReference();
                    break;
                case Aspose.Cells.OperatorType.NotEqual:
                    expression = CriteriaExpression.MakeError();
                    break;
                default:
                    return false;
                }
                // A first formula that evaluates to null leaves nothing to compare, so there is no
                // match; otherwise a match needs a boolean (ziu()) result that is true, and any
                // other result counts as no match.
                expression.SetRight(FormulaParser.tqz(context, condition.cfhj(), 0, -1));
                if (expression.GetRight() != null)
                {
                    FormulaValue2 leftOperand;
                    if (cell != null)
                    {
                        leftOperand = ValueConverter2.ConvertTypedValue(cell.bwad, cell.bwae);
                    }
                    else
                    {
                        leftOperand = NullTypeMarker.NullRef;
                    }
                    expression.SetLeft(leftOperand);
                    FormulaValue2 comparison = expression.ResolveCached(context);
                    if (comparison.ziu() && ((BoolValue)comparison).IsTrue())
                    {
                        resultFlags[0] |= 128;
                        return condition.cfgs;
                    }
                }
                return null;
            }
            default:
            {
                // Top10 and AboveAverage skip cells that are null, have kind Null or String, or
                // hold a formula whose avcz is Null or String, so text and empty cells never match
                // them.
                if (condition.cfgr == Aspose.Cells.FormatConditionType.Top10 || condition.cfgr == Aspose.Cells.FormatConditionType.AboveAverage)
                {
                    if (cell == null || cell.bwad == ValueKind5.Null || cell.bwad == ValueKind5.String || (cell.bwad == ValueKind5.Formula && (((FormulaCell)cell.bwae).avcz == ValueKind5.Null || ((FormulaCell)cell.bwae).avcz == ValueKind5.String)))
                    {
                        return null;
                    }
                }
                // Without a stored first formula, Expression and ColorScale give up, while other
                // types ask cfhr() for a formula and store it through the Formula1 setter; this
                // writes to the condition itself, and cfhj() is checked again right after.
                if (condition.cfhj() == null)
                {
                    Aspose.Cells.FormatConditionType conditionType = condition.cfgr;
                    if (conditionType == Aspose.Cells.FormatConditionType.Expression || conditionType == Aspose.Cells.FormatConditionType.ColorScale)
                    {
                        return null;
                    }
                    condition.Formula1 = condition.cfhr();
                    if (condition.cfhj() == null)
                    {
                        return null;
                    }
                }
                // The formula is evaluated through FormulaParser.tqz and its result passed through
                // uzr(context); the condition holds only for a boolean true.
                FormulaValue2 formulaResult = FormulaParser.tqz(context, condition.cfhj(), 0, -1);
                if (formulaResult != null)
                {
                    formulaResult = formulaResult.uzr(context);
                    if (formulaResult != null && formulaResult.ziu() && ((BoolValue)formulaResult).IsTrue())
                    {
                        resultFlags[0] |= 128;
                        return condition.cfgs;
                    }
                }
                return null;
            }
            }
        }
        /// <summary>
        /// Resolves the expression on the context and reports true only for a result whose nqj()
        /// kind is Boolean and whose value is true; any other kind gives false rather than a failed
        /// cast to BoolValue.
        /// </summary>
        internal static bool EvaluateBooleanFormula(CriteriaExpression expression, EvalContext3 context)
        {
            FormulaValue2 result = expression.ResolveCached(context);
            return result.nqj() == ValueKind4.Boolean && ((BoolValue)result).IsTrue();
        }
    }
