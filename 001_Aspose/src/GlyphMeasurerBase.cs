/*
 * Lays out one line of rich-text runs. Layout takes the pending runs from argy.Items(); when
 * FontScale.axpu holds it asks FitRunsToWidth where the line must end, commits the runs or run
 * head that fit through AppendRunMetrics, and leaves the rest in the list for the next call.
 * AppendRunMetrics places one SpacedBox per committed run at a running offset and keeps the
 * largest Padding and Spacing. Punctuation checks keep a lone opening or closing mark with its
 * neighbour at a break, and arha[0] carries whether a line-break run ended the line.
 */
using System;
using System.Collections;
using System.Drawing;

internal abstract class GlyphMeasurerBase : FontHeightCalculator
{
    protected GlyphMeasurerBase(bool isRichText, bool[] isForceNewLine, float needWidth, float needHeight, WorksheetCellModel fontHelper, float fontSize, double[] dpi) : base(isRichText, isForceNewLine, needWidth, needHeight, fontHelper, fontSize, dpi)
    {
    }

    /// <summary>
    /// Fills Items for one line, sets argm to the offset reached after the last committed run and
    /// argn to the line height in points, and removes every run it handled from argy.Items().
    /// </summary>
    [BoolFlag(true)]
    internal override void Layout()
    {
        var arrayList = argy.Items();
        var font = argy.CellStyle().Font;
        var tokenCount = -1;
        var splitPosition = -1;
        var maxScript = 0.0f;
        // A rotation of byte.MaxValue counts as vertical; it is passed as FitRunsToWidth's
        // isAutoFit, which overflows on every character after the first, so each line holds one
        // character.
        var isVertical = argy.CellStyle().RotationAngle == byte.MaxValue;
        var maxHeight = 0f;
        var isSplit = false;
        if (FontScale.axpu(argy.CellStyle()))
        {
            isSplit = FitRunsToWidth(font, MarginLeft, arrayList, IsLocked, arha, MarginTop,
                argy.CellStyle().RotationAngle, isVertical, out tokenCount, out splitPosition, out argr, out maxScript);
            // A break was found: the tokenCount runs before the break run fit whole and are
            // committed and removed first.
            if (isSplit && splitPosition >= 0 && tokenCount >= 0)
            {
                for (var index = 0; index < tokenCount; ++index)
                {
                    var element = (RichTextRun)arrayList[0];
                    // Runs without text are removed without adding a box.
                    if (element.buxy != null && element.buxy.Length > 0)
                    {
                        AppendRunMetrics(element, ref maxHeight);
                    }

                    arrayList.RemoveAt(0);
                }

                if (arrayList.Count > 0)
                {
                    var element = (RichTextRun)arrayList[0];
                    if (element.buxy != null && element.buxy.Length > 0)
                    {
                        var emement1 = new RichTextRun();
                        // int.MaxValue means the line ends after this whole run, so it is
                        // committed with trailing whitespace trimmed, unless earlier runs were
                        // placed and it is a lone opening mark or a lone closing mark follows it,
                        // in which case it waits for the next line.
                        if (splitPosition == int.MaxValue)
                        {
                            if (tokenCount == 0 || !NextIsClosingPunctuation(arrayList) && !StartsWithOpeningPunctuation(element))
                            {
                                var text = element.buxy;
                                element.buxy = text.TrimEnd();
                                AppendRunMetrics(element, ref maxHeight);
                                arrayList.RemoveAt(0);
                            }
                        }
                        else if (splitPosition != element.buxy.Length || (tokenCount == 0 || !NextIsClosingPunctuation(arrayList) && !StartsWithOpeningPunctuation(element)))
                        {
                            // Example: "abc def" with splitPosition 4 puts "abc" (TrimEnd of "abc
                            // ") on this line and leaves "def" in the list.
                            emement1.buxy = element.buxy.Substring(0, splitPosition);
                            element.buxy = element.buxy.Substring(splitPosition);
                            var text = element.buxy;
                            element.buxy = text.TrimStart();
                            emement1.font = element.font;
                            var text1 = emement1.buxy;
                            emement1.buxy = text1.TrimEnd();
                            // A tail that trims to nothing is removed so the next line does not
                            // start with an empty run.
                            if (element.buxy.Length == 0)
                            {
                                arrayList.Remove(element);
                            }

                            if (emement1.buxy.Length != 0)
                            {
                                AppendRunMetrics(emement1, ref maxHeight);
                            }
                            else
                            {
                                // Nothing visible stayed on this line, so trailing boxes of
                                // Command runs with blank text are popped and their agno taken
                                // back off maxHeight.
                                for (var index = Items.Count - 1; index >= 0; --index)
                                {
                                    var box = (SpacedBox)Items[index];
                                    if (box.agnl.flags != RunKind.Command || box.agnl.buxy.TrimEnd().Length != 0)
                                    {
                                        break;
                                    }

                                    Items.RemoveAt(index);
                                    maxHeight -= box.agno;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A run with no text at the break point is simply dropped.
                        arrayList.RemoveAt(0);
                    }
                }

                if (arrayList.Count > 0)
                {
                    var run = (RichTextRun)arrayList[0];
                    // A leading line-break run is discarded unless arha[0] is set.
                    if (!arha[0] && run.flags == RunKind.LineBreak) arrayList.RemoveAt(0);
                }
            }
            else
            {
                // Everything fit: every run with text, or every run when argy.isLocked, is
                // committed with the cell font filled in where missing, and the list is emptied.
                for (var index = 0; index < arrayList.Count; ++index)
                {
                    var left = (RichTextRun)arrayList[index];
                    if ((left.buxy != null && left.buxy.Length > 0) || argy.isLocked)
                    {
                        if (left.font == null) left.font = font;
                        AppendRunMetrics(left, ref maxHeight);
                    }
                }

                arrayList.RemoveRange(0, arrayList.Count);
            }
        }
        else
        {
            // No wrapping: all runs go on this line, and the line height is the tallest run
            // height, measured again only when the font changes.
            FontMetrics metrics = null;
            Aspose.Cells.Font font1 = null;
            for (var index = 0; index < arrayList.Count; ++index)
            {
                var element = (RichTextRun)arrayList[index];
                if (element.font == null)
                    element.font = font;
                if (metrics == null || font1 == null || element.font != font1)
                {
                    metrics = FontCatalog.atnc().auca(element.font.Name, element.font.cffa(), false);
                    var runHeight = MeasureHeight(metrics, element);
                    if (argr.Height < runHeight)
                        argr.Height = runHeight;
                    font1 = element.font;
                }

                if (!string.IsNullOrEmpty(element.buxy) || argy.isLocked)
                {
                    // The same StringTable text is removed as in FitRunsToWidth before measuring.
                    element.buxy = element.buxy?.Replace(StringTable.xjd(-301351992), string.Empty);
                    AppendRunMetrics(element, ref maxHeight);
                }
            }

            arrayList.RemoveRange(0, arrayList.Count);
        }

        // Converts height to points at 72 per inch of GetDefaultDpi and scales by Widths[1]; 20 at
        // 96 dpi with Widths[1] = 1 gives 15.
        argn = argr.Height * 72f / GetDefaultDpi() * (float)Widths[1];
        argm = maxHeight;
        // A wrapped, non-vertical line that placed nothing and did not end at a line break gets
        // zero height.
        if (Items.Count == 0 && !arha[0] && (isSplit && !isVertical)) argn = 0.0f;
        // IsDirty tells the caller whether this line ended at a line-break run.
        IsDirty = arha[0];
    }

    /// <summary>
    /// Overflow tolerance: FitRunsToWidth passes the character width and breaks only when the
    /// excess is larger than this value; the base ignores the argument.
    /// </summary>
    protected virtual float GetMinimumSlack(float height)
    {
        return 0.0001f;
    }

    /// <summary>
    /// Measures runs character by character. Returns true when the line must break, with beginIndex
    /// as the run holding the break, forceChangeRowPosition as the split position in that run's
    /// text (int.MaxValue for after the whole run) and size as the line's width and height; returns
    /// false with the full width when everything fits. isForceNewLine[0] is read and rewritten.
    /// </summary>
    protected bool FitRunsToWidth(Aspose.Cells.Font font, float needWidth, ArrayList tokenList, bool isFirstLine,
        bool[] isForceNewLine, float needHeight, int rotation, bool isAutoFit, out int beginIndex,
        out int forceChangeRowPosition, out SizeF size, out float maxScript)
    {
        FontMetrics metrics = null;
        Aspose.Cells.Font currentFont = null;
        var width = 0.0f;
        var height = 0.0f;
        var charIndex = -1;
        var breakPosition = -1;
        var breakTokenIndex = -1;
        var breakCharIndex = -1;
        var breakWidth = 0.0f;
        beginIndex = -1;
        forceChangeRowPosition = -1;
        size = new SizeF();
        maxScript = 0.0f;
        var availableWidth = 0.0f;
        Aspose.Cells.Font lbFont = argy.CellStyle().Font;
        if (lbFont == null) lbFont = font;
        // reservedWidth is measured for the cell style's font, or the given font, and kept out of
        // the available width for every character.
        var fontSize = MeasureNumber(lbFont.DoubleSize, argu);
        var reservedWidth = MeasureStringWidth(lbFont.Name, fontSize, lbFont.cffa());
        for (var tokenIndex = 0; tokenIndex < tokenList.Count; ++tokenIndex)
        {
            var token = (RichTextRun)tokenList[tokenIndex];
            // Continuation lines drop leading whitespace of their first run, unless the text is
            // vertical, this is the first line or the previous line ended at a forced break.
            if (!isAutoFit && tokenIndex == 0 && (!isFirstLine && !isForceNewLine[0]))
                token.buxy = token.buxy == null ? null : token.buxy.TrimStart();
            // The forced-break flag is cleared as soon as a run is examined; only a line-break run
            // sets it again.
            isForceNewLine[0] = false;
            ++beginIndex;
            if (token.font == null) token.font = font;
            // Metrics and size are refreshed only when the font object changes, and height keeps
            // the tallest run seen.
            if (metrics == null || currentFont == null || token.font != currentFont)
            {
                metrics = FontCatalog.atnc().auca(token.font.Name, token.font.cffa(), false);
                fontSize = MeasureNumber(token.font.DoubleSize, argu);
                var runHeight = MeasureHeight(metrics, token);
                if (height < runHeight)
                    height = runHeight;
                currentFont = token.font;
            }

            // A line-break run always ends the line. If the last break opportunity was the last
            // character measured, the line ends there and the line-break run is removed; otherwise
            // the split is at position 0 with width 1.
            if (token.flags == RunKind.LineBreak)
            {
                isForceNewLine[0] = true;
                if (breakCharIndex >= 0 && breakCharIndex == charIndex)
                {
                    beginIndex = breakTokenIndex;
                    forceChangeRowPosition = breakPosition + 1;
                    size.Width = breakWidth;
                    size.Height = height;
                    tokenList.RemoveAt(tokenIndex);
                }
                else
                {
                    size.Width = 1f;
                    size.Height = height;
                    forceChangeRowPosition = 0;
                }

                return true;
            }

            token.buxy = token.buxy == null ? null : token.buxy.Replace(StringTable.xjd(-301351992), string.Empty);
            var chars = CharUtility.GetInstance().Split(token.buxy);
            for (var index = 0; index < chars.Length; ++index)
            {
                ++charIndex;
                var code = chars[index].Primary;
                var charWidth = 0.0f;
                if (token.flags != RunKind.Hidden)
                {
                    // Hidden runs take no width; sub- and superscript runs are measured at the
                    // font size times FontScale.axoy.
                    charWidth = MeasureGlyph(metrics, code, fontSize);
                    if (token.font.IsSubscript || token.font.IsSuperscript)
                        charWidth = MeasureGlyph(metrics, code, fontSize * FontScale.axoy);
                }

                // Spaces and hyphens are recorded before their width is added, so breakWidth
                // excludes the separator while breakPosition + 1 still keeps it on this line.
                if (!isAutoFit && IsBreakSeparator(code) && breakCharIndex < charIndex)
                {
                    breakTokenIndex = beginIndex;
                    breakPosition = chars[index].Secondary;
                    breakWidth = width;
                    breakCharIndex = charIndex;
                }

                // Rotation 0 or 255 uses needWidth, 90 or -90 uses needHeight, any other angle
                // |needHeight / sin - height * Widths[1] / tan|; at 45 degrees with needHeight
                // 100, height 10 and Widths[1] 1 that is about 141.4 - 10 = 131.4.
                switch (rotation)
                {
                    case 0:
                    case 255:
                        availableWidth = needWidth;
                        break;
                    case 90:
                    case -90:
                        availableWidth = needHeight;
                        break;
                    default:
                        availableWidth = (float)Math.Abs(needHeight / Math.Sin(rotation / 180f * Math.PI) -
                                                         height * Widths[1] /
                                                         Math.Tan(rotation / 180f * Math.PI));
                        break;
                }

                // Overflow: width so far plus this character exceeds availableWidth -
                // reservedWidth by more than GetMinimumSlack, or in isAutoFit mode any character
                // after the first.
                if (width + charWidth - (availableWidth - reservedWidth) > GetMinimumSlack(charWidth) ||
                    isAutoFit && (charIndex > 0))
                {
                    // When a run's first character overflows and is a break candidate (East Asian
                    // while argy is not dirty, a separator, or the very first character), the line
                    // ends after the whole previous run.
                    if (index == 0)
                    {
                        if (!argy.IsDirty() && IsEastAsianCharacter(code) || (IsBreakSeparator(code) || charIndex < 1))
                        {
                            --beginIndex;
                            if (token.font.IsSubscript || token.font.IsSuperscript)
                                --beginIndex;
                            // No earlier run: at least the first character stays, splitting at the
                            // next character's position or after the whole run if it has only one.
                            if (beginIndex < 0)
                            {
                                if (index + 1 >= chars.Length)
                                {
                                    beginIndex = 0;
                                    forceChangeRowPosition = ((RichTextRun)tokenList[beginIndex]).buxy.Length;
                                }
                                else
                                {
                                    beginIndex = 0;
                                    forceChangeRowPosition = chars[index + 1].Secondary;
                                }

                                size.Width = width;
                                size.Height = height;
                                return true;
                            }

                            forceChangeRowPosition = ((RichTextRun)tokenList[beginIndex]).buxy.Length;
                            size.Width = width;
                            size.Height = height;
                            return true;
                        }
                    }

                    // Other overflows prefer the last recorded break; failing that, end after the
                    // previous whole run (int.MaxValue); failing that, split the current run just
                    // before this character.
                    if (breakCharIndex >= 0)
                    {
                        beginIndex = breakTokenIndex;
                        forceChangeRowPosition = breakPosition + 1;
                        size.Width = breakWidth;
                        size.Height = height;
                    }
                    else if (beginIndex > 0)
                    {
                        --beginIndex;
                        forceChangeRowPosition = int.MaxValue;
                        size.Width = width;
                        size.Height = height;
                    }
                    else
                    {
                        forceChangeRowPosition = chars[index].Secondary;
                        size.Width = width;
                        size.Height = height;
                    }

                    return true;
                }

                // East Asian characters become break opportunities only after they have been found
                // to fit.
                if (IsEastAsianCharacter(code) && breakCharIndex < charIndex)
                {
                    breakTokenIndex = beginIndex;
                    breakPosition = chars[index].Secondary;
                    breakWidth = width;
                    breakCharIndex = charIndex;
                }

                width += charWidth;
            }
        }

        // Everything fit: false, with the total width and tallest height, and beginIndex left at
        // the last run index.
        size.Width = width;
        size.Height = height;

        return false;
    }

    /// <summary>
    /// Commits one run: width is zero when Hidden and scaled by FontScale.axoy for sub- and
    /// superscript; the SpacedBox starts at maxHeight, which then grows by that width, so widths 10
    /// and 15 start at 0 and 10 and leave 25. Padding and Spacing only grow.
    /// </summary>
    protected void AppendRunMetrics(RichTextRun lb, ref float maxHeight)
    {
        float runWidth = 0f;
        var metrics = FontCatalog.atnc().auca(lb.font.Name, lb.font.cffa(), false);
        var fontSize = MeasureNumber(lb.font.DoubleSize, argu);
        var padding = MeasureWithFont(metrics, fontSize, lb);
        if (Padding < (double)padding)
            Padding = padding;
        var spacing = metrics.awtu(fontSize);
        if (Spacing < (double)spacing)
            Spacing = spacing;
        if (lb.flags != RunKind.Hidden)
        {
            if (lb.font.IsSuperscript || lb.font.IsSubscript)
                runWidth = MeasureText(metrics, lb.buxy, fontSize * FontScale.axoy);
            else
                runWidth = MeasureText(metrics, lb.buxy, fontSize);
        }

        Items.Add(new SpacedBox(lb, maxHeight, runWidth));
        maxHeight += runWidth;
    }

    /// <summary>
    /// With no arhd or an Auto language, three fixed code point ranges count as East Asian; English
    /// always returns false, CJK accepts every code above 127, and any other language returns
    /// false.
    /// </summary>
    private bool IsEastAsianCharacter(int character)
    {
        if (arhd == null || arhd.DefaultEditLanguage == Aspose.Cells.DefaultEditLanguage.Auto)
        {
            if (character >= 11904 && character <= 40959 || (character >= 63744 && character <= 64255) ||
                (character >= 65280 && character <= 65519)) return true;
        }
        else
        {
            if (arhd.DefaultEditLanguage == Aspose.Cells.DefaultEditLanguage.English) return false;
            if (arhd.DefaultEditLanguage == Aspose.Cells.DefaultEditLanguage.CJK && character > sbyte.MaxValue) return true;
        }

        return false;
    }

    /// <summary>
    /// Only space (32) and hyphen-minus (45) count as separators.
    /// </summary>
    private static bool IsBreakSeparator(int character)
    {
        if (character != 45 && character != 32)
            return false;
        return true;
    }

    /// <summary>
    /// 前置标点
    /// </summary>
    private static bool IsOpeningPunctuation(int c)
    {
        switch (c)
        {
            case 40:
            case 91:
            case 123:
            case 8216:
            case 8220:
            case 8249:
            case 10216:
            case 10218:
            case 12296:
            case 12298:
            case 12300:
            case 12302:
            case 12304:
            case 12308:
            case 65288:
            case 65339:
            case 65371:
            case 65378:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// 后置标点
    /// </summary>
    private static bool IsClosingPunctuation(int c)
    {
        switch (c)
        {
            case 33:
            case 41:
            case 44:
            case 46:
            case 58:
            case 59:
            case 63:
            case 93:
            case 125:
            case 8217:
            case 8221:
            case 8250:
            case 10217:
            case 10219:
            case 12289:
            case 12290:
            case 12297:
            case 12299:
            case 12301:
            case 12303:
            case 12305:
            case 12539:
            case 12309:
            case 65281:
            case 65289:
            case 65292:
            case 65294:
            case 65306:
            case 65307:
            case 65311:
            case 65341:
            case 65373:
            case 65377:
            case 65379:
            case 65380:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// True only for a run that is exactly one opening punctuation character, and never while
    /// arha[0] is set.
    /// </summary>
    private bool StartsWithOpeningPunctuation(RichTextRun run)
    {
        if (!arha[0] && run.buxy != null && (run.buxy.Length == 1) &&
            IsOpeningPunctuation(run.buxy[0]))
            return true;
        return false;
    }

    /// <summary>
    /// Checks index 1, the run after the list head, with the same one-character and arha[0] rules.
    /// </summary>
    private bool NextIsClosingPunctuation(ArrayList arrayList)
    {
        if (arrayList.Count > 1)
        {
            var run = (RichTextRun)arrayList[1];
            if (!arha[0] && run.buxy != null && (run.buxy.Length == 1) &&
                IsClosingPunctuation(run.buxy[0]))
                return true;
        }

        return false;
    }
}
