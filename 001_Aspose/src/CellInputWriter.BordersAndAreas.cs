/*
 * Turns style declaration text from HTML nodes into Aspose.Cells Style settings, and records
 * merged or spanned cell areas on the current worksheet. ApplyRuleSet parses the text through a
 * bounded cache. It applies most properties to the Style at once, but keeps background, pattern,
 * border and wrap values in locals so they can be resolved together after the loop. In several
 * branches, a value for which StyleApplier2.bokr returns non-null is handed to the node's buri()
 * object instead of the Style. The area methods test a candidate CellArea against the areas held
 * by ImportContext.bdmp() before styling and registering it, and the cell getters make the first
 * worksheet current when none is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells;

internal sealed partial class CellInputWriter
{
	/// <summary>
	/// For each side whose LineStyle is non-zero and whose slot in ImportContext.bdma() is still
	/// empty, builds a Border filled by cbid from that side and stores it under key 1 (left), 2
	/// (right), 4 (top) or 8 (bottom), then sets that side to None on the style. A side whose slot
	/// is already filled stays on the style, so the first style to supply a side keeps that slot.
	/// Example: an empty collection and a style with left and bottom lines end with keys 1 and 8
	/// added, and the style keeps only its right and top lines.
	/// </summary>
	private void ExtractBorders(Aspose.Cells.Style style)
	{
		if (style.Borders[BorderType.LeftBorder].LineStyle != 0 && ImportContext.bdma()[1] == null)
		{
			Aspose.Cells.Border border = new Aspose.Cells.Border(style.Borders);
			border.cbid(style.Borders[BorderType.LeftBorder]);
			ImportContext.bdma().Add(1, border);
			style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.None;
		}
		if (style.Borders[BorderType.RightBorder].LineStyle != 0 && ImportContext.bdma()[2] == null)
		{
			Aspose.Cells.Border border2 = new Aspose.Cells.Border(style.Borders);
			border2.cbid(style.Borders[BorderType.RightBorder]);
			ImportContext.bdma().Add(2, border2);
			style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.None;
		}
		if (style.Borders[BorderType.TopBorder].LineStyle != 0 && ImportContext.bdma()[4] == null)
		{
			Aspose.Cells.Border border3 = new Aspose.Cells.Border(style.Borders);
			border3.cbid(style.Borders[BorderType.TopBorder]);
			ImportContext.bdma().Add(4, border3);
			style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.None;
		}
		if (style.Borders[BorderType.BottomBorder].LineStyle != 0 && ImportContext.bdma()[8] == null)
		{
			Aspose.Cells.Border border4 = new Aspose.Cells.Border(style.Borders);
			border4.cbid(style.Borders[BorderType.BottomBorder]);
			ImportContext.bdma().Add(8, border4);
			style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.None;
		}
	}
    /// <summary>
    /// Lowercases a space-separated border value and sets one line style, and in some cases one
    /// colour, on all four sides. The word count chooses the case: more than three words containing
    /// a table marker, exactly three, exactly two, or one. Every handled case returns, so the loop
    /// body runs once. Any other count reaches the break and sets None.
    /// </summary>
    private void ApplyBorderSpec(Style styleW, string attString)
    {
        string[] parts;
        string colorText;
        int i;
        string colorName;
        CellBorderType borderType;
        while (true)
        {
            string lowered = attString.ToLower();
            parts = lowered.Split(' ');
            // With more than three words, only the first two go to BorderParser.aqpr, and the rest
            // are joined without spaces into one colour text. For example, words a, b, c, d give
            // line-style input (a, b) and colour text "cd".
            if (parts.Length > 3 && lowered.IndexOf(StringTable.xjd(-301254818)) != -1)
            {
                CellBorderType borderType2 = BorderParser.aqpr(parts[0], parts[1]);
                SetBorderLineStyle(styleW.Borders, borderType2);
                colorText = string.Empty;
                for (i = 2; i < parts.Length; i++)
                {
                    colorText += parts[i];
                }

                // A colour text equal to this table entry is replaced by AutoColorName before
                // parsing; any other text is parsed as it stands.
                if (colorText == StringTable.xjd(-301254201))
                {
                    Color color = StyleParser.ParseColor(AutoColorName);
                    SetBorderColor(styleW.Borders, color);
                    return;
                }

                Color color2 = StyleParser.ParseColor(colorText);
                SetBorderColor(styleW.Borders, color2);
                return;
            }

            // With three words, the first two give the line style and the third is the colour,
            // with the same AutoColorName substitution as above.
            if (parts.Length == 3)
            {
                CellBorderType borderType3 = BorderParser.aqpr(parts[0], parts[1]);
                SetBorderLineStyle(styleW.Borders, borderType3);
                colorName = parts[2];
                if (colorName == StringTable.xjd(-301254201))
                {
                    Color color3 = StyleParser.ParseColor(AutoColorName);
                    SetBorderColor(styleW.Borders, color3);
                    return;
                }

                Color color4 = StyleParser.ParseColor(colorName);
                SetBorderColor(styleW.Borders, color4);
                return;
            }

            // Two words set only the line style; the colours already on the sides are left as they
            // are.
            if (parts.Length == 2)
            {
                string[] pairs = lowered.Split(' ');
                borderType = BorderParser.aqpr(pairs[0], pairs[1]);
                SetBorderLineStyle(styleW.Borders, borderType);
                return;
            }

            if (parts.Length != 1)
            {
                break;
            }

            // A single word has a table suffix removed. If what remains passes DoubleFormatter.stv
            // and differs from the excluded entry, it is read as a number: below 1.0 gives None,
            // otherwise the suffix is put back and paired with another table entry for
            // BorderParser.aqpr. A word that fails the test leaves the borders unchanged.
            lowered = lowered.Replace(StringTable.xjd(-301252980), string.Empty);
            if (DoubleFormatter.stv(lowered) && lowered != StringTable.xjd(-301355666))
            {
                if (NumberFormatter.aped(lowered) < 1.0)
                {
                    borderType = CellBorderType.None;
                }
                else
                {
                    borderType = BorderParser.aqpr(lowered + StringTable.xjd(-301252980), StringTable.xjd(-301364864));
                }

                SetBorderLineStyle(styleW.Borders, borderType);
            }

            return;
        }

        // Reached only through the break, when there are more than three words and the marker is
        // absent.
        SetBorderLineStyle(styleW.Borders, CellBorderType.None);
    }
    /// <summary>
    /// Writes one line style to bottom, top, left and right; other entries of the collection are
    /// not touched.
    /// </summary>
    private void SetBorderLineStyle(BorderCollection Bw, CellBorderType cellBorder)
    {
        Bw[BorderType.BottomBorder].LineStyle = cellBorder;
        Bw[BorderType.TopBorder].LineStyle = cellBorder;
        Bw[BorderType.LeftBorder].LineStyle = cellBorder;
        Bw[BorderType.RightBorder].LineStyle = cellBorder;
    }

    /// <summary>
    /// Colour counterpart of SetBorderLineStyle, writing the same four sides.
    /// </summary>
    private void SetBorderColor(BorderCollection Bw, Color color)
    {
        Bw[BorderType.BottomBorder].Color = color;
        Bw[BorderType.TopBorder].Color = color;
        Bw[BorderType.LeftBorder].Color = color;
        Bw[BorderType.RightBorder].Color = color;
    }

    /// <summary>
    /// Returns the parsed declarations for a string, memoised in Entries and keyed by the exact
    /// text. The cached list object itself is returned, so a caller that changes it changes what
    /// later lookups of the same text receive.
    /// </summary>
    private List<CssDeclaration> ParseCachedRules(string input)
    {
        List<CssDeclaration> list = (List<CssDeclaration>)Entries[input];
        if (list != null)
        {
            return list;
        }
        SettingsParser parser = new SettingsParser();
        parser.SetSourceText(input);
        list = parser.ParseAll();
        // When the cache already holds 8192 strings, it is emptied before the new entry is stored.
        // For example, the 8193rd distinct string leaves the cache holding only itself.
        if (Entries.Count >= 8192)
        {
            Entries.Clear();
        }
        Entries[input] = list;
        return list;
    }

    /// <summary>
    /// Applies a declaration string to style and returns that same Style object. Each declaration's
    /// key is biqj() lowercased and compared with table entries. Some keys write to the Style at
    /// once, some change worksheet geometry (column widths, row height), and the rest are gathered
    /// and applied after the loop. When isLight is true, the column width and locked width keys are
    /// skipped.
    /// </summary>
    private Style ApplyRuleSet(string input, Style style, HtmlNode node, bool isLight)
	{
        Style result = style;
        // The text returned by UnescapeAmpersands, not the raw input, is what ParseCachedRules
        // uses as its cache key.
        input = UnescapeAmpersands(input);
        List<CssDeclaration> list = ParseCachedRules(input);
        // -1 means no locked width was declared; any other value is written after the loop and
        // marks the column as locked.
        int lockedWidth = -1;
        string background = null;
        string backgroundAlt = null;
        string patternColor = null;
        string pattern = null;
        string borderFirst = null;
        string borderSecond = null;
        string borderThird = null;
        // Each joined string gathers several keys. Every value is trimmed and followed by a table
        // separator, so repeated declarations accumulate instead of replacing each other.
        string joinedFirst = string.Empty;
        string joinedSecond = string.Empty;
        string joinedThird = string.Empty;
        string joinedFourth = string.Empty;
        string wrapMode = null;
        string wrapOption = null;
        string wrapFallback = null;
        // group may be null, and each write to it in this method is guarded.
        ColumnGroup group = ImportContext.bdmp();
        for (int i = 0; i < list.Count; i++)
        {
            CssDeclaration declaration = list[i];
            string reference = StyleApplier2.bokr(declaration.biqk());
            string key = declaration.biqj().ToLower();
            // Sets LastIndex, and group.aixa when a group exists, to 1 or 2 for the two recognised
            // values and to 0 for any other. ApplyStyleToRange treats aixa 0 as the case that
            // styles and merges cells.
            if (key == StringTable.xjd(-301254828))
            {
                if (declaration.biqk().Equals(StringTable.xjd(-301255116)))
                {
                    LastIndex = 1;
                    if (group != null)
                    {
                        group.aixa = 1;
                    }
                }
                else if (declaration.biqk().Equals(StringTable.xjd(-301255679)))
                {
                    LastIndex = 2;
                    if (group != null)
                    {
                        group.aixa = 2;
                    }
                }
                else
                {
                    LastIndex = 0;
                    if (group != null)
                    {
                        group.aixa = 0;
                    }
                }
            }
            else if (key == StringTable.xjd(-301256151))
            {
                // A value equal to this entry is ignored, so an earlier background value in the
                // same string stays.
                if (declaration.biqk() != StringTable.xjd(-301210936))
                {
                    background = declaration.biqk();
                }
            }
            else if (key == StringTable.xjd(-301255510))
            {
                if (declaration.biqk() != StringTable.xjd(-301365065) && declaration.biqk() != StringTable.xjd(-301252825))
                {
                    patternColor = declaration.biqk();
                }
            }
            else if (key == StringTable.xjd(-301255533))
            {
                wrapOption = declaration.biqk();
            }
            else if (key == StringTable.xjd(-301255437))
            {
                wrapFallback = declaration.biqk();
            }
            else if (key == StringTable.xjd(-301256178))
            {
                pattern = declaration.biqk();
            }
            else if (key == StringTable.xjd(-301351614))
            {
                wrapMode = declaration.biqk().ToLower();
            }
            else if (key == StringTable.xjd(-301351458))
            {
                string attValue = declaration.biqk().ToLower();
                // Vertical alignment is set only when StyleApplier2.bokr with the value and the
                // font returns false.
                if (!StyleApplier2.bokr(attValue, result.Font))
                {
                    result.VerticalAlignment = CssValueFormatter.ParseVerticalAlignment(attValue);
                }
            }
            else if (key == StringTable.xjd(-301256264))
            {
                result.HorizontalAlignment = CssValueFormatter.ParseHorizontalAlignment(declaration.biqk().ToLower());
                // The indent is cleared when the new horizontal alignment is neither Left nor
                // Right.
                if (result.HorizontalAlignment != TextAlignmentType.Left && result.HorizontalAlignment != TextAlignmentType.Right && result.IndentLevel != 0)
                {
                    result.IndentLevel = 0;
                }
            }
            else if (key == StringTable.xjd(-301255449))
            {
                string indentText = declaration.biqk().ToLower();
                // The length is converted to pixels with the width of '0' in the style's font
                // passed in, and the indent level is the pixel count divided by that width,
                // rounded up. Example: 25 pixels with a width of 7 gives 3 + 1 = 4, and the
                // alignment is forced to Right.
                int charWidth = FontDefaults.CharWidth(result.chzd(), '0', false);
                int indentPixels = (int)CssValueFormatter.ParseLengthPixels(charWidth, indentText, -1);
                if (indentPixels > 0)
                {
                    result.IndentLevel = indentPixels / charWidth + ((indentPixels % charWidth != 0) ? 1 : 0);
                    result.HorizontalAlignment = TextAlignmentType.Right;
                }
            }
            else if (key == StringTable.xjd(-301255477))
            {
                string indentText = declaration.biqk().ToLower();
                int charWidth = FontDefaults.CharWidth(result.chzd(), '0', false);
                // Same rounding-up computation as the branch above, but the alignment is forced to
                // Left.
                int indentPixels = (int)CssValueFormatter.ParseLengthPixels(charWidth, indentText, -1);
                if (indentPixels > 0)
                {
                    result.IndentLevel = indentPixels / charWidth + ((indentPixels % charWidth != 0) ? 1 : 0);
                    result.HorizontalAlignment = TextAlignmentType.Left;
                }
            }
            else if (key == StringTable.xjd(-301255624))
            {
                // The indent level comes straight from EnumStringConverter.adbd, truncated to int,
                // with no alignment change.
                result.IndentLevel = (int)EnumStringConverter.adbd(declaration.biqk());
            }
            else if (key == StringTable.xjd(-301351662))
            {
                if (declaration.biqk() != StringTable.xjd(-301210936))
                {
                    backgroundAlt = declaration.biqk();
                }
            }
            else if (key == StringTable.xjd(-301255549) || key == StringTable.xjd(-301208695))
            {
                // A width is kept only if it is non-negative, isLight is false, ColumnSpanState is
                // at most 1 and the column is not locked. It can only grow the stored width, so
                // the widest cell wins: 80 then 60 leaves 80.
                int width = (int)CssValueFormatter.ParseLengthPixels(-1024.0, declaration.biqk(), -1);
                if (width >= 0 && !isLight)
                {
                    object existing = columnWidths[columnIndex];
                    if (ColumnSpanState <= 1 && (ColumnWidthLocked[columnIndex] == null || !(bool)ColumnWidthLocked[columnIndex]))
                    {
                        if (existing == null)
                        {
                            columnWidths.Add(columnIndex, width);
                        }
                        else if ((int)existing < width)
                        {
                            columnWidths[columnIndex] = width;
                        }
                    }
                }
            }
            else if (key == StringTable.xjd(-301254926))
            {
                if (!isLight)
                {
                    // A plain number is divided by 256 before ColumnWidthConverter turns it into
                    // pixels; for example, 2560 becomes 10.0. Any other text is parsed as a
                    // length.
                    if (DoubleFormatter.stv(declaration.biqk()))
                    {
                        lockedWidth = ColumnWidthConverter.ToPixels(NumberFormatter.apee(declaration.biqk()) / 256.0, Worksheets);
                    }
                    else
                    {
                        lockedWidth = (int)UnitConverter3.ParseLengthToPixels(declaration.biqk());
                    }
                }
            }
            else if (key == StringTable.xjd(-301255493) || key == StringTable.xjd(-301208699))
            {
                // Row height applies only when the node from ImportContext.bdlw(1) has a non-null
                // buqc whose buqh is ElementKind.TableRow; otherwise this declaration is skipped.
                HtmlNode rowNode = ImportContext.bdlw(1);
                if (rowNode.buqc == null || rowNode.buqc.buqh != ElementKind.TableRow)
                {
                    continue;
                }

                int height = (int)CssValueFormatter.ParseLengthPixels(-1024.0, declaration.biqk(), -1);
                // Also skipped for a non-positive height, when FindSpanAnchor returns an anchor,
                // when there is no current sheet, or when no row is current.
                if (height <= 0 || FindSpanAnchor(rowNode) != null || GetCurrentSheet() == null || rowIndex <= -1)
                {
                    continue;
                }

                // The height is capped at 409 pixels and the row is only ever raised. For example,
                // 500 becomes 409 and is applied only if the row is currently shorter.
                if (height > 409)
                {
                    height = 409;
                }

                if (height > GetCurrentSheet().Cells.GetRowHeightPixel(rowIndex))
                {
                    GetCurrentSheet().Cells.SetRowHeightPixel(rowIndex, height);
                }
            }
            else if (key == StringTable.xjd(-301256224) || key == StringTable.xjd(-301256242) || key == StringTable.xjd(-301256396))
            {
                joinedThird = joinedThird + declaration.biqk().Trim() + StringTable.xjd(-301352415);
            }
            else if (key == StringTable.xjd(-301256559) || key == StringTable.xjd(-301256455) || key == StringTable.xjd(-301256479))
            {
                joinedFourth = joinedFourth + declaration.biqk().Trim() + StringTable.xjd(-301352415);
            }
            else if (key == StringTable.xjd(-301256325) || key == StringTable.xjd(-301256430) || key == StringTable.xjd(-301256340))
            {
                joinedFirst = joinedFirst + declaration.biqk().Trim() + StringTable.xjd(-301352415);
            }
            else if (key == StringTable.xjd(-301256363) || key == StringTable.xjd(-301254980) || key == StringTable.xjd(-301255013))
            {
                joinedSecond = joinedSecond + declaration.biqk().Trim() + StringTable.xjd(-301352415);
            }
            else if (key == StringTable.xjd(-301254346) || key == StringTable.xjd(-301254390) || key == StringTable.xjd(-301254274) || key == StringTable.xjd(-301254363) || key == StringTable.xjd(-301252881) || key == StringTable.xjd(-301254314) || key == StringTable.xjd(-301254292))
            {
                // When the value yields a reference, the key and raw value go to node.buri().bccw;
                // otherwise BorderParser applies them to result directly.
                if (reference != null)
                {
                    node.buri().bccw(declaration.biqj(), declaration.biqk());
                }
                else
                {
                    BorderParser.aqpr(declaration.biqj(), declaration.biqk(), result);
                }
            }
            else if (key == StringTable.xjd(-301256703))
            {
                // The shorthand parts take effect after the loop only when both borderFirst and
                // borderSecond were seen; borderThird is optional.
                borderFirst = declaration.biqk();
            }
            else if (key == StringTable.xjd(-301256586))
            {
                borderSecond = declaration.biqk();
            }
            else if (key == StringTable.xjd(-301256613))
            {
                borderThird = declaration.biqk().Trim();
                if (reference == null)
                {
                    // The third part is normalised only when its value gave no reference.
                    borderThird = CssValueFormatter.NormalizeStyleString(borderThird);
                }
            }
            else if (key == StringTable.xjd(-301255865) || key == StringTable.xjd(-301255644))
            {
                StyleApplier2.bokq(declaration.biqk().Trim().ToLower(), result.Font);
            }
            else if (key == StringTable.xjd(-301253612))
            {
                StyleParser.ApplyNumberFormat(result, declaration.biqk());
            }
            else if (key == StringTable.xjd(-301256134))
            {
                if (reference != null)
                {
                    node.buri().bccw(StringTable.xjd(-301256134), reference);
                }
                else
                {
                    string italicValue = declaration.biqk().Trim().ToLower();
                    FontSpecParser.ApplyItalic(result.Font, italicValue);
                }
            }
            else if (key == StringTable.xjd(-301256657))
            {
                node.buri().bcdg(declaration.biqk());
            }
            else
            {
                // Any key not matched above goes to StyleApplier2.bokq together with the style and
                // node.buri().
                StyleApplier2.bokq(declaration, result, node.buri());
            }
        }

        // A locked width replaces any width recorded in the loop and sets ColumnWidthLocked, which
        // makes the width branch ignore later widths for this column.
        if (lockedWidth != -1)
        {
            ColumnWidthLocked[columnIndex] = true;
            columnWidths[columnIndex] = lockedWidth;
        }

        // Each joined group that contains the marker entry is stored on the node untouched.
        // Otherwise it is trimmed and parsed into result under the matching side key.
        if (!string.IsNullOrEmpty(joinedFirst))
        {
            if (joinedFirst.IndexOf(StringTable.xjd(-301253528)) > -1)
            {
                node.buri().bccw(StringTable.xjd(-301254346), joinedFirst);
            }
            else
            {
                BorderParser.aqpr(StringTable.xjd(-301254346), joinedFirst.Trim(), result);
            }
        }

        if (!string.IsNullOrEmpty(joinedSecond))
        {
            if (joinedSecond.IndexOf(StringTable.xjd(-301253528)) > -1)
            {
                node.buri().bccw(StringTable.xjd(-301254363), joinedSecond);
            }
            else
            {
                BorderParser.aqpr(StringTable.xjd(-301254363), joinedSecond.Trim(), result);
            }
        }

        if (!string.IsNullOrEmpty(joinedThird))
        {
            if (joinedThird.IndexOf(StringTable.xjd(-301253528)) > -1)
            {
                node.buri().bccw(StringTable.xjd(-301254390), joinedThird);
            }
            else
            {
                BorderParser.aqpr(StringTable.xjd(-301254390), joinedThird.Trim(), result);
            }
        }

        if (!string.IsNullOrEmpty(joinedFourth))
        {
            if (joinedFourth.IndexOf(StringTable.xjd(-301253528)) > -1)
            {
                node.buri().bccw(StringTable.xjd(-301254274), joinedFourth);
            }
            else
            {
                BorderParser.aqpr(StringTable.xjd(-301254274), joinedFourth.Trim(), result);
            }
        }

        // If any shorthand part contains the marker, the parts are joined with a separator and
        // stored on the node; a null borderThird concatenates as empty text. Otherwise
        // BorderParser applies them with a null side array.
        if (borderFirst != null && borderSecond != null)
        {
            if (borderFirst.IndexOf(StringTable.xjd(-301253528)) > -1 || borderSecond.IndexOf(StringTable.xjd(-301253528)) > -1 || (borderThird != null && borderThird.IndexOf(StringTable.xjd(-301253528)) > -1))
            {
                node.buri().bccw(StringTable.xjd(-301256586), borderFirst + StringTable.xjd(-301351693) + borderSecond + StringTable.xjd(-301351693) + borderThird);
            }
            else
            {
                BorderParser.aqpr(result, (BorderType[])null, borderFirst, borderSecond, borderThird);
            }
        }

        // The pattern colour is handled here only when no pattern key was present.
        if (pattern == null && patternColor != null)
        {
            string patternReference = StyleApplier2.bokr(patternColor);
            if (patternReference != null)
            {
                node.buri().bccw(StringTable.xjd(-301255510), patternReference);
            }
            else
            {
                node.buri().bcdd(patternColor);
            }
        }

        // Without a pattern, any background gives a Solid fill, and background takes precedence
        // over backgroundAlt. A value equal to the excluded entry still sets Solid but leaves
        // ForegroundColor unchanged.
        if (background != null || backgroundAlt != null)
        {
            if (pattern == null)
            {
                result.Pattern = BackgroundType.Solid;
                string backgroundValue = background == null ? backgroundAlt : background;
                string backgroundReference = StyleApplier2.bokr(backgroundValue);
                if (backgroundReference != null)
                {
                    node.buri().bccw(StringTable.xjd(-301252612), backgroundReference);
                }
                else if (backgroundValue != StringTable.xjd(-301255573))
                {
                    result.ForegroundColor = StyleParser.ParseColor(backgroundValue);
                }
            }
        }

        // A pattern alone is applied with ApplyPattern; a pattern together with a background is
        // applied with ApplyPatternWithColor, using the parsed background colour.
        if (background == null && backgroundAlt == null && pattern != null)
        {
            StyleParser.ApplyPattern(pattern, result);
        }

        if (background != null || backgroundAlt != null)
        {
            if (pattern != null)
            {
                Color patternBackground = StyleParser.ParseColor(background == null ? backgroundAlt : background);
                StyleParser.ApplyPatternWithColor(pattern, result, patternBackground);
            }
        }

        // wrapMode sets IsTextWrapped from StyleApplier2.bokv and is also passed to bcdl.
        if (!string.IsNullOrEmpty(wrapMode))
        {
            result.IsTextWrapped = StyleApplier2.bokv(wrapMode);
            node.buri().bcdl(wrapMode);
        }

        // wrapOption takes precedence over wrapFallback. This step can only turn wrapping on, and
        // it runs after wrapMode, so it can override a false result from that step.
        if (!string.IsNullOrEmpty(wrapOption) || !string.IsNullOrEmpty(wrapFallback))
        {
            string wrapValue = (!string.IsNullOrEmpty(wrapOption)) ? wrapOption : wrapFallback;
            if (StringHelper.bfha(wrapValue, StringTable.xjd(-301255591)) || StringHelper.bfha(wrapValue, StringTable.xjd(-301255608)))
            {
                result.IsTextWrapped = true;
            }
        }

        return result;
    }

	/// <summary>
	/// Sets right-to-left display on the current sheet through cells.cbmq, or on the first
	/// worksheet when no sheet is current; unlike the getters, it does not make that sheet current.
	/// </summary>
	internal void SetRightToLeft()
	{
		if (cells == null)
		{
			GetWorksheets()[0].DisplayRightToLeft = true;
		}
		else
		{
			cells.cbmq.DisplayRightToLeft = true;
		}
	}

	/// <summary>
	/// Makes the first worksheet current if none is, then returns the cell at rowIndex and
	/// columnIndex only when both are at least 0; otherwise returns null.
	/// </summary>
	internal Aspose.Cells.Cell GetActiveCell()
	{
		if (cells == null)
		{
			SetCurrentSheet(GetWorksheets()[0]);
		}
		if (cells != null && rowIndex > -1 && columnIndex > -1)
		{
			return cells[rowIndex, columnIndex];
		}
		return null;
	}

	/// <summary>
	/// Only -1 in either argument is treated as no position; other values go straight to the
	/// indexer.
	/// </summary>
	internal Aspose.Cells.Cell GetCell(int row, int column)
	{
		if (cells == null)
		{
			SetCurrentSheet(GetWorksheets()[0]);
		}
		if (cells != null && row != -1 && column != -1)
		{
			return cells[row, column];
		}
		return null;
	}

	/// <summary>
	/// Makes the first worksheet current if needed, so callers get the current sheet's cells.
	/// </summary>
	internal Aspose.Cells.Cells GetCells()
	{
		if (cells == null)
		{
			SetCurrentSheet(GetWorksheets()[0]);
		}
		return cells;
	}

	/// <summary>
	/// Returns true only when a group exists, the area overlaps none of its entries, and
	/// group.Lookup does not contain area.cbll(). With no group it returns false.
	/// </summary>
	internal bool IsAreaAvailable(Aspose.Cells.CellArea area)
	{
		if (!OverlapsExistingArea(area))
		{
			ColumnGroup group = ImportContext.bdmp();
			if (group != null && !group.Lookup.Contains(area.cbll()))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reports an overlap when a stored area contains the candidate's top-left corner, contains its
	/// bottom-right corner, or lies wholly inside the candidate. Example: stored rows 0-2 and
	/// columns 0-2 against a candidate at rows 1-5 and columns 1-5 overlap, because the corner
	/// (1,1) lies inside.
	/// </summary>
	internal bool OverlapsExistingArea(Aspose.Cells.CellArea tempArea)
	{
		ColumnGroup group = ImportContext.bdmp();
		ArrayList arrayList = (group == null) ? null : group.Entries;
		if (arrayList == null)
		{
			return false;
		}
		int count = arrayList.Count;
		for (int i = 0; i < count; i++)
		{
			Aspose.Cells.CellArea cellArea = (Aspose.Cells.CellArea)arrayList[i];
			if (cellArea.StartRow <= tempArea.StartRow && cellArea.EndRow >= tempArea.StartRow && cellArea.StartColumn <= tempArea.StartColumn && cellArea.EndColumn >= tempArea.StartColumn)
			{
				return true;
			}
			if (cellArea.StartRow <= tempArea.EndRow && cellArea.EndRow >= tempArea.EndRow && cellArea.StartColumn <= tempArea.EndColumn && cellArea.EndColumn >= tempArea.EndColumn)
			{
				return true;
			}
			if (tempArea.StartRow <= cellArea.StartRow && tempArea.EndRow >= cellArea.EndRow && tempArea.StartColumn <= cellArea.StartColumn && tempArea.EndColumn >= cellArea.EndColumn)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Acts only when a group exists and its Offset or ColumnIndex exceeds 1, treating Offset as a
	/// row count and ColumnIndex as a column count from the current cell. num is the last column,
	/// capped at 16383, and ColumnIndex is shrunk to match. Example: column 16380 with ColumnIndex
	/// 10 gives num 16383 and ColumnIndex 3.
	/// </summary>
	private void ApplyStyleToRange(object value, Aspose.Cells.Style style)
	{
		ColumnGroup group = ImportContext.bdmp();
		ArrayList arrayList = (group == null) ? null : group.Entries;
		if (group != null && (group.Offset > 1 || group.ColumnIndex > 1))
		{
			int num = Math.Min(columnIndex + group.ColumnIndex - 1, 16383);
			if (columnIndex + group.ColumnIndex > 16383)
			{
				group.ColumnIndex = 16383 - columnIndex;
			}
			// With aixa 0, the range is styled (the first block only when value is non-null) and
			// registered through TryAddArea. Any other aixa only adds an available area to
			// Entries, with no styling and no merge.
			if (group.aixa == 0)
			{
				Aspose.Cells.StyleFlag styleFlag = new Aspose.Cells.StyleFlag();
				styleFlag.All = true;
				if (value != null)
				{
					// An Offset of 0 is treated as a single row and a ColumnIndex of 0 as a single
					// column.
					if (group.Offset == 0)
					{
						cells.CreateRange(rowIndex, columnIndex, 1, group.ColumnIndex).ApplyStyle(style, styleFlag);
					}
					else if (group.ColumnIndex == 0)
					{
						cells.CreateRange(rowIndex, columnIndex, group.Offset, 1).ApplyStyle(style, styleFlag);
					}
					else
					{
						cells.CreateRange(rowIndex, columnIndex, group.Offset, group.ColumnIndex).ApplyStyle(style, styleFlag);
					}
				}
				if (group.ColumnIndex == 0)
				{
					Aspose.Cells.CellArea cellArea = Aspose.Cells.CellArea.CreateCellArea(rowIndex, columnIndex, rowIndex + group.Offset - 1, columnIndex);
					cells.CreateRange(cellArea.StartRow, cellArea.StartColumn, cellArea.EndRow - cellArea.StartRow + 1, 1).ApplyStyle(style, styleFlag);
					TryAddArea(cellArea, arrayList);
				}
				else if (group.Offset == 0)
				{
					Aspose.Cells.CellArea cellArea2 = Aspose.Cells.CellArea.CreateCellArea(rowIndex, columnIndex, rowIndex, num);
					if (cellArea2.EndColumn >= 0)
					{
						cells.CreateRange(cellArea2.StartRow, cellArea2.StartColumn, 1, cellArea2.EndColumn - cellArea2.StartColumn + 1).ApplyStyle(style, styleFlag);
						TryAddArea(cellArea2, arrayList);
					}
				}
				else
				{
					// This case takes its height from RowSpan.
					Aspose.Cells.CellArea cellArea3 = Aspose.Cells.CellArea.CreateCellArea(rowIndex, columnIndex, rowIndex + RowSpan - 1, num);
					cells.CreateRange(cellArea3.StartRow, cellArea3.StartColumn, cellArea3.EndRow - cellArea3.StartRow + 1, cellArea3.EndColumn - cellArea3.StartColumn + 1).ApplyStyle(style, styleFlag);
					TryAddArea(cellArea3, arrayList);
				}
			}
			else if (group.ColumnIndex == 0)
			{
				Aspose.Cells.CellArea cellArea4 = Aspose.Cells.CellArea.CreateCellArea(rowIndex, columnIndex, rowIndex + group.Offset - 1, columnIndex);
				if (IsAreaAvailable(cellArea4))
				{
					arrayList.Add(cellArea4);
				}
			}
			else if (group.Offset == 0)
			{
				Aspose.Cells.CellArea cellArea5 = Aspose.Cells.CellArea.CreateCellArea(rowIndex, columnIndex, rowIndex, num);
				// EndColumn is checked against 0 before the area is tested and added.
				if (cellArea5.EndColumn >= 0 && IsAreaAvailable(cellArea5))
				{
					arrayList.Add(cellArea5);
				}
			}
			else
			{
				Aspose.Cells.CellArea cellArea6 = Aspose.Cells.CellArea.CreateCellArea(rowIndex, columnIndex, rowIndex + group.Offset - 1, num);
				if (IsAreaAvailable(cellArea6))
				{
					arrayList.Add(cellArea6);
				}
			}
		}
	}

	/// <summary>
	/// When the area is available, it is passed to cells.cbmu.auec, appended to areas, and stored
	/// in MergedAreas under pyr(StartRow, StartColumn), so a later area with the same top-left cell
	/// replaces the earlier one there. Otherwise nothing changes and false is returned.
	/// </summary>
	private bool TryAddArea(Aspose.Cells.CellArea area, ArrayList areas)
	{
		if (IsAreaAvailable(area))
		{
			cells.cbmu.auec(area);
			areas.Add(area);
			long key = pyr(area.StartRow, area.StartColumn);
			MergedAreas[key] = area;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Gives the node a new Style built from the worksheets when burb() is null. Then, if buqc has
	/// a style, passes both styles to StyleApplier2.bokq.
	/// </summary>
	internal void EnsureStyle(HtmlNode node)
	{
		if (node.burb() == null)
		{
			node.bura(new Aspose.Cells.Style(GetWorksheets()));
		}
		if (node.buqc != null && node.buqc.burb() != null)
		{
			StyleApplier2.bokq(node.burb(), node.buqc.burb());
		}
	}

	/// <summary>
	/// Has an empty body, so calling it changes nothing.
	/// </summary>
	internal void Flush()
	{
	}
}
