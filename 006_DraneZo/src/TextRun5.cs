using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

///<summary>
///Shows a string of character codes glyph by glyph, resolving each code through the current font.
///</summary>
[Serializable]
internal class TextRun5 : FontSubsetter4
{
    /// <summary>
    /// Codes still to be drawn; null marks the instance that must first fetch its codes from the
    /// operand stack and set up the run.
    /// </summary>
    protected string text;
    /// <summary>
    /// Index of the code most recently passed to ProcessOpcode; starts at -1, so the first Process
    /// call moves to 0 without translating by a previous glyph.
    /// </summary>
    protected int charIndex;
    /// <summary>
    /// Holds the horizontal scale element of the text matrix, passed in as scaleX; used at the end
    /// of the run to scale the end point back into line-matrix space.
    /// </summary>
    protected double offsetX;
    /// <summary>
    /// Holds the vertical scale element of the text matrix, passed in as scaleY, used the same way
    /// as offsetX.
    /// </summary>
    protected double offsetY;
    /// <summary>
    /// Font type captured when the run was created; only 0 makes the run buffer into FontTable and
    /// finish through DrawSegments.
    /// </summary>
    protected int mode = -1;
    /// <summary>
    /// Constructor of class TextRun5
    /// </summary>
    public TextRun5() { }
    /// <summary>
    /// Constructor of class TextRun5
    /// </summary>
    public TextRun5(string glyphCodeChars, double newOriginX, double newOriginY, int sourceOperatorType, TextRunBuilder2 inlineMessageList)
    {
        text = glyphCodeChars;
        // -1 means no code has been processed yet, so the first Process call skips the advance
        // step.
        charIndex = -1;
        offsetX = newOriginX;
        offsetY = newOriginY;
        mode = sourceOperatorType;
        // The run builder is non-null only for font type 0; every buffered-run path tests
        // FontTable for null before using it.
        FontTable = inlineMessageList;
    }
    /// <summary>
    /// Constructor of class TextRun5
    /// </summary>
    public TextRun5(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }
    /// <summary>
    /// GetKindName
    /// </summary>
    public override string GetKindName() { return StringDecoder2.GetString(1580633946); }
    /// <summary>
    /// Process
    /// </summary>
    public override bool Process(ExecutionContext content)
    {
        // Returns true after reporting an error, after the whole-string path or once every code is
        // done; otherwise false.
        DrawingState state = content.GetCurrentScope();
        System.Drawing.PointF point;
        if ((text == null))
        {
            // Without a TextSegment2 operand there is no string to show, so an error is sent and
            // processing stops.
            if ((content.HasOperand(typeof(TextSegment2)) == false))
            {
                ProtocolMessage.SendError(content, new NameOnlyHandler());
                return true;
            }
            System.Nullable<System.Drawing.PointF> currentPoint = state.GetCurrentPoint();
            // Text cannot be placed without a current point; this reports an error instead of
            // reading a missing value.
            if ((currentPoint.HasValue == false))
            {
                ProtocolMessage.SendError(content, new BlankStringRule());
                return true;
            }
            point = currentPoint.Value;
            float originX = ((float)(point.X));
            point = currentPoint.Value;
            float originY = ((float)(point.Y));
            // The codes are read through PeekAbei from the top operand; the stack item itself is
            // removed only in the push branch below.
            string glyphCodes = content.PeekAbei().ToText();
            float[] fontMatrix = state.GetTextStyle().GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
            // Keeps the font matrix's four linear elements and puts the current point into the
            // translation, e.g. font matrix [0.001,0,0,0.001] at point (100,200) gives Elements
            // {0.001,0,0,0.001,100,200}, so scaleX and scaleY are both 0.001.
            System.Drawing.Drawing2D.Matrix textMatrix = new System.Drawing.Drawing2D.Matrix(fontMatrix[0], fontMatrix[1], fontMatrix[2], fontMatrix[3], originX, originY);
            float scaleX = textMatrix.Elements[0];
            float scaleY = textMatrix.Elements[3];
            int fontType = state.GetTextStyle().GetInt(StringDecoder2.GetString(1580472787));
            // For font type 42 with the state flag set, the font is loaded once here; clearing the
            // flag keeps later strings from loading it again.
            if (((fontType == 42) && state.GetTextStyle().GetState()))
            {
                // The name is read before LoadFont and written back after it, so the style ends
                // with the same name it had before the load.
                string fontName = state.GetTextStyle().GetName(StringDecoder2.GetString(1580571882));
                FontSubsetter4.LoadFont(((FontDictionary)(state.GetTextStyle())), content);
                state.GetTextStyle().SetState(false);
                state.GetTextStyle().SetName(fontName);
            }
            // Types 0, 2 and 3 always step code by code, as does any font lacking the entry that
            // the whole-string branch below needs; types 1 and 42 with that entry are drawn at
            // once.
            bool pushOperator = ((fontType == 0) || ((fontType == 2) || ((fontType == 3) || ((state.GetTextStyle().GetValue(StringDecoder2.GetString(1580211350)) != null) == false))));
            if (pushOperator)
            {
                TextRunBuilder2 runBuilder = null;
                // Only type 0 collects glyphs into a run builder, starting at the current point
                // with the new text matrix.
                if ((fontType == 0))
                {
                    runBuilder = new TextRunBuilder2(originX, originY, textMatrix);
                }
                // The last value-stack item is swapped for a run instance carrying the codes, the
                // two scale values and the font type, which the caller then processes one code at
                // a time.
                content.GetValueStackView().RemoveLast();
                ((ObjectArrayList)(content.GetValueStackView())).Append(new TextRun5(glyphCodes, scaleX, scaleY, fontType, runBuilder));
            }
            // The state saved here is restored by the run when it finishes, or by PopTimestamp in
            // the whole-string branch below.
            content.SaveState();
            state.SetTextMatrix(textMatrix);
            if (((((fontType == 1) || (fontType == 42)) && (state.GetTextStyle().GetValue(StringDecoder2.GetString(1580211350)) != null))))
            {
                FontReference fontRef = ((StateOperator)(state.GetTextStyle().GetValue(StringDecoder2.GetString(1580211350)))).GetState();
                ProtocolMessage flags = state.GetTextStyle().GetValue(StringDecoder2.GetString(1580212074));
                // When the flags entry reports locked, MeasureText names glyphs by the decimal
                // value of each code instead of through the encoding.
                bool bugBit7 = false;
                if ((flags != null))
                {
                    bugBit7 = ((PageFlags)flags).GetIsLocked();
                }
                // MeasureText returns the string of glyph delimiters and a rectangle whose width
                // and height are the summed advances and baselines.
                object[] measured = MeasureText(state.GetTextStyle(), bugBit7, glyphCodes, content.IsDebug());
                glyphCodes = ((string)(measured[0]));
                System.Drawing.RectangleF textBounds = ((System.Drawing.RectangleF)(measured[1]));
                // The fill area is as wide as the measured text and as tall as the font
                // reference's vertical scale, starting at the current point.
                System.Drawing.RectangleF fillArea = new System.Drawing.RectangleF(originX, originY, textBounds.Width, fontRef.GetVerticalScale());
                state.FillRectTexture(fillArea, content);
                state.DrawText(((CodeRange)(null)), glyphCodes, 0f, 0f, content);
                // Moving by the measured extent leaves the current point at the end of the text
                // inside the saved state, which is read before that state is popped.
                state.Translate(textBounds.Width, textBounds.Height);
                currentPoint = state.GetCurrentPoint();
                System.Drawing.PointF endPoint = currentPoint.Value;
                content.PopTimestamp();
                currentPoint = content.GetCurrentScope().GetCurrentPoint();
                System.Drawing.PointF restoredPoint = currentPoint.Value;
                // The line matrix is moved by the restored point minus the end point scaled, e.g.
                // restored (100,200), end (5000,0), scale 0.001 gives an offset of (95,200).
                content.GetCurrentScope().GetLineMatrix().Offset((restoredPoint.X - (endPoint.X * scaleX)), (restoredPoint.Y - (endPoint.Y * scaleY)));
                return true;
            }
            return false;
        }
        // Before each code after the first, the point moves by the last glyph's advance and
        // baseline, taken from GlyphTable as ExecuteOpcode or DrawGlyph left it; zero metrics mean
        // no move.
        if (((((charIndex >= 0) && (GlyphTable != null)) && ((GlyphTable.Advance > 0) || (GlyphTable.Baseline > 0)))))
        {
            double boundDelta = 0;
            // If the glyph's text contains either of the two decoded strings, half the advance is
            // added, e.g. advance 500 moves the point by 750.
            if ((GlyphTable.GetText().Contains(StringDecoder2.GetString(1580566471)) || GlyphTable.GetText().Contains(StringDecoder2.GetString(1580565694))))
            {
                boundDelta = (GlyphTable.Advance / 2);
            }
            state.Translate((GlyphTable.Advance + boundDelta), GlyphTable.Baseline);
        }
        charIndex++;
        // Passing the last index ends the run; the advance of the last glyph has already been
        // applied above.
        if ((charIndex >= text.Length))
        {
            // FinishRun closes the run still open in the builder before the runs are counted.
            if ((((mode == 0) && (FontTable.GetRuns() != null))))
            {
                FontTable.FinishRun();
            }
            if ((((mode == 0) && (FontTable.GetRuns() != null) && (FontTable.GetRuns().Count > 0))))
            {
                DrawSegments(content, mode);
                // Clearing FontTable keeps the drawn runs from being drawn again by this instance.
                FontTable = null;
            }
            else
            {
                // Without buffered runs the end point is turned into a line-matrix offset as in
                // the whole-string path, using the scales stored in offsetX and offsetY.
                System.Nullable<System.Drawing.PointF> position = state.GetCurrentPoint();
                System.Drawing.PointF endPoint = position.Value;
                content.PopTimestamp();
                position = content.GetCurrentScope().GetCurrentPoint();
                System.Drawing.PointF restoredPoint = position.Value;
                content.GetCurrentScope().GetLineMatrix().Offset(((float)((restoredPoint.X - (endPoint.X * offsetX)))), ((float)((restoredPoint.Y - (endPoint.Y * offsetY)))));
            }
            return true;
        }
        // Each char of the string is one code in the range 0 to 65535; multi-byte codes are put
        // together later by mapping mode 9.
        int charCode = text[charIndex];
        ProcessOpcode(content, charCode);
        return false;
    }

    /// <summary>
    /// Returns the cached glyph entry for the given name, creating the glyph table and the entry when they are missing.
    /// </summary>
    protected internal virtual TextItem GetOrAddGlyph(ConfigTable content, StringLiteral baseFontRef, bool debug)
    {
        // The glyph child table is created on first use with the debug flag, so the lookup below
        // never runs on a missing table.
        ConfigTable glyphTable = content.GetChildTable(StringDecoder2.GetString(1580228849));
        if ((glyphTable == null))
        {
            glyphTable = new ConfigTable(debug);
            content.SetEntry(StringDecoder2.GetString(1580228849), glyphTable);
        }
        // Entries here are keyed by glyph name; a name seen for the first time gets a new TextItem
        // with a zero character.
        TextItem glyph = ((TextItem)(glyphTable.GetValue(baseFontRef)));
        if ((glyph == null))
        {
            glyph = new TextItem(baseFontRef.GetText(), '\0');
            glyphTable.SetEntry(baseFontRef, glyph);
        }
        // The chosen entry is also written under a fixed key of the style, so the style always
        // points at the entry looked up last.
        content.SetEntry(StringDecoder2.GetString(1580233697), glyph);
        return glyph;
    }

    /// <summary>
    /// Returns a dictionary entry for the glyph specified.
    /// </summary>
    protected internal virtual TextItem GetOrAddFontGlyph(ConfigTable content, StringLiteral baseFontRef, int charCode, bool debug)
    {
        // Same lazy creation of the glyph child table as in GetOrAddGlyph, but entries are keyed
        // by code rather than by name.
        ConfigTable glyphTable = content.GetChildTable(StringDecoder2.GetString(1580228849));
        if ((glyphTable == null))
        {
            glyphTable = new ConfigTable(debug);
            content.SetEntry(StringDecoder2.GetString(1580228849), glyphTable);
        }
        TextItem glyph = ((TextItem)(glyphTable.GetValue(charCode)));
        if ((glyph == null))
        {
            // The font name for a new FontGlyph comes from FindName, falling back to GetName on a
            // second key when that returns null.
            string fontName = content.FindName(StringDecoder2.GetString(1580571882));
            if ((fontName == null))
            {
                fontName = content.GetName(StringDecoder2.GetString(1580212172));
            }
            // The new entry keeps the name, the code and the font name, and is stored under an
            // IntegerValue6 built from the code.
            glyph = new FontGlyph(baseFontRef.GetText(), charCode, fontName);
            glyphTable.SetEntry(new IntegerValue6(charCode), glyph);
        }
        content.SetEntry(StringDecoder2.GetString(1580233697), glyph);
        return glyph;
    }

    /// <summary>
    /// Returns a dictionary entry for the glyph specified, or throws an exception if it is not already defined.
    /// </summary>
    protected internal virtual TextItem GetExistingGlyph(ConfigTable content, int charCode, bool debug)
    {
        // The table is created if missing, but this method never adds an entry: a code with no
        // entry ends in an InvalidOperationException naming the code and the font name.
        ConfigTable glyphTable = content.GetChildTable(StringDecoder2.GetString(1580228849));
        if ((glyphTable == null))
        {
            glyphTable = new ConfigTable(debug);
            content.SetEntry(StringDecoder2.GetString(1580228849), glyphTable);
        }
        TextItem glyph = ((TextItem)(glyphTable.GetValue(charCode)));
        if ((glyph == null))
        {
            throw new System.InvalidOperationException((string.Format(StringDecoder2.GetString(1581231832), charCode, content.GetName(StringDecoder2.GetString(1580571882)))));
        }
        return glyph;
    }

    /// <summary>
    /// Updates the resource dictionary to store the calculated bound for a specific glyph.
    /// </summary>
    protected internal virtual void StoreGlyphBounds(ConfigTable content, TextItem bound)
    {
        // The glyph child table is used without a null check, so one of the GetOrAdd methods must
        // already have created it.
        ConfigTable glyphTable = content.GetChildTable(StringDecoder2.GetString(1580228849));
        // The bounds entry is filed under its own text and also made the style's last-looked-up
        // entry.
        glyphTable.SetEntry(bound.GetText(), bound);
        content.SetEntry(StringDecoder2.GetString(1580233697), bound);
    }

    /// <summary>
    /// Draws the glyph to the page.
    /// </summary>
    protected internal virtual void ProcessOpcode(ExecutionContext content, int charCode)
    {
        // A null name makes ExecuteOpcode derive the glyph name from the font type and encoding.
        this.ProcessOpcodeToken(content, charCode, null);
    }

    /// <summary>
    /// Draws the glyph to the page.
    /// </summary>
    protected internal virtual void ProcessOpcodeToken(ExecutionContext content, int charCode, StringLiteral zero)
    {
        DrawingState state = content.GetCurrentScope();
        ConfigTable textStyle = state.GetTextStyle();
        // The style of the current scope is passed along, so nested calls for descendants can pass
        // a different table in its place.
        ExecuteOpcode(content, state, textStyle, charCode, zero);
    }

    /// <summary>
    /// Draws the glyph to the page.
    /// </summary>
    protected internal virtual void ExecuteOpcode(ExecutionContext content, DrawingState gs, ConfigTable content2, int charCode, StringLiteral zero)
    {
        int fontType = content2.GetInt(StringDecoder2.GetString(1580472787));
        ArrayNode encoding = content2.GetNode(StringDecoder2.GetString(1580571784));
        ProtocolMessage flags = content2.GetValue(StringDecoder2.GetString(1580212074));
        // useCodes mirrors the flags entry's locked state and only matters for font type 42.
        bool useCodes = false;
        if ((flags != null))
        {
            useCodes = ((PageFlags)flags).GetIsLocked();
        }
        // A name passed by the caller wins; otherwise type 0 uses a fixed name, type 42 with
        // useCodes the decimal code (65 gives "65"), type 32 none, and every other type the
        // encoding's entry for the code.
        if ((zero == null))
        {
            if ((fontType == 0))
            {
                zero = new StringLiteral(StringDecoder2.GetString(1580668227));
            }
            else if (((fontType == 42) && useCodes))
            {
                zero = new StringLiteral(charCode.ToString());
            }
            else if ((fontType != 32))
            {
                zero = encoding.GetText(charCode);
            }
        }
        // Type 32 needs an entry that already exists, type 3 gets a per-code FontGlyph, and all
        // others a per-name TextItem; the result becomes GlyphTable and supplies the next advance.
        if ((fontType == 32))
        {
            GlyphTable = GetExistingGlyph(content2, charCode, content.IsDebug());
        }
        else if ((fontType == 3))
        {
            GlyphTable = GetOrAddFontGlyph(content2, zero, charCode, content.IsDebug());
        }
        else
        {
            GlyphTable = GetOrAddGlyph(content2, zero, content.IsDebug());
        }
        // Type 0 is a parent font: its mapping-mode integer decides how codes pick a descendant
        // from the descendants array, and the code is then handled again against that descendant.
        switch (fontType) {
            case 0:
                ArrayNode descendants;
                descendants = content2.GetNode(StringDecoder2.GetString(1580233662));
                ConfigTable descendant;
                descendant = content2.GetChildTable(StringDecoder2.GetString(1580233674));
                int mapType;
                mapType = content2.GetInt(StringDecoder2.GetString(1580233641));
                int selector = mapType;
                switch (selector) {
                    case 2:
                        // Mode 2 reads codes in pairs: a code with no descendant or with the flag
                        // set selects a descendant, and the next code is drawn with it. E.g. codes
                        // 3, 65, 4, 66: 3 selects index 3 with the flag reset to false, 65 is
                        // drawn and sets the flag, 4 selects index 4, 66 is drawn.
                        if (((descendant == null) || content2.GetBool(StringDecoder2.GetString(1580233687))))
                        {
                            descendant = ResolveDescendant(charCode, content2, encoding, descendants, content);
                            // Each resolved descendant keeps a link back to its parent under a
                            // fixed key.
                            descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                        }
                        else
                        {
                            ApplyFontMatrix(descendant, gs);
                            ExecuteOpcode(content, gs, descendant, charCode, null);
                            content2.SetEntry(StringDecoder2.GetString(1580233687), true);
                        }
                        break;
                    case 3:
                        // Mode 3 starts at descendant index 0; the escape code sets the flag and
                        // the next code chooses the descendant, e.g. with escape E, the codes E,
                        // 2, 65 draw 65 with descendant 2.
                        if ((descendant == null))
                        {
                            descendant = ResolveDescendant(0, content2, encoding, descendants, content);
                            descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                        }
                        if (content2.GetBool(StringDecoder2.GetString(1580233687)))
                        {
                            // ResolveDescendant resets the flag to false, so only the single code
                            // right after the escape acts as a selector.
                            descendant = ResolveDescendant(charCode, content2, encoding, descendants, content);
                            ApplyFontMatrix(descendant, gs);
                        }
                        else if ((charCode == content2.GetInt(StringDecoder2.GetString(1580233289))))
                        {
                            content2.SetEntry(StringDecoder2.GetString(1580233687), true);
                        }
                        else
                        {
                            ExecuteOpcode(content, gs, descendant, charCode, null);
                        }
                        break;
                    case 4:
                        // Mode 4 splits each code: bit 7 picks descendant 0 or 1 and the low seven
                        // bits are drawn, e.g. 193 picks index 1 and draws 65.
                        descendant = ResolveDescendant(((charCode >> 7) & 1), content2, encoding, descendants, content);
                        descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                        ExecuteOpcode(content, gs, descendant, charCode & 127, null);
                        break;
                    case 5:
                        // Mode 5 uses two codes per glyph: the first, doubled, is kept as the
                        // offset; the second adds its bit 7 to pick the descendant and has its low
                        // seven bits drawn, e.g. 3 then 133 gives index 7 and draws 5.
                        if ((content2.GetBool(StringDecoder2.GetString(1580233687)) == false))
                        {
                            content2.SetEntry(StringDecoder2.GetString(1580233613), (charCode << 1));
                            content2.SetEntry(StringDecoder2.GetString(1580233687), true);
                        }
                        else
                        {
                            fontType = content2.GetInt(StringDecoder2.GetString(1580233613));
                            fontType += ((charCode >> 7) & 1);
                            // ResolveDescendant resets the flag and the offset, so the following
                            // code starts a new pair.
                            descendant = ResolveDescendant(fontType, content2, encoding, descendants, content);
                            descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                            ExecuteOpcode(content, gs, descendant, charCode & 127, null);
                        }
                        break;
                    case 6:
                        // Mode 6 maps codes through a range table that is built once from the
                        // font's range data, sized by the descendant count, and cached in the
                        // font.
                        if ((content2.GetValue(StringDecoder2.GetString(1580233674)) == null))
                        {
                            ProtocolMessage rangeEntry = content2.GetValue(StringDecoder2.GetString(1581231770));
                            if ((rangeEntry == null))
                            {
                                TextSegment2 rangeData = ((TextSegment2)(content2.GetValue(StringDecoder2.GetString(1581231780))));
                                ValueRangeTable newTable = new ValueRangeTable(rangeData, descendants.Count());
                                content2.SetEntry(StringDecoder2.GetString(1581231770), newTable);
                                rangeEntry = newTable;
                            }
                            ValueRangeTable rangeTable = ((ValueRangeTable)(rangeEntry));
                            // FindRange returns the mapped code first and the descendant index
                            // second.
                            object[] found = rangeTable.FindRange(charCode);
                            fontType = ((int)(found[1]));
                            charCode = ((int)(found[0]));
                            descendant = ResolveDescendant(fontType, content2, encoding, descendants, content);
                            descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                        }
                        else
                        {
                            // Once ResolveDescendant has stored a descendant, later codes take
                            // this branch and are passed through unchanged to that descendant.
                            descendant = content2.GetChildTable(StringDecoder2.GetString(1580233674));
                        }
                        ExecuteOpcode(content, gs, descendant, charCode, null);
                        break;
                    case 7:
                        // Mode 7 starts at descendant 0 and, like mode 3, uses the escape code to
                        // switch descendants.
                        if ((descendant == null))
                        {
                            descendant = ResolveDescendant(0, content2, encoding, descendants, content);
                            descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                        }
                        if (content2.GetBool(StringDecoder2.GetString(1580233687)))
                        {
                            if ((charCode == content2.GetInt(StringDecoder2.GetString(1580233289))))
                            {
                                // In mode 7, the escape code followed by the escape code sets an
                                // offset of 256 on the font. Any other code after the escape
                                // is shifted by the offset and selects the descendant.
                                content2.SetEntry(StringDecoder2.GetString(1580233613), 256);
                            }
                            else
                            {
                                // With the offset set by a doubled escape, e.g. escape, escape, 5,
                                // the descendant index is 5 + 256 = 261; a single escape followed
                                // by 5 selects 5.
                                charCode += content2.GetInt(StringDecoder2.GetString(1580233613));
                                descendant = ResolveDescendant(charCode, content2, encoding, descendants, content);
                                descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                            }
                        }
                        else if ((charCode == content2.GetInt(StringDecoder2.GetString(1580233289))))
                        {
                            // An escape code seen while the flag is clear only sets the flag;
                            // nothing is drawn for it.
                            content2.SetEntry(StringDecoder2.GetString(1580233687), true);
                        }
                        else
                        {
                            ExecuteOpcode(content, gs, descendant, charCode, null);
                        }
                        break;
                    case 8:
                        if ((descendant == null))
                        {
                            descendant = ResolveDescendant(0, content2, encoding, descendants, content);
                            descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                            // The two switch codes default to 15 and 14 unless the font already
                            // has entries for them, and are written only when the first descendant
                            // is set up.
                            if ((content2.GetValue(StringDecoder2.GetString(1580233224)) == null))
                            {
                                content2.SetEntry(StringDecoder2.GetString(1580233224), 15);
                            }
                            if ((content2.GetValue(StringDecoder2.GetString(1580233246)) == null))
                            {
                                content2.SetEntry(StringDecoder2.GetString(1580233246), 14);
                            }
                        }
                        // In mode 8 a code equal to the first switch value selects descendant 0,
                        // one equal to the second selects descendant 1, and any other code is
                        // drawn with the current descendant.
                        if ((charCode == content2.GetInt(StringDecoder2.GetString(1580233224))))
                        {
                            descendant = ResolveDescendant(0, content2, encoding, descendants, content);
                            descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                        }
                        else if ((charCode == content2.GetInt(StringDecoder2.GetString(1580233246))))
                        {
                            descendant = ResolveDescendant(1, content2, encoding, descendants, content);
                            descendant.SetEntry(StringDecoder2.GetString(1580233631), content2);
                        }
                        else
                        {
                            ExecuteOpcode(content, gs, descendant, charCode, null);
                        }
                        break;
                    case 9:
                        ProtocolMessage pending;
                        // Mode 9 builds multi-byte codes: the pending entry holds the bytes of an
                        // unfinished code, the active-range entry the last chosen descendant
                        // index, and the cmap classifies each byte sequence.
                        pending = content2.GetValue(StringDecoder2.GetString(1580233270));
                        ProtocolMessage activeRange;
                        activeRange = content2.GetValue(StringDecoder2.GetString(1580233410));
                        ProtocolMessage cmap = content2.GetChildTable(StringDecoder2.GetString(1580233263)).GetValue(StringDecoder2.GetString(1580233248));
                        int code = charCode;
                        int length = 1;
                        if ((pending != null))
                        {
                            ArrayNode pendingBytes = ((ArrayNode)(pending));
                            int firstByte = pendingBytes.GetInt(0);
                            // A single pending zero is the marker stored at the end of the text;
                            // the current code is then tried alone at length 2.
                            if (((pendingBytes.Length == 1) && (firstByte == 0)))
                            {
                                length = 2;
                                code = charCode;
                            }
                            else if ((pendingBytes.Length == 1))
                            {
                                // BitConverter uses the machine's byte order; on a little-endian
                                // machine a pending byte 0x12 and code 0x34 form 0x3412.
                                code = System.BitConverter.ToUInt16(new byte[] { ((byte)(pendingBytes.GetInt(0))), ((byte)(charCode)) }, 0);
                                length = 2;
                            }
                            else if ((pendingBytes.Length == 2))
                            {
                                // Two pending bytes get a zero in front so that four bytes can be
                                // read as one 32-bit value of length 4.
                                code = (int)System.BitConverter.ToUInt32(new byte[] { ((byte)(0)), ((byte)(pendingBytes.GetInt(0))), ((byte)(pendingBytes.GetInt(1))), ((byte)(charCode)) }, 0);
                                length = 4;
                            }
                            else
                            {
                                code = (int)System.BitConverter.ToUInt32(new byte[] { ((byte)(pendingBytes.GetInt(0))), ((byte)(pendingBytes.GetInt(1))), ((byte)(pendingBytes.GetInt(2))), ((byte)(charCode)) }, 0);
                                length = 4;
                            }
                            SegmentedText2.MatchKind match = ((SegmentedText2)(cmap)).Classify(code, length);
                            // The saved array puts the newest byte first, ahead of the earlier
                            // ones.
                            int[] previous = pendingBytes.ToIntArray();
                            int[] codes = new int[(previous.Length + 1)];
                            System.Array.Copy(((System.Array)(previous)), 0, ((System.Array)(codes)), 1, previous.Length);
                            codes[0] = charCode;
                            if (match.Equals(SegmentedText2.MatchKind.Partial))
                            {
                                // A Partial match that has already reached the cmap's depth cannot
                                // grow, so the notdef glyph is drawn; a shorter one is kept for
                                // the next code.
                                if (((pendingBytes.Length + 1) >= ((SegmentedText2)(cmap)).Depth))
                                {
                                    DrawNotdef(content, gs, activeRange, content2, descendant, encoding, descendants);
                                }
                                else
                                {
                                    StoreCodeBytes(codes, content, content2);
                                }
                            }
                            else if (match.Equals(SegmentedText2.MatchKind.Pending))
                            {
                                StoreCodeBytes(codes, content, content2);
                            }
                            else
                            {
                                // A Complete match, or any other result, is decoded to a
                                // descendant and a glyph.
                                DecodeAndDraw(content, gs, ((SegmentedText2)(cmap)), code, length, codes, activeRange, content2, descendant, encoding, descendants);
                            }
                            return;
                        }
                        else
                        {
                            int[] codes = new int[] { charCode };
                            SegmentedText2.MatchKind match = ((SegmentedText2)(cmap)).Classify(code, 1);
                            if (match.Equals(SegmentedText2.MatchKind.Partial))
                            {
                                // With depth 1 a single byte can never be extended, so a Partial
                                // match draws notdef at once.
                                if ((((SegmentedText2)(cmap)).Depth == 1))
                                {
                                    DrawNotdef(content, gs, activeRange, content2, descendant, encoding, descendants);
                                }
                                else
                                {
                                    StoreCodeBytes(codes, content, content2);
                                }
                            }
                            else if (match.Equals(SegmentedText2.MatchKind.Pending))
                            {
                                // On the last code of the text no further byte can arrive: a [0]
                                // marker is stored and the code handled again, taking the
                                // pending-zero path with length 2.
                                if ((charIndex == (text.Length - 1)))
                                {
                                    codes = new int[1];
                                    StoreCodeBytes(codes, content, content2);
                                    ExecuteOpcode(content, gs, content2, charCode, null);
                                }
                                else
                                {
                                    StoreCodeBytes(codes, content, content2);
                                }
                            }
                            else
                            {
                                DecodeAndDraw(content, gs, ((SegmentedText2)(cmap)), code, length, codes, activeRange, content2, descendant, encoding, descendants);
                            }
                            return;
                        }
                    default:
                        // An unknown mapping mode writes a message with the mode to standard error
                        // and draws nothing.
                        System.Console.Error.WriteLine((StringDecoder2.GetString(1580233453) + (content2.GetInt(StringDecoder2.GetString(1580233641)).ToString() + StringDecoder2.GetString(1580233348))));
                        break;
                }
                break;
            case 1:
            case 42:
                ConfigTable metrics;
                // Types 1 and 42 look up the glyph by name in a child table; when the name is
                // missing, the fixed name also used for notdef is tried.
                metrics = content2.GetChildTable(StringDecoder2.GetString(1580572541));
                ProtocolMessage dictKey;
                dictKey = metrics.GetValue(zero);
                if ((dictKey == null))
                {
                    dictKey = metrics.GetValue(StringDecoder2.GetString(1580668227));
                }
                if ((dictKey is TextItem))
                {
                    TextItem bounds;
                    bounds = ((TextItem)(dictKey));
                    bounds.IncrementHitCount();
                    // With a run builder, TransformedShape glyphs are collected for DrawSegments
                    // instead of being drawn now.
                    if ((FontTable != null && dictKey is TransformedShape))
                    {
                        FontTable.AppendGlyph(((TransformedShape)(bounds)));
                    }
                    else
                    {
                        DrawGlyph(content, gs, bounds, content2);
                    }
                    RemoveLinks(content2);
                }
                else if ((dictKey is ArrayNode))
                {
                    // A procedure entry is scheduled rather than run: the root binding, the font
                    // and the name go on the operand stack, then a PayloadAction and the procedure
                    // on the value stack.
                    content.PushOperand(content.GetBindingTable().GetRoot());
                    content.PushOperand(content2);
                    content.PushOperand(zero);
                    ((ObjectArrayList)(content.GetValueStackView())).Append(new PayloadAction(content2));
                    ((ObjectArrayList)(content.GetValueStackView())).Append(dictKey);
                }
                else if ((dictKey is TextSegment2))
                {
                    CharStringInterpreter administrator;
                    administrator = new CharStringInterpreter(content.GetBindingTable().GetRoot(), content.IsDebug(), content2, content);
                    try
                    {
                        TextItem type3Glyph;
                        // A glyph built by CharStringInterpreter is cached under its name, so the
                        // next use of that name takes the TextItem branch.
                        type3Glyph = administrator.BuildGlyph(((TextSegment2)(dictKey)), zero.GetText());
                        type3Glyph.IncrementHitCount();
                        metrics.SetEntry(zero, type3Glyph);
                        DrawGlyph(content, gs, type3Glyph, content2);
                    }
                    catch (System.IO.IOException)
                    {
                        // An IOException while building the glyph is written to standard error and
                        // the glyph is skipped.
                        System.Console.Error.WriteLine((StringDecoder2.GetString(1580233364) + (zero + StringDecoder2.GetString(1580205516))));
                    }
                    RemoveLinks(content2);
                }
                else
                {
                    // Entries of any other kind are written to standard error and nothing is
                    // drawn.
                    System.Console.Error.WriteLine((StringDecoder2.GetString(1580236111) + dictKey));
                }
                break;
            case 3:
                ConfigTable procTable;
                procTable = content2.GetChildTable(StringDecoder2.GetString(1580572541));
                FontGlyph fontGlyph;
                fontGlyph = ((FontGlyph)(procTable.GetValue(charCode)));
                // Type 3 glyphs already in the table with an image or a path are drawn directly,
                // inside their own saved state.
                if (((fontGlyph != null) && (fontGlyph.HasImage() || (fontGlyph.GetPath() != null))))
                {
                    fontGlyph.IncrementHitCount();
                    GlyphTable = fontGlyph;
                    content.SaveState();
                    if (fontGlyph.HasImage())
                    {
                        content.GetCurrentScope().DrawSymbol(fontGlyph.GetCode(), fontGlyph.GetLabel(), fontGlyph.GetImage(), fontGlyph.GetTransform());
                    }
                    else if ((fontGlyph.GetPath() != null))
                    {
                        content.GetCurrentScope().FillPathShape(fontGlyph.GetPath());
                    }
                    content.PopTimestamp();
                    RemoveLinks(content2);
                }
                else
                {
                    ArrayNode procedure;
                    // When the first procedure entry exists it gets the font and the glyph name;
                    // otherwise the second one gets the font and the code.
                    procedure = content2.GetNode(StringDecoder2.GetString(1580236123));
                    if ((procedure != null))
                    {
                        content.PushOperand(content2);
                        content.PushOperand(zero);
                    }
                    else
                    {
                        procedure = content2.GetNode(StringDecoder2.GetString(1580236138));
                        content.PushOperand(content2);
                        content.PushOperand(charCode);
                    }
                    ((ObjectArrayList)(content.GetValueStackView())).Append(new PayloadAction(content2));
                    ((ObjectArrayList)(content.GetValueStackView())).Append(new ApplyOperation());
                    ((ObjectArrayList)(content.GetValueStackView())).Append(procedure);
                    ((ObjectArrayList)(content.GetValueStackView())).Append(new ExecutableItem());
                    // With the host flag set, the FontGlyph made by GetOrAddFontGlyph is marked
                    // pending and cached by code for later calls.
                    if ((content.IsHostFlagY()))
                    {
                        fontGlyph = ((FontGlyph)(GlyphTable));
                        fontGlyph.IncrementHitCount();
                        content.GetCurrentScope().SetPendingObject(fontGlyph);
                        procTable.SetEntry(new IntegerValue6(charCode), fontGlyph);
                    }
                }
                break;
            case 32:
                ConfigTable symbolTable;
                symbolTable = content2.GetChildTable(StringDecoder2.GetString(1580572541));
                SymbolItem symbol;
                symbol = ((SymbolItem)(symbolTable.GetValue(charCode)));
                // Type 32 draws a cached symbol directly only when the host flag is set and the
                // symbol has an image.
                if ((((content.IsHostFlagY() && (symbol != null)) && (symbol.GetImage() != null))))
                {
                    symbol.IncrementHitCount();
                    content.GetCurrentScope().DrawSymbol(symbol.GetCharCode(), symbol.GetLabel(), symbol.GetImage(), symbol.GetTransform());
                }
                else
                {
                    // Otherwise the entry from GetExistingGlyph becomes the pending object and its
                    // style array is pushed for execution, then cached by code.
                    symbol = ((SymbolItem)(GlyphTable));
                    symbol.IncrementHitCount();
                    content.GetCurrentScope().SetPendingObject(symbol);
                    ArrayNode glyphs = symbol.GetStyle();
                    ((ObjectArrayList)(content.GetValueStackView())).Append(glyphs);
                    symbolTable.SetEntry(new IntegerValue6(charCode), symbol);
                }
                break;
            default:
                // For an unknown font type the last value-stack item is dropped and an error is
                // reported.
                content.GetValueStackView().RemoveLast();
                ProtocolMessage.SendError(content, new LabelledType());
                break;
        }
    }

    /// <summary>
    /// Keeps the bytes of an unfinished mode 9 code in the parent font until the next code arrives.
    /// </summary>
    private void StoreCodeBytes(int[] charCodes, ExecutionContext content, ConfigTable resources)
    {
        ArrayNode codeArray = new ArrayNode(charCodes, content.IsDebug());
        resources.SetEntry(StringDecoder2.GetString(1580233270), codeArray);
    }

    /// <summary>
    /// When no range is active or it is not 0, descendant 0 is selected and recorded; otherwise the
    /// current descendant is only registered with the run builder if the builder has no font yet.
    /// </summary>
    private void DrawNotdef(ExecutionContext content, DrawingState gs, ProtocolMessage ativeByte, ConfigTable custDifs, ConfigTable resources, ArrayNode getEnc, ArrayNode getDif)
    {
        if (((ativeByte == null)
                    || ((IntegerValue6)ativeByte).GetIntValue() != 0))
        {
            resources = SelectDescendant(custDifs, 0, getEnc, getDif, gs, content);
        }
        else if ((((FontTable != null)
                    && (FontTable.GetCurrentFont() == null))))
        {
            RegisterFont(resources);
        }
        // The notdef glyph is drawn by name with code -1, and the pending bytes are cleared so the
        // next code starts fresh.
        ExecuteOpcode(content, gs, resources, -1, new StringLiteral(StringDecoder2.GetString(1580668227)));
        custDifs.RemoveEntry(new StringLiteral(StringDecoder2.GetString(1580233270)));
    }

    private void DecodeAndDraw(ExecutionContext content, DrawingState gs, SegmentedText2 valEnc, int valSrcInt, int valSrcLen, int[] valCharCodes, ProtocolMessage nativeByte, ConfigTable custDifs, ConfigTable resources, ArrayNode getEnc, ArrayNode getDif)
    {
        // FindSegment returns the descendant range (or -1 when no segment matches) first and the
        // decoded name or code second.
        object[] valDecArray = valEnc.FindSegment(valSrcInt, valSrcLen);
        int charCode = ((int)(valDecArray[0]));
        if ((charCode == -1))
        {
            // An unmatched two-byte code falls back to the two bytes taken one at a time in input
            // order, each decoded when Complete on its own and drawn as notdef otherwise.
            if ((valCharCodes.Length == 2))
            {
                SegmentedText2.MatchKind isValid1 = valEnc.Classify(valCharCodes[1], 1);
                if ((isValid1.Equals(SegmentedText2.MatchKind.Complete) == false))
                {
                    DrawNotdef(content, gs, nativeByte, custDifs, resources, getEnc, getDif);
                }
                else
                {
                    DecodeAndDraw(content, gs, valEnc, valCharCodes[1], 1, new int[] { valCharCodes[1] }, nativeByte, custDifs, resources, getEnc, getDif);
                }
                SegmentedText2.MatchKind isValid2 = valEnc.Classify(valCharCodes[0], 1);
                if ((isValid2.Equals(SegmentedText2.MatchKind.Complete) == false))
                {
                    DrawNotdef(content, gs, nativeByte, custDifs, resources, getEnc, getDif);
                }
                else
                {
                    DecodeAndDraw(content, gs, valEnc, valCharCodes[0], 1, new int[] { valCharCodes[0] }, nativeByte, custDifs, resources, getEnc, getDif);
                }
            }
            else
            {
                // Unmatched codes of any other length are stored again as pending bytes.
                StoreCodeBytes(valCharCodes, content, custDifs);
            }
        }
        else
        {
            // A range other than the active one selects and records a new descendant; the same
            // range only makes sure the builder has a font.
            if ((((nativeByte == null)
                        || !(((IntegerValue6)nativeByte).GetIntValue() == charCode))))
            {
                resources = SelectDescendant(custDifs, charCode, getEnc, getDif, gs, content);
            }
            else if ((((FontTable != null)
                        && (FontTable.GetCurrentFont() == null))))
            {
                RegisterFont(resources);
            }
            StringLiteral activeString = null;
            int activeByte = -1;
            // A string value is drawn as a glyph name; an integer value as a code with no name.
            if ((valDecArray[1] is string))
            {
                activeString = new StringLiteral(((string)(valDecArray[1])));
            }
            else
            {
                activeByte = ((int)(valDecArray[1]));
            }
            ExecuteOpcode(content, gs, resources, activeByte, activeString);
            custDifs.RemoveEntry(new StringLiteral(StringDecoder2.GetString(1580233270)));
        }
    }

    /// <summary>
    /// Resolves the descendant for a range, applies its font matrix and records the range as
    /// active, so equal ranges in a row skip the lookup.
    /// </summary>
    private ConfigTable SelectDescendant(ConfigTable custDifs, int range, ArrayNode getEnc, ArrayNode getDif, DrawingState gs, ExecutionContext content)
    {
        ConfigTable resources = ResolveDescendant(range, custDifs, getEnc, getDif, content);
        ApplyFontMatrix(resources, gs);
        custDifs.SetEntry(StringDecoder2.GetString(1580233410), new IntegerValue6(range));
        return resources;
    }

    /// <summary>
    /// The matrix is set only for descendants without the font-reference entry, using the font
    /// matrix with zero translation.
    /// </summary>
    private void ApplyFontMatrix(ConfigTable resources, DrawingState gs)
    {
        if ((resources.GetValue(StringDecoder2.GetString(1580211350)) == null))
        {
            float[] matrixValues = resources.GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(matrixValues[0], matrixValues[1], matrixValues[2], matrixValues[3], 0, 0);
            gs.SetTextMatrix(matrix);
        }
    }

    private void DrawGlyph(ExecutionContext content, DrawingState gs, TextItem bounds, ConfigTable content2)
    {
        // Copying the metrics into GlyphTable lets the next Process call advance by this glyph's
        // values.
        GlyphTable.Baseline = bounds.Baseline;
        GlyphTable.Advance = bounds.Advance;
        GlyphTable.Left = bounds.Left;
        GlyphTable.Top = bounds.Top;
        GlyphTable.SetDelimiter(bounds.GetDelimiter());
        // TransformedShape glyphs are drawn as text; other entries are treated as TextGlyphRun,
        // and one with a glyph font has it scheduled through ApplyOperation and ExecutableItem.
        if ((bounds is TransformedShape))
        {
            gs.DrawText(((TransformedShape)(bounds)).Source(), bounds.GetDelimiter(), 0, 0, content);
        }
        else if ((((TextGlyphRun)(bounds)).GetGlyphFont() != null))
        {
            ((ObjectArrayList)(content.GetValueStackView())).Append(new ApplyOperation());
            ((ObjectArrayList)(content.GetValueStackView())).Append(((TextGlyphRun)(bounds)).GetGlyphFont());
            ((ObjectArrayList)(content.GetValueStackView())).Append(new ExecutableItem());
        }
        StoreGlyphBounds(content2, bounds);
    }

    /// <summary>
    /// Renders the buffered text runs and moves the text position past them.
    /// </summary>
    public void DrawSegments(ExecutionContext content, int prefOp)
    {
        // Only a builder with at least one run draws anything; the fill uses the builder's bounds
        // for the given font type.
        if ((((FontTable != null) && (FontTable.GetRuns().Count > 0))))
        {
            DrawingState gs = content.GetCurrentScope();
            System.Drawing.RectangleF runBounds = FontTable.GetBounds(prefOp);
            gs.FillRectTexture(runBounds, content);
            for (int index = 0; (index < FontTable.GetRuns().Count); index++)
            {
                TextRunBuilder2.TextRun row = FontTable.GetRuns()[index];
                ConfigTable font = row.Font;
                System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                // For outline fonts each run is drawn in its own saved state.
                if (IsOutlineFont(content))
                {
                    content.SaveState();
                }
                // A run with no font uses the current style and an identity matrix; otherwise the
                // run's matrix and font are applied.
                if ((font == null))
                {
                    font = ((FontDictionary)(content.GetCurrentScope().GetTextStyle()));
                    gs.SetTextMatrix(matrix);
                }
                else
                {
                    matrix = row.Transform;
                    gs.SetTextMatrix(matrix);
                    gs.SetTextStyle(font);
                }
                gs.DrawText(((CodeRange)(null)), row.Text, 0, 0, content);
                if (IsOutlineFont(content))
                {
                    content.PopTimestamp();
                }
                // The point moves by the run width times the matrix's horizontal scale, e.g. width
                // 600 with scale 0.01 moves 6.
                content.GetCurrentScope().Translate(((double)(row.Width)) * matrix.Elements[0], 0);
            }
            System.Drawing.PointF endPoint = gs.GetCurrentPoint().Value;
            // This pop restores the state saved when the run was created.
            content.PopTimestamp();
            System.Drawing.PointF restoredPoint = content.GetCurrentScope().GetCurrentPoint().Value;
            // The line matrix moves to the right edge of the run bounds, e.g. X 100 and width 50
            // give an offset of (150, Y).
            content.GetCurrentScope().GetLineMatrix().Offset(runBounds.X + runBounds.Width, runBounds.Y);
        }
    }

    /// <summary>
    /// Measures the text in the given font and returns the mapped string and its bounds.
    /// </summary>
    protected internal object[] MeasureText(ConfigTable textStyle, bool useCodes, string glyphCodes, bool debug)
    {
        // Names come from the encoding; with useCodes, codes above zero are named by their decimal
        // value instead.
        ArrayNode encoding = textStyle.GetNode(StringDecoder2.GetString(1580571784));
        ConfigTable metrics = textStyle.GetChildTable(StringDecoder2.GetString(1580572541));
        FontReference fontRef;
        fontRef = ((StateOperator)(textStyle.GetValue(StringDecoder2.GetString(1580211350)))).GetState();
        float width;
        width = 0f;
        float height;
        height = 0f;
        System.Text.StringBuilder mapped;
        mapped = new System.Text.StringBuilder();
        for (int index = 0; (index < glyphCodes.Length); index++)
        {
            int code = glyphCodes[index];
            StringLiteral glyphName = encoding.GetText(code);
            if ((((useCodes && (code > 0)))))
            {
                glyphName = new StringLiteral(code.ToString());
            }
            // Codes 10 and 13 whose name contains the decoded string add neither width nor height.
            if ((((glyphName.GetText().Contains(StringDecoder2.GetString(1581230440)) && ((code == 10) || (code == 13))))))
            {
                continue;
            }
            GlyphTable = GetOrAddGlyph(textStyle, glyphName, debug);
            // An entry with zero advance is swapped for the metrics entry of the same name when
            // one exists.
            if ((((GlyphTable.Advance == 0) && metrics.HasKey(glyphName))))
            {
                GlyphTable = ((TextItem)(metrics.GetValue(glyphName)));
            }
            float takCx = 0f;
            float takMx = 1f;
            // For fonts with more than 2048 units per em, advances are scaled by units per em over
            // design units; otherwise the factor stays 1.
            if ((fontRef.GetFontSpec().GetFontFile().GetUnitsPerEm() > 2048))
            {
                takMx = (fontRef.GetFontSpec().GetFontFile().GetUnitsPerEm() / fontRef.GetFontSpec().GetDesignUnits());
            }
            // Width sums scaled advances and height sums baselines, e.g. advances 600 and 400 at
            // factor 1 give width 1000.
            width = (width + ((GlyphTable.Advance * takMx) + takCx));
            height += GlyphTable.Baseline;
            mapped.Append(GlyphTable.GetDelimiter());
        }
        return new object[2] { mapped.ToString(), new System.Drawing.RectangleF(0, 0, width, height) };
    }

    private ConfigTable ResolveDescendant(int index, ConfigTable rows, ArrayNode getEnc, ArrayNode getDif, ExecutionContext content)
    {
        int charCode;
        // The encoding maps the index to a position in the descendants array, whose binding is
        // then resolved according to its type.
        charCode = getEnc.GetInt(index);
        ConfigTable rows2;
        rows2 = getDif.GetBinding(charCode);
        int getType;
        getType = rows2.GetInt(StringDecoder2.GetString(1580472787));
        ConfigTable rows3;
        rows3 = ResolveNode(getType, rows2, null, content);
        // A resolved table that is a new instance replaces the array element, so later lookups get
        // the resolved table directly.
        if ((rows2.instanceId != rows3.instanceId))
        {
            getDif.SetElement(charCode, rows3);
            rows2 = rows3;
        }
        // Choosing a descendant resets the offset to 0 and the flag to false, which ends any
        // escape or pair sequence in progress.
        rows.SetEntry(StringDecoder2.GetString(1580233674), rows2);
        rows.SetEntry(StringDecoder2.GetString(1580233613), 0);
        rows.SetEntry(StringDecoder2.GetString(1580233687), false);
        RegisterFont(rows2);
        return rows2;
    }

    private void RegisterFont(ConfigTable resources)
    {
        // The builder gets the font only when there is a builder and the font has the
        // font-reference entry, paired with its font matrix at zero translation.
        if ((((FontTable != null)
                    && (resources.GetValue(StringDecoder2.GetString(1580211350)) != null))))
        {
            float[] matrixValues = resources.GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(matrixValues[0], matrixValues[1], matrixValues[2], matrixValues[3], 0, 0);
            FontTable.SetFont(resources, matrix);
        }
    }
}
