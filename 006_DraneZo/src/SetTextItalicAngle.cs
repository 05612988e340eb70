/*
 * Shows text and computes exclusive-or for code run through an ExecutionContext and its value
 * stack, plus two small helper classes. TextShowOperator2.Process checks its operands and reads
 * the current point. It then either shows the whole string at once or appends a new
 * TextShowOperator2 holding that string, which handles one character per later call. Each
 * character goes through ProcessCharacter into ProcessOperator, which finds a glyph for simple,
 * procedure-based and composite fonts; for composite fonts it recurses into descendant fonts and
 * keeps partial multi-byte codes in the font table between calls. DrawGlyph appends the outline to
 * the path and advances the pen, and the fields text, charIndex, currentGlyph, currentFont and the
 * scale and position values carry state between these methods.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

/// <summary>
/// Serves both as the operator that checks arguments and as a per-string worker: the parameterless
/// instance has text null, while instances from the five-argument constructor carry a string and
/// step through it.
/// </summary>
[Serializable]
internal sealed class TextShowOperator2 : ElementSet
{
    /// <summary>
    /// Non-null only while a string is in progress; null sends Process down the argument-checking
    /// path.
    /// </summary>
    private string text;

    /// <summary>
    /// Is -1 before the first character; while ProcessCharacter runs it equals the index of the
    /// character being handled, which ProcessOperator uses to detect the last character.
    /// </summary>
    private int charIndex;

    /// <summary>
    /// Taken from entry 0 of the style's matrix; DrawGlyph multiplies advances and outline offsets
    /// by it.
    /// </summary>
    private float scaleX;

    private float scaleY;

    /// <summary>
    /// Pen position that DrawGlyph advances after each glyph.
    /// </summary>
    private float currentX;

    private float currentY;

    /// <summary>
    /// Set by ProcessOperator and read by DrawGlyph and by the stepping path; it stays null when a
    /// byte only selects a font or waits for more bytes.
    /// </summary>
    private TextItem currentGlyph;

    /// <summary>
    /// The font table the glyph was found in; for composite fonts this is the selected descendant.
    /// </summary>
    private ConfigTable currentFont;

    private bool active;

    /// <summary>
    /// Held only during the immediate loop, so that DrawGlyph can reach the line width and path.
    /// </summary>
    private DrawingState drawingState;

    /// <summary>
    /// Excluded from serialization; set only for the length of the immediate loop and read by
    /// DrawGlyph for fontType 0.
    /// </summary>
    [NonSerialized]
    private System.Drawing.Drawing2D.Matrix fontMatrix;

    private bool initialized;

    /// <summary>
    /// A value of -1 marks that no string is in progress; otherwise it holds the font kind read
    /// from the text style.
    /// </summary>
    private int fontType = -1;

    public TextShowOperator2()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Creates a stepping instance, which Process appends to the value stack. charIndex starts at
    /// -1, so the first call translates nothing before it handles character 0.
    /// </summary>
    public TextShowOperator2(string fonttext, float fontsize, float ty, float xPos, float yPos)
    {
        text = fonttext;
        charIndex = -1;
        scaleX = fontsize;
        scaleY = ty;
        currentX = xPos;
        currentY = yPos;
    }

    /// <summary>
    /// Leaves every field at its initializer, so text is null and fontType is -1.
    /// </summary>
    public TextShowOperator2(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580233525);
    }

    private void InitializeArgumentTypes()
    {
        // These two types match the two operand checks made in Process.
        allowedTypes = new Type[2] { typeof(TextSegment2), typeof(SerializableFlag) };
    }

    public override bool Process(ExecutionContext context)
    {
        DrawingState state = context.GetCurrentScope();
        if (text == null)
        {
            // A SerializableFlag is checked first, then PeekTmr is called and its result dropped,
            // and only then is the TextSegment2 whose text is shown checked.
            if (!context.__neda80eac4ea34327848de079(typeof(SerializableFlag)))
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }
            context.PeekTmr();
            if (!context.__neda80eac4ea34327848de079(typeof(TextSegment2)))
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                return true;
            }
            // Showing text needs a current point; when the state reports none, a BlankStringRule
            // error is sent and nothing is drawn.
            System.Drawing.PointF? pointF = state.__n9a79d474cbc19fa98ee1ecbe();
            if (!pointF.HasValue)
            {
                ProtocolMessage.SendError(context, new BlankStringRule());
                return true;
            }
            float x = pointF.Value.X;
            float y = pointF.Value.Y;
            string shown = context.PeekAbei().ToText();
            // The starting y is kept so that the final gjpq call pairs the advanced currentX with
            // the original y.
            float num = y;
            float[] matrixValues = state.GetTextStyle().GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
            // On this parameterless instance currentX and currentY are 0 here, so the matrix has
            // no translation; its entries 0 and 3 become scaleX and scaleY.
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(matrixValues[0], matrixValues[1], matrixValues[2], matrixValues[3], currentX, currentY);
            scaleX = matrixValues[0];
            scaleY = matrixValues[3];
            int fontKind = state.GetTextStyle().__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580472787));
            // For font kinds 1, 3 and 42 without the tested entry, drawing is deferred. A new
            // instance holding the string, scales and start point is appended, this call falls
            // through to return false, and later Process calls step through the string one
            // character at a time.
            if ((fontKind == 1 || fontKind == 3 || fontKind == 42) && state.GetTextStyle().__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580211350)) == null)
            {
                context.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
                ((ObjectArrayList)context.GetValueStackView()).Append(new TextShowOperator2(shown, scaleX, scaleY, x, y));
            }
            else
            {
                // Immediate path: the fields are loaded so that ProcessCharacter and DrawGlyph see
                // the string, position, state, font kind and matrix.
                text = shown;
                charIndex = 0;
                currentX = x;
                currentY = y;
                active = true;
                drawingState = state;
                fontType = fontKind;
                fontMatrix = matrix;
                // charIndex equals i while ProcessCharacter runs; when no glyph is left in
                // currentGlyph, for example after a composite selector byte, nothing is drawn for
                // that byte.
                for (int i = 0; i < shown.Length; i++)
                {
                    int code = shown[i];
                    ProcessCharacter(context, code);
                    charIndex++;
                    if (currentGlyph != null)
                    {
                        DrawGlyph(context);
                    }
                }
                System.Drawing.RectangleF rectangleF = state.__necadd9279643f3ae1051e6f0().gjqa();
                // The path bounds are widened by the line width on both sides before
                // FillRectTexture; bounds at x=10 with width 50 and line width 2 give a rect at
                // x=8 with width 54.
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(rectangleF.X - (float)state.GetLineWidth(), rectangleF.Y, rectangleF.Width + 2f * (float)state.GetLineWidth(), rectangleF.Height);
                context.GetCurrentScope().FillRectTexture(rect, context);
                context.GetCurrentScope().__necadd9279643f3ae1051e6f0().gjqd();
                context.GetCurrentScope().__necadd9279643f3ae1051e6f0().gjpq(currentX, num);
                // Clears the selected-descendant entry and the flag that SelectFont and the
                // composite modes write, so they do not carry into the next string.
                if (state.GetTextStyle().__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233674)) != null)
                {
                    state.GetTextStyle().SetEntry(StringDecoder2.GetString(1580233674), null);
                }
                if (state.GetTextStyle().__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233687)) != null)
                {
                    state.GetTextStyle().SetEntry(StringDecoder2.GetString(1580233687), null);
                }
                // Resets the instance to its argument-checking state; charIndex -1 and fontType -1
                // mark that no string is in progress.
                text = null;
                charIndex = -1;
                scaleY = (scaleX = 0f);
                currentY = (currentX = 0f);
                active = false;
                drawingState = null;
                fontType = -1;
                fontMatrix = null;
                return true;
            }
        }
        else
        {
            // Stepping path: the state is first translated by the previous glyph's advance and
            // baseline; on the first call charIndex is -1, so nothing is translated.
            if (charIndex >= 0 && currentGlyph != null)
            {
                float num3 = 0f;
                // Glyphs whose text contains either decoded string move by an extra half advance:
                // an advance of 0.6 moves 0.9.
                if (currentGlyph.GetText().Contains(StringDecoder2.GetString(1580566471)) || currentGlyph.GetText().Contains(StringDecoder2.GetString(1580565694)))
                {
                    num3 = currentGlyph.Advance / 2f;
                }
                state.Translate(currentGlyph.Advance + num3, currentGlyph.Baseline);
            }
            charIndex++;
            // A string of n characters takes n + 1 calls. n calls each handle one character and
            // return false, and the last call fills the path and returns true; an empty string
            // finishes on its first call.
            if (charIndex >= text.Length)
            {
                System.Drawing.RectangleF rectangleF2 = context.GetCurrentScope().__necadd9279643f3ae1051e6f0().gjqa();
                System.Drawing.RectangleF rect2 = new System.Drawing.RectangleF(rectangleF2.X - (float)state.GetLineWidth(), rectangleF2.Y, rectangleF2.Width + 2f * (float)state.GetLineWidth(), rectangleF2.Height);
                context.GetCurrentScope().FillRectTexture(rect2, context);
                context.GetCurrentScope().__necadd9279643f3ae1051e6f0().gjqd();
                // Uses the stored start point, because DrawGlyph does not run on this path to move
                // currentX and currentY.
                context.GetCurrentScope().__necadd9279643f3ae1051e6f0().gjpq(currentX, currentY);
                if (state.GetTextStyle().__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233674)) != null)
                {
                    state.GetTextStyle().SetEntry(StringDecoder2.GetString(1580233674), null);
                }
                if (state.GetTextStyle().__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233687)) != null)
                {
                    state.GetTextStyle().SetEntry(StringDecoder2.GetString(1580233687), null);
                }
                return true;
            }
            int code2 = text[charIndex];
            ProcessCharacter(context, code2);
        }
        return false;
    }

    private void DrawGlyph(ExecutionContext context)
    {
        // Only TransformedShape glyphs are drawn; their outline comes from the FontReference held
        // in currentFont, offset by the font's values at indices 0 and 1 of the array read below.
        if (currentGlyph is TransformedShape)
        {
            FontReference font = ((StateOperator)currentFont.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580211350))).GetState();
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = null;
            float[] array = currentFont.GetNode(StringDecoder2.GetString(1580571861)).ToFloatArray();
            float num;
            // For fontType 0 the font is derived through fontMatrix and the y offset is
            // −|array[1]| × scaleY + 2 × lineWidth; array[1]=0.2, scaleY=10 and lineWidth=1 give
            // −2 + 2 = 0.
            if (fontType == 0)
            {
                font = font.Derive(fontMatrix);
                float num2 = (0f - Math.Abs(array[1])) * scaleY + 2f * (float)drawingState.GetLineWidth();
                graphicsPath = font.GetGlyphPath(((TransformedShape)currentGlyph).GetDelimiter(), currentX, currentY + num2);
            }
            else
            {
                // For other kinds x moves back by |array[0]| × scaleX, and y gains transform
                // element 3 × |array[1]| × scaleY, plus scaleY.
                float num3 = Math.Abs(array[0]) * scaleX;
                float num4 = font.GetTransform().Elements[3] * Math.Abs(array[1]) * scaleY + scaleY;
                graphicsPath = font.GetGlyphPath(((TransformedShape)currentGlyph).GetDelimiter(), currentX - num3, currentY + num4);
            }
            // Missing or empty outlines are skipped, so gjpu receives only paths that have points.
            if (graphicsPath != null && graphicsPath.PointCount != 0)
            {
                drawingState.__necadd9279643f3ae1051e6f0().gjpu(graphicsPath, false);
            }
            float num5 = font.GetFontSpec().foah();
            float[] array2 = currentFont.GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
            float a = array2[0];
            num = array2[3];
            // The pen moves by advance × operator scale × font matrix value: an advance of 0.5
            // with scaleX 12 and a = 1 moves currentX by 6.
            currentX += currentGlyph.Advance * scaleX * a;
            currentY += currentGlyph.Baseline * scaleY * num;
            // The point passed to gjpq lies num5 × scaleY × num away from the pen in y, where num5
            // comes from the font spec.
            context.GetCurrentScope().__necadd9279643f3ae1051e6f0().gjpq(currentX, currentY + num5 * scaleY * num);
        }
    }

    /// <summary>
    /// Replaces the glyph cache entry with a ConfigTable built from flag, the same way
    /// GetOrCreateFont creates a missing cache, and writes the style back to the current scope.
    /// </summary>
    protected internal void StoreBooleanFlag(ExecutionContext context, ConfigTable style, bool flag)
    {
        style.SetEntry(StringDecoder2.GetString(1580228849), new ConfigTable(flag));
        context.GetCurrentScope().SetTextStyle(style);
    }

    /// <summary>
    /// Returns one TextItem per key per style. The cache table is made on first use, a missing item
    /// is built from the key's text with a '\0' character, and the item is also stored in the style
    /// under a second entry; repeated calls with the same key return the same instance.
    /// </summary>
    protected internal TextItem GetOrCreateFont(ConfigTable style, StringLiteral key, bool flag)
    {
        ConfigTable glyphCache = style.GetChildTable(StringDecoder2.GetString(1580228849));
        if (glyphCache == null)
        {
            glyphCache = new ConfigTable(flag);
            style.SetEntry(StringDecoder2.GetString(1580228849), glyphCache);
        }
        TextItem item = (TextItem)glyphCache.__n262aba43d16d80bf256e52cd(key);
        if (item == null)
        {
            item = new TextItem(key.GetText(), '\0');
            glyphCache.SetEntry(key, item);
        }
        style.SetEntry(StringDecoder2.GetString(1580233697), item);
        return item;
    }

    /// <summary>
    /// Reads the integer that codes holds at index and uses it as the binding position in fonts. It
    /// stores the result and resets the offset entry to 0 and the flag to false, which the
    /// composite modes rely on to begin a fresh byte sequence.
    /// </summary>
    private ConfigTable SelectFont(int index, ConfigTable table, ArrayNode codes, ArrayNode fonts)
    {
        int num = codes.__n439abba4d6ce865f95ff8a16(index);
        ConfigTable selected = fonts.GetBinding(num);
        table.SetEntry(StringDecoder2.GetString(1580233674), selected);
        table.SetEntry(StringDecoder2.GetString(1580233613), 0);
        table.SetEntry(StringDecoder2.GetString(1580233687), false);
        return selected;
    }

    protected internal void ProcessCharacter(ExecutionContext context, int code)
    {
        // A null key makes ProcessOperator derive the glyph key from the code.
        ProcessCharacterWithKey(context, code, null);
    }

    protected internal void ProcessCharacterWithKey(ExecutionContext context, int code, StringLiteral key)
    {
        DrawingState state = context.GetCurrentScope();
        ConfigTable style = state.GetTextStyle();
        // The current scope's text style is the top font table; ProcessOperator may recurse from
        // it into descendants.
        ProcessOperator(context, state, style, code, key);
    }

    /// <summary>
    /// Walks up through the parent entry. Each parent of mapping kind 2, 4, 5, 6, 7 or 9 loses its
    /// selected-descendant entry and the walk goes on; any other kind, or a missing parent, stops
    /// it.
    /// </summary>
    protected void ApplyPendingState(ConfigTable calcContext)
    {
        ProtocolMessage parent = calcContext.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233631));
        if (parent != null)
        {
            ConfigTable table = (ConfigTable)parent;
            int num = table.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580233641));
            if (num == 2 || (num > 3 && num < 8) || num == 9)
            {
                table.__n0b01def7e054a049c1c2278f(StringDecoder2.GetString(1580233674));
                ApplyPendingState(table);
            }
        }
    }

    protected internal void ProcessOperator(ExecutionContext context, DrawingState state, ConfigTable font, int code, StringLiteral key)
    {
        int num = font.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580472787));
        ArrayNode codes = font.GetNode(StringDecoder2.GetString(1580571784));
        // Without a key, non-composite fonts name the glyph by looking up the code in codes, while
        // composite fonts use a fixed literal.
        if (key == null)
        {
            key = ((num != 0) ? codes.GetText(code) : new StringLiteral(StringDecoder2.GetString(1580668227)));
        }
        // currentGlyph starts as the cached item for the key; the cases below may replace it, and
        // the composite case clears it.
        currentGlyph = GetOrCreateFont(font, key, context.__neca8efd5b52613aca6521353());
        switch (num)
        {
            case 0:
                {
                    // Composite font: any selected descendant becomes currentFont, and the mapping
                    // kind decides whether a byte selects a descendant, waits, or is shown in the
                    // current descendant by recursion.
                    ArrayNode fonts = font.GetNode(StringDecoder2.GetString(1580233662));
                    currentFont = font.GetChildTable(StringDecoder2.GetString(1580233674));
                    // Cleared so that bytes which only select a font or wait draw nothing; a
                    // recursive call sets it again.
                    currentGlyph = null;
                    int mapType = font.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580233641));
                    switch (mapType)
                    {
                        // Unknown mapping kinds write an error and show nothing.
                        default:
                            Console.Error.WriteLine(StringDecoder2.GetString(1580233453) + mapType.ToString() + StringDecoder2.GetString(1580233348));
                            return;
                        case 9:
                            break;
                        // Kind 2 reads pairs of a selector byte and a character byte. With bytes 1
                        // and 65, the first selects through codes index 1, the second is shown in
                        // that descendant, and the flag then makes the next byte a selector again.
                        case 2:
                            if (currentFont == null || font.__nbbe76312151fb08e0bfe753f(StringDecoder2.GetString(1580233687)))
                            {
                                currentFont = SelectFont(code, font, codes, fonts);
                            }
                            else
                            {
                                ProcessOperator(context, state, currentFont, code, null);
                                font.SetEntry(StringDecoder2.GetString(1580233687), true);
                            }
                            return;
                        // Kind 3 starts in descendant 0. The escape value sets the flag, and the
                        // byte after it selects a descendant, whose SelectFont call clears the
                        // flag.
                        case 3:
                            if (currentFont == null)
                            {
                                currentFont = SelectFont(0, font, codes, fonts);
                            }
                            if (font.__nbbe76312151fb08e0bfe753f(StringDecoder2.GetString(1580233687)))
                            {
                                currentFont = SelectFont(code, font, codes, fonts);
                            }
                            else if (code == font.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580233289)))
                            {
                                font.SetEntry(StringDecoder2.GetString(1580233687), true);
                            }
                            else
                            {
                                ProcessOperator(context, state, currentFont, code, null);
                            }
                            return;
                        // Bit 7 picks descendant 0 or 1 and the low seven bits are shown: 0xC1
                        // selects index 1 and shows 0x41.
                        case 4:
                            currentFont = SelectFont((code >> 7) & 1, font, codes, fonts);
                            ProcessOperator(context, state, currentFont, code & 0x7F, null);
                            return;
                        case 5:
                            // The first byte is doubled into the offset entry; the second adds its
                            // bit 7 and shows its low seven bits, so bytes 3 and 0x85 select index
                            // 6 + 1 = 7 and show 5.
                            if (!font.__nbbe76312151fb08e0bfe753f(StringDecoder2.GetString(1580233687)))
                            {
                                font.SetEntry(StringDecoder2.GetString(1580233613), code << 1);
                                font.SetEntry(StringDecoder2.GetString(1580233687), true);
                            }
                            else
                            {
                                int num13 = font.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580233613));
                                num13 += ((code >> 7) & 1);
                                currentFont = SelectFont(num13, font, codes, fonts);
                                ProcessOperator(context, state, currentFont, code & 0x7F, null);
                            }
                            return;
                        case 6:
                            // Kind 6 only writes a message.
                            Console.Error.WriteLine(StringDecoder2.GetString(1580233311));
                            return;
                        // Kind 7: one escape sets the flag, a second escape sets the offset to
                        // 256, and the next byte adds the offset to select a descendant. So
                        // escape, escape, 5 selects 261, and escape, 5 selects 5.
                        case 7:
                            if (currentFont == null)
                            {
                                currentFont = SelectFont(0, font, codes, fonts);
                            }
                            if (font.__nbbe76312151fb08e0bfe753f(StringDecoder2.GetString(1580233687)))
                            {
                                if (code == font.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580233289)))
                                {
                                    font.SetEntry(StringDecoder2.GetString(1580233613), 256);
                                    return;
                                }
                                code += font.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580233613));
                                currentFont = SelectFont(code, font, codes, fonts);
                            }
                            else
                            {
                                if (code == font.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580233289)))
                                {
                                    font.SetEntry(StringDecoder2.GetString(1580233687), true);
                                    return;
                                }
                                ProcessOperator(context, state, currentFont, code, null);
                            }
                            return;
                        case 8:
                            // Kind 8 starts in descendant 0 and fills missing switch codes with 15
                            // and 14. A byte equal to the first selects descendant 0, a byte equal
                            // to the second selects 1, and any other byte is shown in the current
                            // descendant.
                            if (currentFont == null)
                            {
                                currentFont = SelectFont(0, font, codes, fonts);
                                if (font.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233224)) == null)
                                {
                                    font.SetEntry(StringDecoder2.GetString(1580233224), 15);
                                }
                                if (font.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233246)) == null)
                                {
                                    font.SetEntry(StringDecoder2.GetString(1580233246), 14);
                                }
                            }
                            if (code == font.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580233224)))
                            {
                                currentFont = SelectFont(0, font, codes, fonts);
                            }
                            else if (code == font.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580233246)))
                            {
                                currentFont = SelectFont(1, font, codes, fonts);
                            }
                            else
                            {
                                ProcessOperator(context, state, currentFont, code, null);
                            }
                            return;
                    }
                    // Kind 9 continues here: bytes are matched against segments, and unmatched
                    // prefixes stay in the pending entry between calls.
                    SegmentedText2 segments = (SegmentedText2)font.GetChildTable(StringDecoder2.GetString(1580233263)).__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233248));
                    ProtocolMessage pending = font.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233270));
                    ProtocolMessage fontIndex = font.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580233410));
                    int fullCode = code;
                    int length = 1;
                    // The pending bytes and this byte form fullCode; BitConverter follows machine
                    // byte order, so on a little-endian machine a prefix of 0x81 with code 0x40
                    // gives 0x4081.
                    if (pending != null)
                    {
                        ArrayNode prefix = (ArrayNode)pending;
                        int num3 = prefix.__n439abba4d6ce865f95ff8a16(0);
                        // A single pending 0 is the marker stored for a partial match on the last
                        // character; the byte is then matched alone, with length 2.
                        if (prefix.anrl == 1 && num3 == 0)
                        {
                            fullCode = code;
                            length = 2;
                        }
                        else if (prefix.anrl == 1)
                        {
                            fullCode = BitConverter.ToUInt16(new byte[2]
                            {
                                (byte)prefix.__n439abba4d6ce865f95ff8a16(0),
                                (byte)code
                            }, 0);
                            length = 2;
                        }
                        else if (prefix.anrl == 2)
                        {
                            fullCode = (int)BitConverter.ToUInt32(new byte[4]
                            {
                                0,
                                (byte)prefix.__n439abba4d6ce865f95ff8a16(0),
                                (byte)prefix.__n439abba4d6ce865f95ff8a16(1),
                                (byte)code
                            }, 0);
                            length = 4;
                        }
                        else
                        {
                            fullCode = (int)BitConverter.ToUInt32(new byte[4]
                            {
                                (byte)prefix.__n439abba4d6ce865f95ff8a16(0),
                                (byte)prefix.__n439abba4d6ce865f95ff8a16(1),
                                (byte)prefix.__n439abba4d6ce865f95ff8a16(2),
                                (byte)code
                            }, 0);
                            length = 4;
                        }
                        SegmentedText2.wgt match = segments.Classify(fullCode, length);
                        int[] array = prefix.ToIntArray();
                        // The new byte goes at index 0, ahead of the older pending bytes, which is
                        // the order ShowMappedCharacter uses when it splits two bytes.
                        int[] array2 = new int[array.Length + 1];
                        Array.Copy(array, 0, array2, 1, array.Length);
                        array2[0] = code;
                        if (match.Equals(SegmentedText2.wgt.NoMatch))
                        {
                            // Once prefix.anrl + 1 reaches segments.Depth, an unmatched sequence
                            // goes to ShowNotdef; otherwise it is stored to wait for the next
                            // byte.
                            if (prefix.anrl + 1 >= segments.Depth)
                            {
                                ShowNotdef(context, state, fontIndex, font, currentFont, codes, fonts);
                            }
                            else
                            {
                                StorePendingBytes(array2, context, font);
                            }
                        }
                        else if (match.Equals(SegmentedText2.wgt.Partial))
                        {
                            StorePendingBytes(array2, context, font);
                        }
                        else
                        {
                            ShowMappedCharacter(context, state, segments, fullCode, length, array2, fontIndex, font, currentFont, codes, fonts);
                        }
                    }
                    else
                    {
                        int[] array3 = new int[1] { code };
                        SegmentedText2.wgt match2 = segments.Classify(fullCode, 1);
                        if (match2.Equals(SegmentedText2.wgt.NoMatch))
                        {
                            if (segments.Depth == 1)
                            {
                                ShowNotdef(context, state, fontIndex, font, currentFont, codes, fonts);
                            }
                            else
                            {
                                StorePendingBytes(array3, context, font);
                            }
                        }
                        else if (match2.Equals(SegmentedText2.wgt.Partial))
                        {
                            // On the string's last character a partial match cannot wait for
                            // another byte. A pending [0] is stored and the byte is processed
                            // again, reaching the prefix-0 branch above.
                            if (charIndex == text.Length - 1)
                            {
                                array3 = new int[1];
                                StorePendingBytes(array3, context, font);
                                ProcessOperator(context, state, font, code, null);
                            }
                            else
                            {
                                StorePendingBytes(array3, context, font);
                            }
                        }
                        else
                        {
                            ShowMappedCharacter(context, state, segments, fullCode, length, array3, fontIndex, font, currentFont, codes, fonts);
                        }
                    }
                    break;
                }
            case 1:
            case 42:
                {
                    currentFont = font;
                    ConfigTable glyphs = font.GetChildTable(StringDecoder2.GetString(1580572541));
                    ProtocolMessage glyph = glyphs.__n262aba43d16d80bf256e52cd(key);
                    if (glyph is TextItem textItem)
                    {
                        currentGlyph = textItem;
                        ApplyPendingState(font);
                    }
                    else if (glyph is ArrayNode procedure)
                    {
                        context.__n72e6ed4ee229fc2652542484(context.GetBindingTable().__n04ba1e00cd9432fc6ae585d4());
                        context.__n72e6ed4ee229fc2652542484(font);
                        context.__n72e6ed4ee229fc2652542484(key);
                        ((ObjectArrayList)context.GetValueStackView()).Append(new PayloadAction(font));
                        ((ObjectArrayList)context.GetValueStackView()).Append(procedure);
                    }
                    else if (glyph is TextSegment2 charString)
                    {
                        ConfigTable privateTable = font.GetChildTable(StringDecoder2.GetString(1580571656));
                        CharStringInterpreter interpreter = new CharStringInterpreter(context.GetBindingTable().__n04ba1e00cd9432fc6ae585d4(), context.__neca8efd5b52613aca6521353(), privateTable, context);
                        try
                        {
                            TextItem built = interpreter.BuildGlyph(charString, key.GetText());
                            currentGlyph = built;
                        }
                        catch (IOException)
                        {
                            TextWriter error = Console.Error;
                            string value = StringDecoder2.GetString(1580233364);
                            StringLiteral value2 = key;
                            error.WriteLine(value + value2?.ToString() + StringDecoder2.GetString(1580205516));
                        }
                        ApplyPendingState(font);
                    }
                    else
                    {
                        TextWriter error2 = Console.Error;
                        string value3 = StringDecoder2.GetString(1580236111);
                        error2.WriteLine(value3 + glyph);
                    }
                    break;
                }
            case 3:
                {
                    // When the first procedure entry exists, font and key are pushed for it;
                    // otherwise the second entry's procedure gets font and the numeric code.
                    // Either is appended after a PayloadAction and ApplyOperation, followed by an
                    // ExecutableItem.
                    currentFont = font;
                    ArrayNode procedure = font.GetNode(StringDecoder2.GetString(1580236123));
                    if (procedure != null)
                    {
                        context.__n72e6ed4ee229fc2652542484(font);
                        context.__n72e6ed4ee229fc2652542484(key);
                    }
                    else
                    {
                        procedure = font.GetNode(StringDecoder2.GetString(1580236138));
                        context.__n72e6ed4ee229fc2652542484(font);
                        context.__n72e6ed4ee229fc2652542484(code);
                    }
                    ((ObjectArrayList)context.GetValueStackView()).Append(new PayloadAction(font));
                    ((ObjectArrayList)context.GetValueStackView()).Append(new ApplyOperation());
                    ((ObjectArrayList)context.GetValueStackView()).Append(procedure);
                    ((ObjectArrayList)context.GetValueStackView()).Append(new ExecutableItem());
                    break;
                }
            default:
                // Any other font kind sends a LabelledType error after the value-stack call.
                context.GetValueStackView().__n8c4763d5e04cbe367d5eecd8();
                ProtocolMessage.SendError(context, new LabelledType());
                break;
        }
    }

    private void StorePendingBytes(int[] bytes, ExecutionContext context, ConfigTable font)
    {
        // Replaces any earlier pending bytes; ShowNotdef and ShowMappedCharacter remove the entry
        // once a sequence is resolved.
        ArrayNode value = new ArrayNode(bytes, context.__neca8efd5b52613aca6521353());
        font.SetEntry(StringDecoder2.GetString(1580233270), value);
    }

    private void ShowNotdef(ExecutionContext context, DrawingState state, ProtocolMessage fontIndex, ConfigTable font, ConfigTable calcContext, ArrayNode codes, ArrayNode fonts)
    {
        // Switches to descendant 0 unless fontIndex already records 0, shows the fixed literal key
        // with code -1, then drops the pending bytes.
        if (fontIndex == null || ((IntegerValue6)fontIndex).GetIntValue() != 0)
        {
            calcContext = SwitchFont(font, 0, codes, fonts, state);
        }
        ProcessOperator(context, state, calcContext, -1, new StringLiteral(StringDecoder2.GetString(1580668227)));
        font.__n0b01def7e054a049c1c2278f(new StringLiteral(StringDecoder2.GetString(1580233270)));
    }

    private void ShowMappedCharacter(ExecutionContext context, DrawingState state, SegmentedText2 encoding, int code, int length, int[] bytes, ProtocolMessage fontIndex, ConfigTable font, ConfigTable calcContext, ArrayNode codes, ArrayNode fonts)
    {
        // Element 0 is the descendant index, -1 when no segment is found; element 1 is either a
        // glyph name string or an int code.
        object[] array = encoding.FindSegment(code, length);
        int num = (int)array[0];
        if (num == -1)
        {
            // An unfound two-byte sequence is retried as two single bytes. bytes[1], the older
            // one, is shown and drawn at once so its glyph is not overwritten, and bytes[0] is
            // left in currentGlyph for the caller.
            if (bytes.Length == 2)
            {
                SegmentedText2.wgt match = encoding.Classify(bytes[1], 1);
                if (!match.Equals(SegmentedText2.wgt.Match))
                {
                    ShowNotdef(context, state, fontIndex, font, calcContext, codes, fonts);
                }
                else
                {
                    ShowMappedCharacter(context, state, encoding, bytes[1], 1, new int[1] { bytes[1] }, fontIndex, font, calcContext, codes, fonts);
                    DrawGlyph(context);
                }
                match = encoding.Classify(bytes[0], 1);
                if (!match.Equals(SegmentedText2.wgt.Match))
                {
                    ShowNotdef(context, state, fontIndex, font, calcContext, codes, fonts);
                }
                else
                {
                    ShowMappedCharacter(context, state, encoding, bytes[0], 1, new int[1] { bytes[0] }, fontIndex, font, calcContext, codes, fonts);
                }
            }
            else
            {
                // Sequences of any other length are stored back as pending.
                StorePendingBytes(bytes, context, font);
            }
        }
        else
        {
            // The descendant is switched only when the recorded index differs, so runs of
            // characters in one descendant do not apply its matrix again.
            if (fontIndex == null || ((IntegerValue6)fontIndex).GetIntValue() != num)
            {
                calcContext = SwitchFont(font, num, codes, fonts, state);
            }
            StringLiteral key = null;
            int mappedCode = -1;
            // A name becomes the glyph key; an int code leaves the key null, so ProcessOperator
            // looks it up through the descendant's codes.
            if (array[1] is string name)
            {
                key = new StringLiteral(name);
            }
            else
            {
                mappedCode = (int)array[1];
            }
            ProcessOperator(context, state, calcContext, mappedCode, key);
            font.__n0b01def7e054a049c1c2278f(new StringLiteral(StringDecoder2.GetString(1580233270)));
        }
    }

    private ConfigTable SwitchFont(ConfigTable font, int index, ArrayNode codes, ArrayNode fonts, DrawingState state)
    {
        // Selects the descendant, applies its matrix, and records index as the font index that
        // ShowNotdef and ShowMappedCharacter compare against.
        ConfigTable selected = SelectFont(index, font, codes, fonts);
        ApplyFontMatrix(selected, state);
        font.SetEntry(StringDecoder2.GetString(1580233410), new IntegerValue6(index));
        return selected;
    }

    private void ApplyFontMatrix(ConfigTable fontTable, DrawingState state)
    {
        // Builds the matrix from the first four values with zero translation and passes it to the
        // drawing state.
        float[] values = fontTable.GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(values[0], values[1], values[2], values[3], 0f, 0f);
        state.__nabce061c864cc142180ba4b9(matrix);
    }
}
/// <summary>
/// Takes two SerializableFlag or two IntegerValue6 operands and pushes their exclusive-or, so 6 and
/// 3 give 5 and true with false gives true. Mixed or other operands send a NameOnlyHandler error,
/// and Process returns true either way.
/// </summary>
[Serializable]
internal sealed class XorOperator2 : ProcessorSet
{
    private bool initialized;

    public XorOperator2()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public XorOperator2(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580454554);
    }

    private void InitializeArgumentTypes()
    {
        // Both declared types are ProtocolMessage, so the real type checks happen in Process.
        allowedTypes = new Type[2] { typeof(ProtocolMessage), typeof(ProtocolMessage) };
    }

    public override bool Process(ExecutionContext context)
    {
        if (context.__neda80eac4ea34327848de079(typeof(SerializableFlag), typeof(SerializableFlag)))
        {
            SerializableFlag flag = context.PeekTmr();
            SerializableFlag flag2 = context.PeekTmr();
            context.__n72e6ed4ee229fc2652542484(flag2.GetEnabled() ^ flag.GetEnabled());
        }
        else if (context.__neda80eac4ea34327848de079(typeof(IntegerValue6), typeof(IntegerValue6)))
        {
            IntegerValue6 value = context.PeekSsp();
            IntegerValue6 value2 = context.PeekSsp();
            context.__n72e6ed4ee229fc2652542484(value2.GetIntValue() ^ value.GetIntValue());
        }
        else
        {
            ProtocolMessage.SendError(context, new NameOnlyHandler());
        }
        return true;
    }
}
/// <summary>
/// Stores the name in eqwd and the element in target; both overrides have empty bodies, so calling
/// them has no effect for this binding.
/// </summary>
internal sealed class NamedBinding2 : ModelBase
{
    public NamedBinding2(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
    }
}
internal sealed partial class ChoiceSet : GroupNode3, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
    public sealed partial class ChoiceKind : EnumBase
    {
        /// <summary>
        /// Shared instances built from decoded strings; cooe and coof are the only values declared
        /// in this part of the class.
        /// </summary>
        public static ChoiceKind cooe = new ChoiceKind(StringDecoder2.GetString(1581250358));
        public static ChoiceKind coof = new ChoiceKind(StringDecoder2.GetString(1581226900));
    }

    /// <summary>
    /// Passes a decoded name and no children to the base, then inserts StringOption.desu as the
    /// first child, at position 0.
    /// </summary>
    public ChoiceSet(params ChoiceKind[] kinds)
        : base(StringDecoder2.GetString(1581250525), Array.Empty<Element3>())
    {
        InsertChild(0, StringOption.desu);
    }
}
