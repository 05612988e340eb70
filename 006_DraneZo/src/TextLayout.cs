/// <summary>
/// Turns styled text spans into positioned text runs and returns the size of the laid-out box.
/// Layout works in three stages. First, each span's properties (font, margins, alignment, line
/// height, tabs) are resolved, and its text is wrapped against the available width into Run2
/// records, with optional hyphenation. Next, runs are grouped by paragraph block and passed through
/// AlignBlock for horizontal and vertical placement. Last, the box width and height come from the
/// session's metrics. LayoutItems instead places runs at coordinates already carried by entities.
/// Both entry points clear the run list and mark the layout done, which is what GetText requires
/// before it returns anything.
/// </summary>
internal sealed class TextLayout {
    /// <summary>
    /// Set by both Layout and LayoutItems and never cleared, so once any layout has run, GetText
    /// reports the current runs.
    /// </summary>
    private bool isLaidOut;
    /// <summary>
    /// Holds the placed runs in order. Layout replaces this list with the aligned (and possibly
    /// per-character) list at its end, so references to the old list are not updated.
    /// </summary>
    private System.Collections.Generic.List<TextLayout.Run2> runs = new System.Collections.Generic.List<TextLayout.Run2>();
    /// <summary>
    /// Caches style sheet items by reference key with any leading '#' removed. An item is bound to
    /// the host once, when first found, and reused by later Layout calls. Keys that are missing or
    /// are not IStyleSheetItem are not cached, so they are looked up again each time.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, IStyleSheetItem> styleItems = new System.Collections.Generic.Dictionary<string, IStyleSheetItem>();
    public TextLayout() {
    }
    internal bool IsLaidOut() {
        return isLaidOut;
    }
    /// <summary>
    /// Concatenates run texts in stored order with no separators. Break spaces consumed during
    /// wrapping, and spaces dropped by Justify, do not reappear, so the result can differ from the
    /// source text.
    /// </summary>
    internal string GetText() {
        if (!IsLaidOut()) {
            return string.Empty;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (TextLayout.Run2 run in runs) {
            builder.Append(run.Text);
        }
        return builder.ToString();
    }
    /// <summary>
    /// Draws one horizontal stroke in the run's color, from the run's location raised by offset and
    /// extending width units to the right. For example, a run at (10, 50) with offset 3 and width
    /// 40 gives a line from (10, 47) to (50, 47). The line is wrapped in a path and appended to the
    /// element.
    /// </summary>
    private static void AddDecorationLine(TextLayout.Run2 run, float thickness, float offset, float width, StyledElement3 element) {
        GraphicsPath2 path = new GraphicsPath2(new StrokeStyle5(run.Color, thickness));
        ClosedPath line = new ClosedPath();
        System.Drawing.PointF start = new System.Drawing.PointF(run.Location.X, run.Location.Y - offset);
        line.AddLine(start, new System.Drawing.PointF(start.X + width, start.Y));
        path.AddChild(line);
        element.AddChild(path);
    }
    /// <summary>
    /// Every run goes through here. Three fixed substrings are removed first, then the run is
    /// dropped when nothing but spaces remains. Segment is assigned after construction because the
    /// Run2 constructor leaves it at 1.
    /// </summary>
    private void AddRun(string text, TextFont font, System.Drawing.PointF location, System.Drawing.SizeF size, int block, EnumNameParser.TextAlignment alignment, EnumNameParser.VerticalAlignment2 verticalAlignment, ColorValue9 color, int segment, float spacing) {
        text = text.Replace(StringDecoder2.GetString(1580706482), string.Empty);
        text = text.Replace(StringDecoder2.GetString(1580706464), string.Empty);
        text = text.Replace(StringDecoder2.GetString(1580691305), string.Empty);
        // Trim(' ') removes only the space character, so text made of tabs or other whitespace
        // still produces a run.
        if (text.Length == 0 || text.Trim(' ').Length == 0) {
            return;
        }
        // The font's strikeout offset is added to Y. Callers pass a position that does not include
        // it; LayoutItems subtracts the same offset beforehand so the two cancel.
        location = new System.Drawing.PointF(location.X, location.Y + PdfFontMeasure.GetStrikeoutOffset(font));
        TextLayout.Run2 run = new TextLayout.Run2(text, font, location, size, block, alignment, verticalAlignment, color, spacing);
        // In Layout the segment is the current line number; in LayoutItems it counts baseline
        // changes. AlignBlock's right alignment and justification both group runs by this value.
        run.Segment = segment;
        runs.Add(run);
    }
    /// <summary>
    /// Returns the box size. Width is the larger of the session's minimum width and the content or
    /// advance width. Height depends on whether the session has a nonzero line gap: if it does, the
    /// height is fixed from metrics; if not, it is the measured content height.
    /// </summary>
    internal System.Drawing.SizeF Layout(System.Collections.Generic.List<SettingsMap> spans, SessionState2 state) {
        runs.Clear();
        isLaidOut = true;
        float cursorX;
        string line;
        float lineHeight, cursorY;
        string text;
        TextFont font;
        float contentHeight;
        int breakIndex;
        float fontHeight;
        System.Drawing.FontStyle fontStyle;
        // The wrapping limit is the session's advance width. When that is zero it falls back to
        // YMin, and when both are zero to 10000, so the text effectively never wraps.
        float maxWidth = state.GetBridge().GetAdvanceWidth();
        if (maxWidth == 0f) {
            maxWidth = state.GetBridge().GetYMin() == 0f ? 10000f : state.GetBridge().GetYMin();
        }
        // Left and right display padding shrink the wrapping limit, so runs are laid out inside
        // the padded area.
        if (state.GetDisplay() != null) {
            maxWidth -= state.GetDisplay().GetPaddingLeft() + state.GetDisplay().GetPaddingRight();
        }
        cursorX = 0f;
        cursorY = 0f;
        contentHeight = 0f;
        TextLayout.Run2 run;
        float marginLeft, fontSize;
        int charIndex, lineNumber;
        float letterSpacing;
        IStyleSheetItem styleItem;
        bool newLine;
        float width;
        int runIndex;
        int paragraph;
        EnumNameParser.VerticalAlignment2 verticalAlignment;
        short fontFlags;
        float baselineOffset;
        EnumNameParser.VerticalAlignment2 effectiveVerticalAlignment;
        float metric;
        bool canBreak;
        float lineWidth;
        short[] wordLengths, wordPositions;
        short wordLength;
        float marginRight, textIndent;
        int lineIndex, length, wordCharIndex, tailIndex;
        float height;
        System.Collections.Generic.List<TextLayout.Run2> block;
        ColorValue9 color;
        string referenceKey;
        IDrawableSurface surface;
        int previous;
        string head;
        float headWidth, availableWidth;
        int charPosition;
        bool hyphenate;
        float previousLineHeight, tabWidth;
        EnumNameParser.TextAlignment alignment;
        string[] lines;
        int wordStart;
        bool hyphenated;
        BoxSize boxSize;
        float scale;
        System.Collections.Generic.List<TextLayout.Run2> aligned;
        float charX;
        // These carry across spans. A paragraph change adds the previous paragraph's bottom margin
        // to the vertical gap before the new one.
        int currentParagraph = 0;
        float previousMarginBottom = 0f;
        // Hyphenation is off by default, with a minimum word length of 7 and minimum prefix and
        // suffix of 3. A document, when present, replaces all four values.
        hyphenate = false;
        int minWordLength = 7;
        int minPrefix = 3;
        int minSuffix = 3;
        if (state.GetDocument() != null) {
            hyphenate = state.GetDocument().IsHyphenationEnabled();
            minWordLength = state.GetDocument().GetMinWordLength();
            minPrefix = state.GetDocument().GetMinPrefixLength();
            minSuffix = state.GetDocument().GetMinSuffixLength();
        }
        // The line number restarts at 1 for each new paragraph and is stored as each run's
        // segment.
        lineNumber = 1;
        lineHeight = 0f;
        previousLineHeight = 0f;
        float marginTop, marginBottom, spacing;
        bool readText;
        string reference, fontFamily;
        int underline, strikeout;
        float padding, referenceHeight;
        System.Collections.Generic.List<Weighted> tabStops;
        short position, tailPosition;
        int start;
        float remainingWidth;
        ConfigSection section;
        System.Collections.Generic.List<TextLayout.Run2> spread;
        float gap;
        string runText;
        float charWidth;
        string fieldSource, fieldKind;
        EnumNameParser.FontWeight weight;
        int tabCount;
        char character;
        // Each span resets its margins, indent, spacing and text, and starts with a tab width of
        // 36 unless the span overrides it. The cursor, line height and paragraph state are not
        // reset and carry over from earlier spans.
        foreach (SettingsMap span in spans) {
            paragraph = 0;
            marginLeft = 0f;
            marginRight = 0f;
            marginTop = 0f;
            marginBottom = 0f;
            textIndent = 0f;
            tabWidth = 36f;
            letterSpacing = 0f;
            spacing = 0f;
            text = string.Empty;
            // The default run color comes from the session options; the span's Color key, if
            // present, replaces it.
            color = state.GetOptions();
            span.ReadValue(FormatKey.TabWidth, ref tabWidth);
            readText = true;
            // Field handling runs only when the reference, source and kind keys are all present.
            // When kind and source match the fixed values, the span's text is read here and
            // readText is cleared, so the generic read at the end of this block does not overwrite
            // a substituted value.
            if (span.Contains(FormatKey.FieldReference) && span.Contains(FormatKey.FieldSource) && span.Contains(FormatKey.FieldKind)) {
                reference = string.Empty;
                fieldSource = string.Empty;
                fieldKind = string.Empty;
                span.ReadValue(FormatKey.FieldReference, ref reference);
                span.ReadValue(FormatKey.FieldSource, ref fieldSource);
                span.ReadValue(FormatKey.FieldKind, ref fieldKind);
                if (fieldKind == StringDecoder2.GetString(1580436818) && fieldSource == StringDecoder2.GetString(1581204595)) {
                    span.ReadValue(FormatKey.Text, ref text);
                    readText = false;
                    if (text == StringDecoder2.GetString(1579560996)) {
                        text = StringDecoder2.GetString(1580706615);
                    }
                    // The reference is resolved only when one is given and the host has a parent;
                    // the lookup goes through the enclosing container's definitions.
                    if (!string.IsNullOrEmpty(reference) && state.GetHost().GetParent() != null) {
                        referenceKey = reference.TrimStart('#');
                        styleItem = null;
                        if (!styleItems.ContainsKey(referenceKey)) {
                            ConfigNode node;
                            if (state.GetHost().GetEnclosingContainer().GetDefinitions().TryGetValue(referenceKey, out node)) {
                                styleItem = node as IStyleSheetItem;
                                if (styleItem != null) {
                                    styleItem.Bind(state.GetHost());
                                    styleItems[referenceKey] = styleItem;
                                }
                            }
                        } else {
                            styleItem = styleItems[referenceKey];
                        }
                        // A resolved style item's text replaces the span text. A null result
                        // becomes a fixed replacement string, so the span still yields content.
                        if (styleItem != null) {
                            text = styleItem.GetText();
                            if (text == null) {
                                text = StringDecoder2.GetString(1580706615);
                            }
                        }
                    }
                }
            }
            if (readText) {
                span.ReadValue(FormatKey.Text, ref text);
            }
            // Family and size fall back to fixed defaults (size 10) when the span does not specify
            // them.
            fontFamily = (string)span.GetOrDefault(FormatKey.FontFamily, (PropertyValue3)StringDecoder2.GetString(1580728209));
            fontSize = (float)span.GetOrDefault(FormatKey.FontSize, (PropertyValue3)10f);
            // A span whose font size is exactly zero is skipped completely. It places no text and
            // also has no effect on line breaks, tabs or paragraph spacing.
            if (!fontSize.Equals(0f)) {
                letterSpacing = XmlContext.ParseLength((string)span.GetOrDefault(FormatKey.LetterSpacing, (PropertyValue3)StringDecoder2.GetString(1580706923)));
                EnumNameParser.FontStyle2 style = (EnumNameParser.FontStyle2)span.GetOrDefault(FormatKey.FontStyle, (PropertyValue3)EnumNameParser.FontStyle2.Normal);
                weight = (EnumNameParser.FontWeight)span.GetOrDefault(FormatKey.FontWeight, (PropertyValue3)EnumNameParser.FontWeight.Normal);
                underline = (int)span.GetOrDefault(FormatKey.Underline, (PropertyValue3)0);
                strikeout = (int)span.GetOrDefault(FormatKey.Strikeout, (PropertyValue3)0);
                // Settings supply base margins and a paragraph spacing of three times the
                // configured value (for example 2 becomes 6). The span's own margin keys are read
                // afterwards and take precedence.
                if (state.GetSettings() != null) {
                    marginLeft = state.GetSettings().GetMarginLeft();
                    marginRight = state.GetSettings().GetMarginRight();
                    spacing = state.GetSettings().GetParagraphSpacing() * 3f;
                    // The indent returned here is not stored; textIndent only comes from the
                    // span's TextIndent key read below.
                    state.GetSettings().GetTextIndent();
                }
                span.ReadValue(FormatKey.Paragraph, ref paragraph);
                span.ReadValue(FormatKey.MarginLeft, ref marginLeft);
                span.ReadValue(FormatKey.MarginRight, ref marginRight);
                span.ReadValue(FormatKey.MarginTop, ref marginTop);
                span.ReadValue(FormatKey.MarginBottom, ref marginBottom);
                alignment = EnumNameParser.TextAlignment.Default;
                verticalAlignment = EnumNameParser.VerticalAlignment2.Default;
                span.ReadValue(FormatKey.VerticalAlign, ref verticalAlignment);
                span.ReadValue(FormatKey.TextAlign, ref alignment);
                if (span.Contains(FormatKey.Color)) {
                    color = (ColorValue9)span[FormatKey.Color];
                }
                // A single Margin key sets all four margins, overriding both the settings and the
                // individual keys read above.
                if (span.Contains(FormatKey.Margin)) {
                    float margin = (float)span[FormatKey.Margin];
                    marginBottom = margin;
                    marginTop = margin;
                    marginRight = margin;
                    marginLeft = margin;
                }
                newLine = false;
                // Any change of paragraph number pushes the cursor down by spacing, top margin and
                // the previous bottom margin. The cursor reset and the update of currentParagraph
                // happen only for a positive paragraph number on a span other than the first.
                // Otherwise currentParagraph keeps its old value, so a later span with the same
                // number passes this test again.
                if (paragraph != currentParagraph) {
                    lineNumber = 1;
                    cursorY += spacing + marginTop + previousMarginBottom;
                    if (paragraph > 0 && spans.IndexOf(span) != 0) {
                        cursorX = marginLeft;
                        newLine = true;
                        currentParagraph = paragraph;
                        previousMarginBottom = marginBottom;
                        // The old line height is saved so the first line break in the new
                        // paragraph advances by it (see the newLine step in the wrap loop), and
                        // lineHeight is cleared so this span's value or the font size takes over.
                        previousLineHeight = lineHeight;
                        lineHeight = 0f;
                    }
                }
                span.ReadValue(FormatKey.TextIndent, ref textIndent);
                // A nonzero line height in the settings overrides the span's LineHeight key.
                span.ReadValue(FormatKey.LineHeight, ref lineHeight);
                if (state.GetSettings() != null && state.GetSettings().GetLineHeight() != 0f) {
                    lineHeight = state.GetSettings().GetLineHeight();
                }
                fontStyle = System.Drawing.FontStyle.Regular;
                fontFlags = 0;
                // Italic and Bold map directly to style flags. Underline and strikeout value 1 use
                // the standard style flags, while value 2 sets font flags 32 and 16 instead; the
                // two kinds combine into one flags value applied after loading.
                if (style == EnumNameParser.FontStyle2.Italic) {
                    fontStyle |= System.Drawing.FontStyle.Italic;
                }
                if (weight == EnumNameParser.FontWeight.Bold) {
                    fontStyle |= System.Drawing.FontStyle.Bold;
                }
                if (underline == 1) {
                    fontStyle |= System.Drawing.FontStyle.Underline;
                } else if (underline == 2) {
                    fontFlags |= 32;
                }
                if (strikeout == 1) {
                    fontStyle |= System.Drawing.FontStyle.Strikeout;
                } else if (strikeout == 2) {
                    fontFlags |= 16;
                }
                font = FontLoader.LoadFont(state.GetHost().GetEnclosingContainer().GetFontSource(), fontFamily, fontSize, fontStyle, text);
                if (fontFlags != 0) {
                    font.SetFlags(fontFlags);
                }
                surface = state.GetHost() as IDrawableSurface;
                // The font height is the underline position minus the strikeout offset. When that
                // is zero, the fixed fallback family is loaded only to measure the height, then
                // the requested family is reloaded so drawing still uses it.
                fontHeight = PdfFontMeasure.GetUnderlinePosition(font) - PdfFontMeasure.GetStrikeoutOffset(font);
                if (fontHeight == 0f) {
                    font = FontLoader.LoadFont(state.GetHost().GetEnclosingContainer().GetFontSource(), StringDecoder2.GetString(1580728209), fontSize, fontStyle, text);
                    fontHeight = PdfFontMeasure.GetUnderlinePosition(font) - PdfFontMeasure.GetStrikeoutOffset(font);
                    font = FontLoader.LoadFont(state.GetHost().GetEnclosingContainer().GetFontSource(), fontFamily, fontSize, fontStyle, text);
                }
                baselineOffset = 0f;
                // The span's vertical alignment is used unless it is Default; in that case the
                // setting's alignment is used, or Default when there are no settings.
                effectiveVerticalAlignment = verticalAlignment == EnumNameParser.VerticalAlignment2.Default ? state.GetSettings() != null ? state.GetSettings().GetVerticalAlignment() : EnumNameParser.VerticalAlignment2.Default : verticalAlignment;
                // With no explicit line height, the font size is used. For Top or Default
                // alignment in a locked state, when the box metric (larger of line gap and left
                // bearing, minus vertical padding) exceeds the font height and the font height
                // exceeds the font size, the cursor moves down by the difference. For example,
                // size 10 with height 12 moves it down by 2.
                if (lineHeight.Equals(0f)) {
                    lineHeight = fontSize;
                    if (effectiveVerticalAlignment == EnumNameParser.VerticalAlignment2.Top || effectiveVerticalAlignment == EnumNameParser.VerticalAlignment2.Default) {
                        padding = 0f;
                        if (state.GetDisplay() != null) {
                            padding = state.GetDisplay().GetPaddingTop() + state.GetDisplay().GetPaddingBottom();
                        }
                        if (state.IsLocked() && System.Math.Max(state.GetBridge().GetLineGap(), state.GetBridge().GetLeftBearing()) - padding > fontHeight && fontHeight > fontSize) {
                            cursorY += fontHeight - fontSize;
                        }
                    }
                }
                // With a nonzero line gap smaller than the font height, Top and Default alignment
                // centre the excess: height 14 with gap 10 gives an offset of 2. Otherwise, when
                // the font height is below the line height, Top, Middle and Bottom get a negative
                // offset of font height minus reference height. For example, 12 against 18 gives
                // -6, where the reference is the line gap if it is nonzero and below the line
                // height.
                metric = state.GetBridge().GetLineGap();
                if (!metric.Equals(0f) && fontHeight > state.GetBridge().GetLineGap()) {
                    if (effectiveVerticalAlignment == EnumNameParser.VerticalAlignment2.Top || effectiveVerticalAlignment == EnumNameParser.VerticalAlignment2.Default) {
                        baselineOffset = (fontHeight - state.GetBridge().GetLineGap()) / 2f;
                    }
                } else if (fontHeight < lineHeight) {
                    if (effectiveVerticalAlignment == EnumNameParser.VerticalAlignment2.Top || effectiveVerticalAlignment == EnumNameParser.VerticalAlignment2.Middle || effectiveVerticalAlignment == EnumNameParser.VerticalAlignment2.Bottom) {
                        referenceHeight = lineHeight;
                        if (state.GetBridge().GetLineGap() != 0f && state.GetBridge().GetLineGap() < lineHeight) {
                            referenceHeight = state.GetBridge().GetLineGap();
                        }
                        baselineOffset = fontHeight - referenceHeight;
                    }
                }
                // A drawable host's positive line gap caps the line height when it is smaller.
                if (surface != null && surface.GetLineGap() > 0f && surface.GetLineGap() < lineHeight) {
                    lineHeight = surface.GetLineGap();
                }
                // A line-break span places no text. It returns the cursor to the left margin minus
                // the text indent (the same start used by every wrapped line) and advances both
                // the content height and the cursor by one line.
                if (span.Contains(FormatKey.LineBreak)) {
                    cursorX = marginLeft - textIndent;
                    contentHeight += lineHeight;
                    cursorY += lineHeight;
                    cursorY += baselineOffset;
                    lineNumber++;
                } else {
                    // Only the first span sets the cursor to the left margin; later spans continue
                    // from wherever the previous span ended.
                    if (spans.IndexOf(span) == 0) {
                        cursorX = marginLeft;
                    }
                    // Tabs move the cursor to the next multiple of the tab width. For example,
                    // with the cursor at 50, a width of 36 and one tab: 50 + 36 - 14 = 72. With
                    // tab stops present, the first stop must exist; only a stop of default kind
                    // moves the cursor, using its weight in place of count times width.
                    if (span.Contains(FormatKey.Tab)) {
                        if (span.Contains(FormatKey.TabStops)) {
                            tabStops = (System.Collections.Generic.List<Weighted>)span[FormatKey.TabStops];
                            if (tabStops[0].GetKind() == default) {
                                cursorX += tabStops[0].GetWeight() - cursorX % tabWidth;
                            }
                        } else {
                            tabCount = (int)span[FormatKey.Tab];
                            cursorX += tabCount * tabWidth - cursorX % tabWidth;
                        }
                        if (newLine) {
                            cursorY += lineHeight;
                        }
                    } else {
                        // A single short span (under 30 characters) gets 5% of the font size of
                        // extra room, for example 0.5 for size 10, so text measured right at the
                        // limit does not wrap.
                        if (text.Length < 30 && spans.Count == 1) {
                            maxWidth += 0.05f * fontSize;
                        }
                        // Fixed substrings are normalised to other fixed strings before splitting
                        // into lines.
                        text = text.Replace(StringDecoder2.GetString(1580694430), StringDecoder2.GetString(1580706482)).Replace(StringDecoder2.GetString(1579561177), StringDecoder2.GetString(1580706482)).Replace(StringDecoder2.GetString(1580709212), StringDecoder2.GetString(1580726710)).Replace(StringDecoder2.GetString(1580669167), StringDecoder2.GetString(1580707030));
                        // The text splits on CR, LF and the paragraph separator. A CRLF pair
                        // therefore produces an empty entry between its two parts, and that entry
                        // is handled as an empty line.
                        lines = text.Split(new char[]{'\r', '\n', '\u2029'});
                        for (lineIndex = 0; lineIndex < lines.Length; lineIndex++) {
                            line = lines[lineIndex];
                            // A line containing the fixed marker switches to the fallback family
                            // in bold. The switch persists for the remaining lines of this span.
                            if (line.Contains(StringDecoder2.GetString(1580632331))) {
                                font = FontLoader.LoadFont(state.GetHost().GetEnclosingContainer().GetFontSource(), StringDecoder2.GetString(1580728209), fontSize, System.Drawing.FontStyle.Bold, text);
                            }
                            System.Drawing.PointF fitLocation, headLocation, wordLocation;
                            // An empty line places no run but still extends the content height
                            // down to the next baseline. The check after the wrap loop then starts
                            // a new line.
                            if (line.Length == 0) {
                                System.Drawing.PointF emptyLocation = new System.Drawing.PointF(cursorX, lineHeight + cursorY);
                                contentHeight = System.Math.Max(contentHeight, emptyLocation.Y);
                            }
                            canBreak = false;
                            // Each pass places either the whole remaining line, a head that ends
                            // at a break point, or an over-long piece that cannot be broken. The
                            // loop ends when the line is used up or has fit entirely.
                            while (line.Length > 0) {
                                // A pending line break advances the cursor by the previous
                                // paragraph's line height when that is at least the font size, and
                                // otherwise by the current line height.
                                if (newLine) {
                                    cursorY += previousLineHeight < fontSize ? lineHeight : previousLineHeight;
                                    lineNumber++;
                                    newLine = false;
                                }
                                // Each piece's vertical alignment is Top when the text contains
                                // the fixed marker and the text after its first occurrence differs
                                // from this line, and Bottom otherwise. This value, not the
                                // span's, is stored on the run.
                                verticalAlignment = text.Contains(StringDecoder2.GetString(1580706482)) && !text.Substring(text.IndexOf(StringDecoder2.GetString(1580706482)) + 1).Equals(line) ? EnumNameParser.VerticalAlignment2.Top : EnumNameParser.VerticalAlignment2.Bottom;
                                // When the measured width is zero or equals the width of one fixed
                                // reference string, the width is estimated as that string's width
                                // times the character count.
                                lineWidth = PdfFontMeasure.MeasureStringWidthWithSpacing(font, line, letterSpacing);
                                if (lineWidth == PdfFontMeasure.MeasureStringWidthWithSpacing(font, StringDecoder2.GetString(1580706615), 0f) || lineWidth == 0f) {
                                    lineWidth = PdfFontMeasure.MeasureStringWidthWithSpacing(font, StringDecoder2.GetString(1580706615), 0f) * line.Length;
                                }
                                // If the whole line fits before the right margin, it becomes one
                                // run and the cursor stays after it, so the next span continues on
                                // the same line.
                                if (cursorX + lineWidth <= maxWidth - marginRight) {
                                    fitLocation = new System.Drawing.PointF(cursorX, lineHeight + cursorY + baselineOffset);
                                    AddRun(line, font, fitLocation, new System.Drawing.SizeF(lineWidth, fontHeight), paragraph, alignment, verticalAlignment, color, lineNumber, letterSpacing);
                                    contentHeight = System.Math.Max(contentHeight, fitLocation.Y);
                                    cursorX += lineWidth;
                                    break;
                                }
                                // For hyphenation, each character records the length of its word
                                // and its 1-based position in it, while separators (space and '/')
                                // record 0. For example, "ab cde" gives lengths [2,2,0,3,3,3] and
                                // positions [1,2,0,1,2,3]. The final word, which has no separator
                                // after it, is filled in after the loop.
                                length = line.Length;
                                wordLengths = null;
                                wordPositions = null;
                                if (hyphenate) {
                                    wordLengths = new short[length];
                                    wordPositions = new short[length];
                                    wordStart = 0;
                                    wordLength = 0;
                                    for (charIndex = 0; charIndex < length; charIndex++) {
                                        if (line[charIndex] == ' ' || line[charIndex] == '/') {
                                            wordLengths[charIndex] = 0;
                                            wordPositions[charIndex] = 0;
                                            position = 1;
                                            for (wordCharIndex = wordStart; wordCharIndex < charIndex; wordCharIndex++) {
                                                wordLengths[wordCharIndex] = wordLength;
                                                wordPositions[wordCharIndex] = position++;
                                            }
                                            wordStart = charIndex + 1;
                                            wordLength = 0;
                                        } else {
                                            wordLength++;
                                        }
                                    }
                                    if (wordLength != 0) {
                                        tailPosition = 1;
                                        for (tailIndex = wordStart; tailIndex < length; tailIndex++) {
                                            wordLengths[tailIndex] = wordLength;
                                            wordPositions[tailIndex] = tailPosition++;
                                        }
                                    }
                                }
                                hyphenated = false;
                                // Break points are scanned from right to left. A separator sets
                                // canBreak, and the head is the text before that index. With
                                // hyphenation and no pending break, a split between index-1 and
                                // index is allowed when the word is long enough, at least
                                // minPrefix characters come before the split, and at least
                                // minSuffix remain. For a 10-letter word with limits of 3,
                                // position 3 qualifies but position 8 (2 left) does not.
                                for (breakIndex = length - 1; breakIndex >= 0; breakIndex--) {
                                    if (line[breakIndex] == ' ' || line[breakIndex] == '/') {
                                        canBreak = true;
                                    }
                                    if (hyphenate && !canBreak && breakIndex > 0) {
                                        previous = breakIndex - 1;
                                        canBreak = wordLengths[previous] >= minWordLength && wordPositions[previous] >= minPrefix && !(wordLengths[previous] - wordPositions[previous] < minSuffix);
                                        hyphenated = true;
                                    } else {
                                        hyphenated = false;
                                    }
                                    // A hyphenated head gets a fixed suffix, and its width is
                                    // measured including that suffix.
                                    if (canBreak && breakIndex != 0) {
                                        head = line.Substring(0, breakIndex);
                                        if (hyphenated) {
                                            head += StringDecoder2.GetString(1580698598);
                                        }
                                        headWidth = PdfFontMeasure.MeasureStringWidthWithSpacing(font, head, letterSpacing);
                                        // When the head fits, it is placed. If characters remain,
                                        // the next line starts after a space, or at the '/'
                                        // itself, so a slash begins the following line. A break at
                                        // the last character leaves the cursor after the head and
                                        // ends this line.
                                        if (cursorX + headWidth <= maxWidth - marginRight) {
                                            headLocation = new System.Drawing.PointF(cursorX, lineHeight + cursorY + baselineOffset);
                                            AddRun(head, font, headLocation, new System.Drawing.SizeF(headWidth, fontHeight), paragraph, alignment, verticalAlignment, color, lineNumber, letterSpacing);
                                            contentHeight = System.Math.Max(contentHeight, headLocation.Y + lineHeight);
                                            if (breakIndex < line.Length - 1) {
                                                start = line[breakIndex] == ' ' ? breakIndex + 1 : breakIndex;
                                                line = line.Substring(start, line.Length - start);
                                                newLine = true;
                                                cursorX = marginLeft - textIndent;
                                                break;
                                            }
                                            cursorX += headWidth;
                                            line = string.Empty;
                                            break;
                                        }
                                        // The head did not fit. The pending break is dropped and
                                        // the scan continues leftward for a shorter head.
                                        canBreak = false;
                                    }
                                    // No break point worked. If the rest is too wide and the
                                    // cursor is already at line start, it is placed whole and
                                    // overflows; if the cursor is not at line start, nothing is
                                    // placed and the loop retries on a fresh line. The other
                                    // branches handle a measured width that fits here although the
                                    // first check failed: they either allow a break on the next
                                    // pass or discard the line.
                                    if (breakIndex == 0) {
                                        remainingWidth = PdfFontMeasure.MeasureStringWidthWithSpacing(font, line, letterSpacing);
                                        if (cursorX + remainingWidth > maxWidth - marginRight) {
                                            if (cursorX == marginLeft - textIndent) {
                                                wordLocation = new System.Drawing.PointF(cursorX, lineHeight + cursorY + baselineOffset);
                                                AddRun(line, font, wordLocation, new System.Drawing.SizeF(remainingWidth, fontHeight), paragraph, alignment, verticalAlignment, color, lineNumber, letterSpacing);
                                                contentHeight = System.Math.Max(contentHeight, wordLocation.Y + lineHeight);
                                                line = string.Empty;
                                            }
                                        } else if (line.IndexOf(StringDecoder2.GetString(1580706615)) == -1) {
                                            canBreak = true;
                                        } else {
                                            line = string.Empty;
                                        }
                                        cursorX = marginLeft - textIndent;
                                        newLine = true;
                                    }
                                }
                            }
                            // When the line was used up, or more split lines follow, a new line is
                            // started. The last line, if it fit entirely, leaves the cursor where
                            // it is for the next span.
                            if (line.Length == 0 || lineIndex + 1 <= lines.Length - 1) {
                                cursorX = marginLeft - textIndent;
                                newLine = true;
                            }
                        }
                    }
                }
            }
        }
        // A right text alignment in the settings disables the state. The width then comes from the
        // session's advance width when that is nonzero, instead of the runs' extent.
        if (state.GetSettings() != null && state.GetSettings().GetTextAlignment() == EnumNameParser.TextAlignment.Right) {
            state.SetEnabled(false);
        }
        float minWidth = state.GetBridge().GetXMin();
        float contentWidth;
        if (!state.IsEnabled()) {
            metric = state.GetBridge().GetAdvanceWidth();
            contentWidth = metric.Equals(0f) ? GetContentWidth() : state.GetBridge().GetAdvanceWidth();
        } else {
            contentWidth = GetContentWidth();
        }
        // The session's XMin acts as a floor on the width.
        width = System.Math.Max(minWidth, contentWidth);
        // For a proportional secondary box, its advance width is subtracted, but only when the
        // primary advance width is nonzero.
        boxSize = state.GetSecondaryBridge() as BoxSize;
        if (boxSize != null) {
            metric = state.GetBridge().GetAdvanceWidth();
            if (!metric.Equals(0f) && boxSize != null && boxSize.GetProportional()) {
                width -= state.GetSecondaryBridge().GetAdvanceWidth();
            }
        }
        // The scale of the default-named child section, or 0 if it is missing, is subtracted from
        // the left-bearing metric in both height calculations.
        scale = 0f;
        section = state.GetHost().GetChildren().FindByName(ConfigSection.DefaultName()) as ConfigSection;
        if (section != null) {
            scale = section.GetScale();
        }
        // The height is the largest of left bearing minus scale, the last span's line height, and
        // the line gap. Vertical padding is removed from it when the line gap is nonzero and any
        // padding is set.
        height = System.Math.Max(state.GetBridge().GetLeftBearing() - scale, System.Math.Max(lineHeight, state.GetBridge().GetLineGap()));
        metric = state.GetBridge().GetLineGap();
        if (!metric.Equals(0f) && state.GetDisplay() != null && !(state.GetDisplay().GetPaddingBottom().Equals(0f) && state.GetDisplay().GetPaddingTop().Equals(0f))) {
            height -= state.GetDisplay().GetPaddingBottom() + state.GetDisplay().GetPaddingTop();
        }
        // Consecutive runs with the same block number are aligned together. A block number that
        // appears again after a different one forms a separate group.
        block = new System.Collections.Generic.List<TextLayout.Run2>();
        aligned = new System.Collections.Generic.List<TextLayout.Run2>();
        for (runIndex = 0; runIndex < runs.Count; runIndex++) {
            if (runIndex > 0 && runs[runIndex].Block != runs[runIndex - 1].Block) {
                aligned.AddRange(AlignBlock(block, width, height, contentHeight, state));
                block.Clear();
            }
            block.Add(runs[runIndex]);
        }
        if (block.Count > 0) {
            aligned.AddRange(AlignBlock(block, width, height, contentHeight, state));
        }
        runs = aligned;
        // With a zero line gap, the height follows the content plus vertical padding (at least
        // left bearing minus scale), and the letter spreading below is skipped.
        metric = state.GetBridge().GetLineGap();
        if (metric.Equals(0f)) {
            if (state.GetDisplay() != null) {
                contentHeight += state.GetDisplay().GetPaddingTop() + state.GetDisplay().GetPaddingBottom();
            }
            return new System.Drawing.SizeF(width, System.Math.Max(contentHeight, state.GetBridge().GetLeftBearing() - scale));
        }
        // Letter spreading applies when there is a retry count, a positive advance width and
        // exactly one multi-character run. If the run is narrower than the available width, each
        // character becomes its own run. For example, available 100, run 60 and count 4 give a gap
        // of 10: the first character starts at 5 and each one is followed by its width plus 10,
        // keeping the original Y.
        if (state.GetRetryCount() > 0 && state.GetBridge().GetAdvanceWidth() > 0f && runs.Count == 1 && runs[0].Text.Length > 1) {
            spread = new System.Collections.Generic.List<TextLayout.Run2>();
            availableWidth = width;
            if (state.GetDisplay() != null) {
                availableWidth -= state.GetDisplay().GetPaddingLeft() + state.GetDisplay().GetPaddingRight();
            }
            if (runs[0].Size.Width < availableWidth) {
                gap = (availableWidth - runs[0].Size.Width) / state.GetRetryCount();
                run = runs[0];
                charX = gap * 0.5f;
                runText = run.Text;
                for (charPosition = 0; charPosition < runText.Length; charPosition++) {
                    character = runText[charPosition];
                    charWidth = PdfFontMeasure.MeasureStringWidth(run.Font, character.ToString());
                    spread.Add(new TextLayout.Run2(character.ToString(), run.Font, new System.Drawing.PointF(charX, run.Location.Y), new System.Drawing.SizeF(charWidth, run.Size.Height), run.Block, run.Alignment, run.VerticalAlignment, run.Color, run.Spacing));
                    charX += charWidth + gap;
                }
                runs = spread;
            }
        }
        return new System.Drawing.SizeF(width, height);
    }
    /// <summary>
    /// Places one run per XmlEntity using coordinates stored in the entity: title as text, label as
    /// family, duration as size. Locked adds italic and visible adds bold. All runs use block 0.
    /// Other item types are skipped, and the returned size comes from GetProfileSize, not from the
    /// runs.
    /// </summary>
    internal System.Drawing.SizeF LayoutItems(System.Collections.Generic.List<SettingsMap> spans, SessionState2 state, OptionItemBase[] items) {
        runs.Clear();
        isLaidOut = true;
        XmlEntity entity;
        System.Drawing.FontStyle fontStyle;
        int index;
        int count = 0;
        int segment = 0;
        string text;
        TextFont font;
        float bottom;
        float previousBottom = 0f;
        float offsetX = 0f;
        float offsetY = 0f;
        // Left and top display padding are subtracted from each entity's position, so positions
        // become relative to the padded area.
        if (state != null) {
            if (state.GetDisplay() != null) {
                offsetX = state.GetDisplay().GetPaddingLeft();
                offsetY = state.GetDisplay().GetPaddingTop();
            }
        }
        for (index = 0; index < items.Length; index++) {
            entity = items[index] as XmlEntity;
            if (entity != null) {
                text = entity.GetTitle();
                float fontSize;
                string fontFamily = entity.GetLabel();
                fontSize = (float)entity.GetDuration();
                fontStyle = System.Drawing.FontStyle.Regular;
                if (entity.IsLocked()) {
                    fontStyle |= System.Drawing.FontStyle.Italic;
                }
                if (entity.IsVisible()) {
                    fontStyle |= System.Drawing.FontStyle.Bold;
                }
                font = FontLoader.LoadFont(state.GetHost().GetEnclosingContainer().GetFontSource(), fontFamily, fontSize, fontStyle, text);
                float textWidth = PdfFontMeasure.MeasureStringWidthWithSpacing(font, text, 0f);
                bottom = (float)entity.GetEnd();
                float strikeoutOffset = PdfFontMeasure.GetStrikeoutOffset(font);
                ColorValue9 color;
                // The strikeout offset subtracted here is added back by AddRun. A bottom of 100
                // with a top padding of 5 is therefore stored as Y 95.
                System.Drawing.PointF location = new System.Drawing.PointF((float)entity.GetStart() - offsetX, bottom - strikeoutOffset - offsetY);
                color = entity.GetColor();
                // The segment advances whenever an entity's bottom differs from the previous one
                // by more than 1, so entities sharing a baseline within that tolerance share a
                // segment.
                if (count != 0 && !PdfUtility.AreEqualWithinTolerance(bottom, previousBottom, 1d)) {
                    segment++;
                }
                AddRun(text, font, location, new System.Drawing.SizeF(textWidth, fontSize), 0, EnumNameParser.TextAlignment.Default, EnumNameParser.VerticalAlignment2.Default, color, segment, 0f);
                count++;
                previousBottom = bottom;
            }
        }
        return GetProfileSize(items);
    }
    /// <summary>
    /// The last ChromaticityProfile in the array supplies width (red X) and height (red Y). With no
    /// profile, the size is zero.
    /// </summary>
    private System.Drawing.SizeF GetProfileSize(OptionItemBase[] items) {
        System.Drawing.SizeF size;
        size = default(System.Drawing.SizeF);
        for (int index = 0; index < items.Length; index++) {
            ChromaticityProfile profile = items[index] as ChromaticityProfile;
            if (profile == null) {
                continue;
            }
            size.Width = (float)profile.GetRedX();
            size.Height = (float)profile.GetRedY();
        }
        return size;
    }
    /// <summary>
    /// The width is the furthest right edge among the runs (X plus width); with no runs it is 0.
    /// </summary>
    private float GetContentWidth() {
        float width = 0f;
        foreach (TextLayout.Run2 run in runs) {
            width = System.Math.Max(width, run.Location.X + run.Size.Width);
        }
        return width;
    }
    /// <summary>
    /// Aligns one block of runs and returns it; for Justify and JustifyAll the returned list may be
    /// a new list of per-character runs. Horizontal and vertical alignment are taken from the
    /// block's first run, falling back to the settings when that run's value is Default. Runs are
    /// moved in place.
    /// </summary>
    private static System.Collections.Generic.List<TextLayout.Run2> AlignBlock(System.Collections.Generic.List<TextLayout.Run2> blockRuns, float width, float height, float contentHeight, SessionState2 state) {
        System.Collections.Generic.List<TextLayout.Run2> lineRuns;
        int index;
        System.Collections.Generic.List<TextLayout.Run2> segmentRuns;
        float offsetY, shift;
        System.Collections.Generic.List<TextLayout.Run2> justified;
        TextLayout.Run2 first = blockRuns[0];
        float indentValue;
        int lastBlock;
        EnumNameParser.TextAlignment alignment = first.Alignment == EnumNameParser.TextAlignment.Default ? state.GetSettings() != null ? state.GetSettings().GetTextAlignment() : EnumNameParser.TextAlignment.Default : first.Alignment;
        EnumNameParser.VerticalAlignment2 verticalAlignment = first.VerticalAlignment == EnumNameParser.VerticalAlignment2.Default ? state.GetSettings() != null ? state.GetSettings().GetVerticalAlignment() : EnumNameParser.VerticalAlignment2.Default : first.VerticalAlignment;
        // In a locked state, left padding reduces the width used for alignment.
        if (state.IsLocked() && state.GetDisplay() != null) {
            width -= state.GetDisplay().GetPaddingLeft();
        }
        float indent = 0f;
        // A named child section may supply a positive indent item. It is used only when the
        // section's layout is the default value, and centring subtracts it from the width.
        ConfigSection section = state.GetHost().GetChildren().FindByName(StringDecoder2.GetString(1580446265)) as ConfigSection;
        if (section != null && section.GetItems().ContainsKey(StringDecoder2.GetString(1581030613))) {
            FloatValue value = section.GetItems()[StringDecoder2.GetString(1581030613)] as FloatValue;
            indentValue = 0f;
            if (value != null) {
                indentValue = (float)value.GetValue();
            }
            if (section.GetLayout() == default && indentValue > 0f) {
                indent = indentValue;
            }
        }
        float offsetX = 0f;
        offsetY = 0f;
        switch (alignment) {
        case EnumNameParser.TextAlignment.Center:
            // Each run moves by half of the spare width on its visual line, as measured by
            // GetLineWidth. For example, a width of 200 with 120 of runs on the line moves each
            // run right by 40.
            foreach (TextLayout.Run2 centered in blockRuns) {
                float centerShift = (width - indent - GetLineWidth(blockRuns, centered)) / 2f;
                centered.Location = new System.Drawing.PointF(centered.Location.X + centerShift, centered.Location.Y);
            }
            break;
        // Runs with the same segment form one group and are moved together. The loop runs one step
        // past the end so the last group is processed.
        case EnumNameParser.TextAlignment.Right:
            int segment = 1;
            segmentRuns = new System.Collections.Generic.List<TextLayout.Run2>();
            for (index = 0; index <= blockRuns.Count; index++) {
                if (index == 0) {
                    segmentRuns.Add(blockRuns[index]);
                } else {
                    if (index == blockRuns.Count || segment != blockRuns[index].Segment) {
                        if (segmentRuns.Count > 0) {
                            float left = segmentRuns[0].Location.X;
                            float right = segmentRuns[segmentRuns.Count - 1].Location.X + segmentRuns[segmentRuns.Count - 1].Size.Width;
                            // The shift is the width minus the group's right edge plus its left
                            // edge. Right padding (when locked) and the settings' right margin are
                            // then subtracted from it.
                            shift = width - right + left;
                            if (state.IsLocked() && state.GetDisplay() != null) {
                                shift -= state.GetDisplay().GetPaddingRight();
                            }
                            if (state.GetSettings() != null) {
                                shift -= state.GetSettings().GetMarginRight();
                            }
                            foreach (TextLayout.Run2 shifted in segmentRuns) {
                                shifted.Location = new System.Drawing.PointF(shifted.Location.X + shift, shifted.Location.Y);
                            }
                            segmentRuns.Clear();
                        }
                        if (index < blockRuns.Count) {
                            segment = blockRuns[index].Segment;
                        }
                    }
                    if (index < blockRuns.Count) {
                        segmentRuns.Add(blockRuns[index]);
                    }
                }
            }
            break;
        case EnumNameParser.TextAlignment.Justify:
        case EnumNameParser.TextAlignment.JustifyAll:
            // Runs are collected into lines that end where the segment changes within a block, or
            // where the block and Y both change. Every completed line is justified, but the final
            // line is justified only for JustifyAll and otherwise passes through unchanged.
            justified = new System.Collections.Generic.List<TextLayout.Run2>();
            lineRuns = new System.Collections.Generic.List<TextLayout.Run2>();
            foreach (TextLayout.Run2 item in blockRuns) {
                if (lineRuns.Count == 0) {
                    lineRuns.Add(item);
                } else {
                    float lastY = lineRuns[lineRuns.Count - 1].Location.Y;
                    int lastSegment = lineRuns[lineRuns.Count - 1].Segment;
                    lastBlock = lineRuns[lineRuns.Count - 1].Block;
                    if (lastBlock == item.Block && lastSegment != item.Segment || lastBlock != item.Block && lastY != item.Location.Y) {
                        if (lastBlock == item.Block) {
                            Justify(width, lineRuns, justified);
                        } else {
                            foreach (TextLayout.Run2 kept in lineRuns) {
                                justified.Add(kept);
                            }
                        }
                        lineRuns.Clear();
                    }
                    lineRuns.Add(item);
                }
            }
            if (lineRuns.Count > 0) {
                if (alignment == EnumNameParser.TextAlignment.JustifyAll) {
                    Justify(width, lineRuns, justified);
                } else {
                    foreach (TextLayout.Run2 rest in lineRuns) {
                        justified.Add(rest);
                    }
                }
            }
            blockRuns = justified;
            break;
        }
        float middleOffset;
        // Middle centres the content in the box, shifting by half of height minus the smaller of
        // content height and height, for example (100 - 60) / 2 = 20, less half of each run's
        // strikeout offset. Bottom shifts by the full difference. Top and Default do not shift.
        if (verticalAlignment != EnumNameParser.VerticalAlignment2.Bottom) {
            if (verticalAlignment == EnumNameParser.VerticalAlignment2.Middle && height != 0f && !height.Equals(contentHeight)) {
                middleOffset = (height - System.Math.Min(contentHeight, height)) / 2f;
                foreach (TextLayout.Run2 middle in blockRuns) {
                    middle.Location = new System.Drawing.PointF(middle.Location.X, middle.Location.Y + middleOffset - PdfFontMeasure.GetStrikeoutOffset(middle.Font) / 2f);
                }
            }
        } else if (height != 0f && !height.Equals(contentHeight)) {
            offsetY = height - System.Math.Min(contentHeight, height);
        }
        // The settings' paragraph spacing is added once to the vertical shift, unscaled, unlike
        // the threefold spacing used between paragraphs during wrapping.
        if (state.GetSettings() != null) {
            offsetY += state.GetSettings().GetParagraphSpacing();
        }
        if (offsetX != 0f || offsetY != 0f) {
            foreach (TextLayout.Run2 moved in blockRuns) {
                moved.Location = new System.Drawing.PointF(moved.Location.X + offsetX, moved.Location.Y + offsetY);
            }
        }
        return blockRuns;
    }
    /// <summary>
    /// Splits each run on single spaces; consecutive spaces yield empty words. The width of one
    /// space is averaged over the runs to get the base word gap. If the line can absorb the
    /// difference, each word is emitted as per-character runs starting at the first run's X, and
    /// the spaces themselves are not emitted. Otherwise the original runs are copied to output
    /// unchanged.
    /// </summary>
    private static void Justify(float width, System.Collections.Generic.List<TextLayout.Run2> lineRuns, System.Collections.Generic.List<TextLayout.Run2> output) {
        int charIndex;
        TextLayout.Run2 run;
        System.Collections.Generic.List<string> words;
        float x;
        float totalWidth = 0f;
        words = new System.Collections.Generic.List<string>();
        int runIndex;
        float wordGap;
        int wordIndex;
        float spaceWidth;
        TextLayout.Run2 current;
        float extra;
        System.Collections.Generic.List<int> wordRuns;
        float wordWidth;
        string word;
        float charWidth;
        wordRuns = new System.Collections.Generic.List<int>();
        spaceWidth = 0f;
        for (runIndex = 0; runIndex < lineRuns.Count; runIndex++) {
            current = lineRuns[runIndex];
            spaceWidth += PdfFontMeasure.MeasureStringWidth(current.Font, StringDecoder2.GetString(1580706615));
            foreach (string part in current.Text.Split(' ', System.StringSplitOptions.None)) {
                words.Add(part);
                wordWidth = PdfFontMeasure.MeasureStringWidth(current.Font, part);
                totalWidth += wordWidth;
                wordRuns.Add(runIndex);
            }
        }
        if (lineRuns.Count > 0 && words.Count > 0) {
            x = lineRuns[0].Location.X;
            totalWidth += x;
            wordGap = spaceWidth / lineRuns.Count;
            // The extra gap is the unused width spread over the word count, with the starting X
            // counted as used. For example, a width of 200 with words totalling 150, 3 words and a
            // gap of 5 gives (200 - 160) / 3 ≈ 13.3, so the gap grows to about 18.3. A large
            // negative extra (at least half a gap) leaves the line as it was.
            extra = (width - (totalWidth + wordGap * (words.Count - 1))) / words.Count;
            if (!extra.Equals(0f) && extra > 0f || System.Math.Abs(extra) < wordGap / 2f) {
                wordGap += extra;
                for (wordIndex = 0; wordIndex < words.Count; wordIndex++) {
                    word = words[wordIndex];
                    run = lineRuns[wordRuns[wordIndex]];
                    for (charIndex = 0; charIndex < word.Length; charIndex++) {
                        char character = word[charIndex];
                        charWidth = PdfFontMeasure.MeasureStringWidth(run.Font, character.ToString());
                        // The new runs keep the source run's font, Y, block and style, but their
                        // Segment returns to the constructor default of 1.
                        output.Add(new TextLayout.Run2(character.ToString(), run.Font, new System.Drawing.PointF(x, run.Location.Y), new System.Drawing.SizeF(charWidth, run.Size.Height), run.Block, run.Alignment, run.VerticalAlignment, run.Color, run.Spacing));
                        x += charWidth;
                    }
                    x += wordGap;
                }
                return;
            }
        }
        foreach (TextLayout.Run2 unchanged in lineRuns) {
            output.Add(unchanged);
        }
    }
    /// <summary>
    /// Sums the widths of runs whose Y lies within half of the reference run's height from the
    /// reference's Y. With a height of 10, runs up to 5 above or below count as the same line.
    /// </summary>
    private static float GetLineWidth(System.Collections.Generic.List<TextLayout.Run2> blockRuns, TextLayout.Run2 reference) {
        if (blockRuns.Count == 0) {
            return 0f;
        }
        float width = 0f;
        float y = reference.Location.Y;
        float lineHeight = reference.Size.Height;
        foreach (TextLayout.Run2 run in blockRuns) {
            if (!(System.Math.Abs(run.Location.Y - y) > 0.5 * lineHeight)) {
                width += run.Size.Width;
            }
        }
        return width;
    }
    /// <summary>
    /// One placed piece of text. Location is mutable because alignment moves runs in place. Block
    /// is the paragraph number in Layout and 0 in LayoutItems. Size holds the measured width and
    /// the font height (or font size in LayoutItems).
    /// </summary>
    private sealed class Run2 {
        internal string Text;
        internal TextFont Font;
        internal System.Drawing.PointF Location;
        internal System.Drawing.SizeF Size;
        internal int Block;
        internal EnumNameParser.TextAlignment Alignment;
        internal EnumNameParser.VerticalAlignment2 VerticalAlignment;
        internal ColorValue9 Color;
        internal float Spacing;
        /// <summary>
        /// Defaults to 1. Only AddRun sets other values, so runs made by letter spreading or
        /// Justify all report segment 1.
        /// </summary>
        internal int Segment = 1;
        internal Run2(string text, TextFont font, System.Drawing.PointF location, System.Drawing.SizeF size, int block, EnumNameParser.TextAlignment alignment, EnumNameParser.VerticalAlignment2 verticalAlignment, ColorValue9 color, float spacing) {
            Text = text;
            Font = font;
            Location = location;
            Size = size;
            Block = block;
            Alignment = alignment;
            VerticalAlignment = verticalAlignment;
            Color = color;
            Spacing = spacing;
        }
    }
}
