/*
 * Shows a string one character code at a time as a step on an EvalStack's exec stack. A first
 * instance, with no stored codes, reads the text and font matrix. It then either pushes a new
 * TextSegment4 holding the codes or, for font types 1 and 42 with a referenced transformed font,
 * measures and draws the whole string at once. Each later call applies the previous glyph's
 * advance, moves indexer forward and passes the next code to DispatchOpcode. DispatchOpcode picks
 * or creates a symbol entry in the font and then draws the glyph, queues it in a TextRunBuilder2,
 * or pushes procedures onto the exec stack. For font type 0 it first resolves a descendant font
 * through one of several map types, keeping its progress in entries of the font dictionary between
 * calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

/// <summary>
/// Serializable step object; its work happens in ThrowUnsupported, and the Outline and Resources
/// members it uses come from FontEmbedder.
/// </summary>
[Serializable]
internal class TextSegment4 : FontEmbedder
{
    /// <summary>
    /// Codes to show, one per char. Null marks the setup instance that has not yet taken text from
    /// the operand stack.
    /// </summary>
    protected string glyphCodes;
    /// <summary>
    /// Position of the code being shown. It starts at -1 so the first increment selects index 0,
    /// and a value of 0 or more means a glyph has been shown whose advance must be applied first.
    /// </summary>
    protected int indexer;
    /// <summary>
    /// First diagonal element of the font matrix, used when the string ends to scale the restored
    /// current point.
    /// </summary>
    protected double scaleX;
    /// <summary>
    /// Fourth element of the font matrix, the vertical counterpart of scaleX.
    /// </summary>
    protected double scaleY;
    /// <summary>
    /// Font type captured when the iterator is built. It keeps -1 in instances made by the
    /// parameterless or serialization constructors.
    /// </summary>
    protected int mode = -1;

    /// <summary>
    /// Leaves glyphCodes null, so ThrowUnsupported takes its setup branch.
    /// </summary>
    public TextSegment4()
    {
    }

    /// <summary>
    /// Builds the per-string iterator that the setup branch pushes. indexer starts at -1 so the
    /// first run shows code 0.
    /// </summary>
    public TextSegment4(string glyphCodes, double scaleX, double scaleY, int mode, TextRunBuilder2 builder)
    {
        this.glyphCodes = glyphCodes;
        this.indexer = -1;
        this.scaleX = scaleX;
        this.scaleY = scaleY;
        this.mode = mode;
        // Only font type 0 passes a builder here; for every other type Resources is null and
        // glyphs are drawn one by one.
        this.Resources = builder;
    }

    /// <summary>
    /// Restores no fields, so an instance made this way has glyphCodes null and mode -1, like the
    /// parameterless constructor.
    /// </summary>
    public TextSegment4(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKind()
    {
        return StringTable5.Lookup(-844685003);
    }

    /// <summary>
    /// A true result comes from a reported error, a whole-string draw or the end of the codes.
    /// False follows setup or the dispatch of a single code.
    /// </summary>
    public override bool ThrowUnsupported(EvalStack stack)
    {
        CanvasState2 canvas = stack.GetCanvasState();
        // Setup branch: runs once per string, before any code is shown.
        if (glyphCodes == null)
        {
            // The top operand must match TextSegment6; anything else is reported as an error and
            // the step ends.
            if (!stack.MatchesTypes(typeof(TextSegment6)))
            {
                DocumentItem.ReportError(stack, new UnsupportedError());
                return true;
            }
            PointF? currentPoint = canvas.GetCurrentPoint();
            // Showing text needs a current point; without one an error is reported.
            if (!currentPoint.HasValue)
            {
                DocumentItem.ReportError(stack, new PlaceholderOperator());
                return true;
            }
            float x = currentPoint.Value.X;
            float y = currentPoint.Value.Y;
            // The string is read from the top operand without popping it here.
            string text = stack.PeekAsArrayRef().GetString();
            float[] elements = canvas.GetCurrentFont().GetArray(StringTable5.Lookup(-844877527)).ToFloatArray();
            // The font matrix's linear part with the current point as translation. For example,
            // elements 0.012, 0, 0, 0.012 at point (100, 200) map glyph space to a start at (100,
            // 200).
            Matrix matrix = new Matrix(elements[0], elements[1], elements[2], elements[3], x, y);
            // Only the diagonal entries are kept; the end-of-string point correction scales by
            // these two and ignores the off-diagonal terms.
            float fontScaleX = matrix.Elements[0];
            float fontScaleY = matrix.Elements[3];
            int fontType = canvas.GetCurrentFont().GetInt(StringTable5.Lookup(-844776370));
            if (fontType == 42)
            {
                // A marked type 42 font gets ApplyFontStyle once and is then unmarked, so later
                // strings skip this.
                if (canvas.GetCurrentFont().IsMarked())
                {
                    // The description is read before ApplyFontStyle and written back after it, so
                    // the font keeps the description it had whatever that call changes.
                    string description = canvas.GetCurrentFont().GetText(StringTable5.Lookup(-844877483));
                    FontEmbedder.ApplyFontStyle((FontMap)(object)canvas.GetCurrentFont(), stack);
                    canvas.GetCurrentFont().SetMarked(false);
                    canvas.GetCurrentFont().SetDescription(description);
                }
            }
            // These fonts are shown code by code through a new iterator; types 1 and 42 with a
            // referenced transformed font skip this and are drawn whole below.
            if (fontType == 0 || fontType == 2 || fontType == 3
                || canvas.GetCurrentFont().GetEntryByName(StringTable5.Lookup(-845041637)) == null)
            {
                TextRunBuilder2 builder = null;
                // Only type 0 collects glyphs into runs, starting at the current point with the
                // full font matrix.
                if (fontType == 0)
                {
                    builder = new TextRunBuilder2(x, y, matrix);
                }
                // The top exec-stack entry is popped and replaced by the iterator, so the next
                // step shows the first code.
                stack.GetExecStack().Pop();
                ((ObjectList)stack.GetExecStack()).Push(new TextSegment4(text, fontScaleX, fontScaleY, fontType, builder));
            }
            // The matrix concatenated after this applies until a later PopNode. Both ends of a
            // string read the current point around that PopNode.
            stack.PushDefaultTimestamp();
            canvas.ConcatMatrix(matrix);
            if (fontType == 1 || fontType == 42)
            {
                // Whole-string path: needs the referenced transformed font, which MeasureText also
                // requires.
                if (canvas.GetCurrentFont().GetEntryByName(StringTable5.Lookup(-845041637)) != null)
                {
                    TransformedFont transformedFont = ((FontReference2)(object)canvas.GetCurrentFont().GetEntryByName(StringTable5.Lookup(-845041637))).GetTransformedFont();
                    DocumentItem sealedEntry = canvas.GetCurrentFont().GetEntryByName(StringTable5.Lookup(-845041425));
                    bool isSealed = false;
                    if (sealedEntry != null)
                    {
                        // A sealed font makes MeasureText key glyphs by decimal code instead of by
                        // encoding name.
                        isSealed = ((FlaggedNode)(object)sealedEntry).GetIsSealed();
                    }
                    // MeasureText returns the delimiter string to draw and a rectangle whose width
                    // and height are the summed advances.
                    object[] measured = MeasureText(canvas.GetCurrentFont(), isSealed, text, stack.IsBusy());
                    text = (string)measured[0];
                    RectangleF bounds = (RectangleF)measured[1];
                    // The fill height comes from the transformed font's vertical scale rather than
                    // from the measured height.
                    RectangleF area = new RectangleF(x, y, bounds.Width, transformedFont.GetVerticalScale());
                    canvas.FillTextured(area, stack);
                    canvas.DrawString(null, text, 0f, 0f, stack);
                    // Advances by the measured size so the point sits after the string before the
                    // state is popped.
                    canvas.Translate(bounds.Width, bounds.Height);
                    PointF before = canvas.GetCurrentPoint().Value;
                    stack.PopNode();
                    PointF after = stack.GetCanvasState().GetCurrentPoint().Value;
                    // The pre-pop point is in glyph space, so it is scaled by the font diagonal
                    // and subtracted. Example: before (10, 0), fontScaleX 0.012, after (112, 200)
                    // gives a move to (111.88, 200).
                    stack.GetCanvasState().GetCurrentPath().MoveTo(after.X - before.X * fontScaleX, after.Y - before.Y * fontScaleY);
                    return true;
                }
            }
            return false;
        }
        // Applies the previous glyph's advance before the next one; indexer -1 on the first call
        // skips it.
        if (indexer >= 0 && Outline != null)
        {
            if (Outline.Start2 > 0f || Outline.Spacing > 0f)
            {
                double extra = 0d;
                // When the symbol text contains either lookup string, half the advance is added
                // again. Start2 of 10 then gives a horizontal step of 15.
                if (Outline.GetText().Contains(StringTable5.Lookup(-844883550))
                    || Outline.GetText().Contains(StringTable5.Lookup(-844883703)))
                {
                    extra = Outline.Start2 / 2f;
                }
                canvas.Translate(Outline.Start2 + extra, Outline.Spacing);
            }
        }
        indexer++;
        // All codes are shown: either render the collected runs or restore the point, then end the
        // step.
        if (indexer >= glyphCodes.Length)
        {
            // Finish runs only for type 0 with a runs list, before the count is checked below.
            if (mode == 0 && Resources.GetRuns() != null)
            {
                Resources.Finish();
            }
            if (mode == 0 && Resources.GetRuns() != null && Resources.GetRuns().Count > 0)
            {
                // Runs are drawn together and the builder is dropped, so later calls for this
                // instance take the single-glyph branches.
                RenderLines(stack, mode);
                Resources = null;
            }
            else
            {
                PointF before = canvas.GetCurrentPoint().Value;
                stack.PopNode();
                PointF after = stack.GetCanvasState().GetCurrentPoint().Value;
                // Same point correction as the whole-string path, using the scales stored at
                // construction.
                stack.GetCanvasState().GetCurrentPath().MoveTo((float)(after.X - before.X * scaleX), (float)(after.Y - before.Y * scaleY));
            }
            return true;
        }
        // Each char of the string is one input code, 0 to 65535.
        int code = glyphCodes[indexer];
        DispatchCode(stack, code);
        return false;
    }

    /// <summary>
    /// Finds or creates the symbol for a key in the font's symbol node, which it creates on first
    /// use. A repeated key returns the same TextSpan, and the chosen symbol is also written to a
    /// fixed font entry on every call.
    /// </summary>
    protected internal virtual TextSpan GetOrAddNamedSymbol(ConfigSection font, NamedKey key, bool busy)
    {
        ConfigSection symbols = font.GetNode(StringTable5.Lookup(-845036422));
        if (symbols == null)
        {
            symbols = new ConfigSection(busy);
            font.SetEntryByName(StringTable5.Lookup(-845036422), symbols);
        }
        TextSpan symbol = (TextSpan)symbols.GetEntry(key);
        if (symbol == null)
        {
            // A new symbol has the key's name and a '\0' delimiter until ShowSpan copies real
            // metrics into Outline.
            symbol = new TextSpan(key.Name(), '\0');
            symbols.SetEntry(key, symbol);
        }
        font.SetEntryByName(StringTable5.Lookup(-845032086), symbol);
        return symbol;
    }

    /// <summary>
    /// Indexed variant used for type 3: symbols are found and stored by code, not by name.
    /// </summary>
    protected internal virtual TextSpan GetOrAddIndexedSymbol(ConfigSection font, NamedKey key, int code, bool busy)
    {
        ConfigSection symbols = font.GetNode(StringTable5.Lookup(-845036422));
        if (symbols == null)
        {
            symbols = new ConfigSection(busy);
            font.SetEntryByName(StringTable5.Lookup(-845036422), symbols);
        }
        TextSpan symbol = (TextSpan)symbols.GetEntryByIndex(code);
        if (symbol == null)
        {
            // The name given to a new TaggedItem falls back to a second font entry when the first
            // is absent.
            string fontName = font.TryGetText(StringTable5.Lookup(-844877483));
            if (fontName == null)
            {
                fontName = font.GetText(StringTable5.Lookup(-845041339));
            }
            symbol = new TaggedItem(key.Name(), code, fontName);
            // Stored under an IntegerValue of the code, the same key that GetEntryByIndex reads
            // back on later calls.
            symbols.SetEntry(new IntegerValue(code), symbol);
        }
        font.SetEntryByName(StringTable5.Lookup(-845032086), symbol);
        return symbol;
    }

    /// <summary>
    /// Used for type 32, where the symbol for a code must already exist. A missing one throws
    /// InvalidOperationException naming the code and the font; the symbol node is still created
    /// first if absent.
    /// </summary>
    protected internal virtual TextSpan GetExistingSymbol(ConfigSection font, int code, bool busy)
    {
        ConfigSection symbols = font.GetNode(StringTable5.Lookup(-845036422));
        if (symbols == null)
        {
            symbols = new ConfigSection(busy);
            font.SetEntryByName(StringTable5.Lookup(-845036422), symbols);
        }
        TextSpan symbol = (TextSpan)symbols.GetEntryByIndex(code);
        if (symbol == null)
        {
            string fontName = font.GetText(StringTable5.Lookup(-844877483));
            throw new InvalidOperationException(string.Format(StringTable5.Lookup(-844234146), code, fontName));
        }
        return symbol;
    }

    /// <summary>
    /// Files the symbol under its own text and marks it as the font's current symbol. It expects
    /// the symbol node to exist, as the Get methods ensure for the same font before ShowSpan calls
    /// this.
    /// </summary>
    protected internal virtual void RegisterSymbol(ConfigSection font, TextSpan symbol)
    {
        ConfigSection symbols = font.GetNode(StringTable5.Lookup(-845036422));
        symbols.SetEntryByName(symbol.GetText(), symbol);
        font.SetEntryByName(StringTable5.Lookup(-845032086), symbol);
    }

    protected internal virtual void DispatchCode(EvalStack stack, int code)
    {
        // A null key makes DispatchOpcode derive the key from the font type and code.
        DispatchCodeWithToken(stack, code, null);
    }

    protected internal virtual void DispatchCodeWithToken(EvalStack stack, int code, NamedKey key)
    {
        CanvasState2 canvas = stack.GetCanvasState();
        // Codes are dispatched against the font current on the canvas at call time, not the one
        // seen at setup.
        ConfigSection font = canvas.GetCurrentFont();
        DispatchOpcode(stack, canvas, font, code, key);
    }

    /// <summary>
    /// Central dispatcher. It derives a key, sets Outline to this code's symbol, then acts by font
    /// type. Type 0 recurses into a descendant font, 1 and 42 draw or decode char strings, 3 and 32
    /// use cached glyphs or push procedures, and other types report an error.
    /// </summary>
    protected internal virtual void DispatchOpcode(EvalStack stack, CanvasState2 canvas, ConfigSection font, int code, NamedKey key)
    {
        int fontType = font.GetInt(StringTable5.Lookup(-844776370));
        ValueList3 encoding = font.GetArray(StringTable5.Lookup(-844877449));
        DocumentItem sealedEntry = font.GetEntryByName(StringTable5.Lookup(-845041425));
        bool isSealed = false;
        if (sealedEntry != null)
        {
            isSealed = ((FlaggedNode)(object)sealedEntry).GetIsSealed();
        }
        if (key == null)
        {
            // Type 0 uses a single fixed-name key, since the actual glyph is chosen later in a
            // descendant font.
            if (fontType == 0)
            {
                key = new NamedKey(StringTable5.Lookup(-844715107));
            }
            else if (fontType == 42 && isSealed)
            {
                // Sealed type 42 keys by decimal code: code 65 becomes "65".
                key = new NamedKey(code.ToString());
            }
            else if (fontType != 32)
            {
                key = encoding.GetString(code);
            }
        }
        if (fontType == 32)
        {
            // For type 0 this Outline belongs to the parent font. The recursive call on the
            // descendant replaces it with the shown glyph's symbol.
            Outline = GetExistingSymbol(font, code, stack.IsBusy());
        }
        else if (fontType == 3)
        {
            Outline = GetOrAddIndexedSymbol(font, key, code, stack.IsBusy());
        }
        else
        {
            Outline = GetOrAddNamedSymbol(font, key, stack.IsBusy());
        }
        switch (fontType)
        {
            case 0:
            {
                // The descendant list, the currently chosen descendant and the map type. The map
                // type decides how each code chooses a descendant and a glyph code.
                ValueList3 descendants = font.GetArray(StringTable5.Lookup(-845032141));
                ConfigSection current = font.GetNode(StringTable5.Lookup(-845032113));
                int mapType = font.GetInt(StringTable5.Lookup(-845032158));
                switch (mapType)
                {
                    // Map type 2 alternates: a code with no current descendant, or with the flag
                    // set, only selects a descendant. The next code is shown in it and sets the
                    // flag again. For codes 1 then 65, code 1 selects descendant encoding[1] and
                    // code 65 is drawn there.
                    case 2:
                        if (current == null || font.GetBool(StringTable5.Lookup(-845032100)))
                        {
                            current = SelectDescendant(code, font, encoding, descendants, stack);
                            // Each chosen descendant keeps a back-reference to its parent font
                            // under a fixed entry.
                            current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                            return;
                        }
                        ApplyFontMatrix(current, canvas);
                        DispatchOpcode(stack, canvas, current, code, null);
                        font.SetBool(StringTable5.Lookup(-845032100), true);
                        return;
                    case 3:
                        // Map type 3 starts in descendant 0. A code equal to the font's stored
                        // escape value sets the flag, the next code selects a descendant and
                        // applies its matrix, and all other codes are shown in the current
                        // descendant.
                        if (current == null)
                        {
                            current = SelectDescendant(0, font, encoding, descendants, stack);
                            current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                        }
                        if (font.GetBool(StringTable5.Lookup(-845032100)))
                        {
                            current = SelectDescendant(code, font, encoding, descendants, stack);
                            ApplyFontMatrix(current, canvas);
                            return;
                        }
                        if (code == font.GetInt(StringTable5.Lookup(-845031998)))
                        {
                            font.SetBool(StringTable5.Lookup(-845032100), true);
                            return;
                        }
                        DispatchOpcode(stack, canvas, current, code, null);
                        return;
                    case 4:
                        // Map type 4 uses bit 7 to choose descendant 0 or 1 and the low seven bits
                        // as the glyph code. Code 193 (0xC1) selects encoding[1] and shows code
                        // 65.
                        current = SelectDescendant(code >> 7 & 1, font, encoding, descendants, stack);
                        current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                        DispatchOpcode(stack, canvas, current, code & 127, null);
                        return;
                    case 5:
                    {
                        // A clear flag starts a new pair.
                        if (!font.GetBool(StringTable5.Lookup(-845032100)))
                        {
                            // The first code of a pair is stored doubled. SelectDescendant later
                            // clears this value and the flag, so the following code begins a new
                            // pair.
                            font.SetInt(StringTable5.Lookup(-845032186), code << 1);
                            font.SetBool(StringTable5.Lookup(-845032100), true);
                            return;
                        }
                        int index = font.GetInt(StringTable5.Lookup(-845032186));
                        // The second code adds its bit 7 to the stored value. First 3, then 133
                        // gives index 6 + 1 = 7 and glyph code 133 & 127 = 5.
                        index += code >> 7 & 1;
                        current = SelectDescendant(index, font, encoding, descendants, stack);
                        current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                        DispatchOpcode(stack, canvas, current, code & 127, null);
                        return;
                    }
                    case 6:
                        // Map type 6 splits a code with a SegmentTable only while no current
                        // descendant is stored. Once one is stored, codes go straight to it.
                        if (font.GetEntryByName(StringTable5.Lookup(-845032113)) == null)
                        {
                            DocumentItem table = font.GetEntryByName(StringTable5.Lookup(-844234212));
                            if (table == null)
                            {
                                // The table is built on first use from a TextSegment6 entry and
                                // the descendant count, then cached in the font.
                                SegmentTable segments = new SegmentTable((TextSegment6)(object)font.GetEntryByName(StringTable5.Lookup(-844234198)), descendants.Size());
                                font.SetEntryByName(StringTable5.Lookup(-844234212), segments);
                                table = segments;
                            }
                            // FindSegment yields the glyph code at position 0 and the descendant
                            // index at position 1.
                            object[] found = ((SegmentTable)table).FindSegment(code);
                            int index = (int)found[1];
                            code = (int)found[0];
                            current = SelectDescendant(index, font, encoding, descendants, stack);
                            current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                        }
                        else
                        {
                            current = font.GetNode(StringTable5.Lookup(-845032113));
                        }
                        DispatchOpcode(stack, canvas, current, code, null);
                        return;
                    case 7:
                        // Map type 7 is like map type 3, with the escape code also repeatable in
                        // escape mode. Escape, escape, 5 sets an offset of 256 and then selects
                        // encoding[261].
                        if (current == null)
                        {
                            current = SelectDescendant(0, font, encoding, descendants, stack);
                            current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                        }
                        if (font.GetBool(StringTable5.Lookup(-845032100)))
                        {
                            if (code == font.GetInt(StringTable5.Lookup(-845031998)))
                            {
                                font.SetInt(StringTable5.Lookup(-845032186), 256);
                                return;
                            }
                            // Adds the offset to the code, 0 after SelectDescendant reset it, or
                            // 256 after a repeated escape.
                            code += font.GetInt(StringTable5.Lookup(-845032186));
                            current = SelectDescendant(code, font, encoding, descendants, stack);
                            current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                            return;
                        }
                        if (code == font.GetInt(StringTable5.Lookup(-845031998)))
                        {
                            font.SetBool(StringTable5.Lookup(-845032100), true);
                            return;
                        }
                        DispatchOpcode(stack, canvas, current, code, null);
                        return;
                    case 8:
                        // Map type 8 starts in descendant 0 and, if the font gives none, stores
                        // default switch codes of 15 and 14.
                        if (current == null)
                        {
                            current = SelectDescendant(0, font, encoding, descendants, stack);
                            current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                            if (font.GetEntryByName(StringTable5.Lookup(-845032063)) == null)
                            {
                                font.SetInt(StringTable5.Lookup(-845032063), 15);
                            }
                            if (font.GetEntryByName(StringTable5.Lookup(-845032045)) == null)
                            {
                                font.SetInt(StringTable5.Lookup(-845032045), 14);
                            }
                        }
                        // Switch codes only change the descendant; every other code is shown in
                        // the current one.
                        if (code == font.GetInt(StringTable5.Lookup(-845032063)))
                        {
                            current = SelectDescendant(0, font, encoding, descendants, stack);
                            current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                            return;
                        }
                        if (code == font.GetInt(StringTable5.Lookup(-845032045)))
                        {
                            current = SelectDescendant(1, font, encoding, descendants, stack);
                            current.SetEntryByName(StringTable5.Lookup(-845032172), font);
                            return;
                        }
                        DispatchOpcode(stack, canvas, current, code, null);
                        return;
                    case 9:
                    {
                        // Map type 9 reads byte codes through a NamedTargetGroup. Earlier bytes
                        // wait in a pending list, stored newest first, until the collected bytes
                        // form a complete code or must fall back.
                        NamedTargetGroup cmap = (NamedTargetGroup)(object)font.GetNode(StringTable5.Lookup(-845032028)).GetEntryByName(StringTable5.Lookup(-845032023));
                        DocumentItem pending = font.GetEntryByName(StringTable5.Lookup(-845032005));
                        DocumentItem lastIndex = font.GetEntryByName(StringTable5.Lookup(-845031849));
                        int mappedCode = code;
                        int byteCount = 1;
                        if (pending != null)
                        {
                            ValueList3 bytes = (ValueList3)pending;
                            int first = bytes.GetInt(0);
                            // A pending list of a single 0 comes from the last-code retry below:
                            // the same code is read again as a 2-byte code with a zero high part.
                            if (bytes.Length == 1 && first == 0)
                            {
                                mappedCode = code;
                                byteCount = 2;
                            }
                            else if (bytes.Length == 1)
                            {
                                // Packs the pending byte and the new code into two bytes read with
                                // BitConverter, so the byte order follows the platform.
                                mappedCode = BitConverter.ToUInt16(new byte[] { (byte)bytes.GetInt(0), (byte)code }, 0);
                                byteCount = 2;
                            }
                            else if (bytes.Length == 2)
                            {
                                mappedCode = (int)BitConverter.ToUInt32(new byte[] { 0, (byte)bytes.GetInt(0), (byte)bytes.GetInt(1), (byte)code }, 0);
                                byteCount = 4;
                            }
                            else
                            {
                                mappedCode = (int)BitConverter.ToUInt32(new byte[] { (byte)bytes.GetInt(0), (byte)bytes.GetInt(1), (byte)bytes.GetInt(2), (byte)code }, 0);
                                byteCount = 4;
                            }
                            NamedTargetGroup.RangeKind rangeKind = cmap.GetRangeKind(mappedCode, byteCount);
                            int[] stored = bytes.ToIntArray();
                            // Builds the list to store or split: the new code first, then the
                            // earlier bytes in the order they were stored.
                            int[] codes = new int[stored.Length + 1];
                            Array.Copy(stored, 0, codes, 1, stored.Length);
                            codes[0] = code;
                            if (rangeKind == NamedTargetGroup.RangeKind.Invalid)
                            {
                                // An invalid sequence shows the fallback glyph once its length
                                // reaches the map's byte limit; shorter ones keep collecting
                                // bytes.
                                if (bytes.Length + 1 >= cmap.extra)
                                {
                                    ShowFallback(stack, canvas, lastIndex, font, current, encoding, descendants);
                                    return;
                                }
                                StorePendingBytes(codes, stack, font);
                                return;
                            }
                            // A partial match keeps collecting bytes; a complete one is looked up
                            // and shown.
                            if (rangeKind == NamedTargetGroup.RangeKind.Partial)
                            {
                                StorePendingBytes(codes, stack, font);
                                return;
                            }
                            ShowMappedCode(stack, canvas, cmap, mappedCode, byteCount, codes, lastIndex, font, current, encoding, descendants);
                            return;
                        }
                        int[] single = new int[] { code };
                        NamedTargetGroup.RangeKind kind = cmap.GetRangeKind(mappedCode, 1);
                        if (kind == NamedTargetGroup.RangeKind.Invalid)
                        {
                            // With a one-byte limit, an invalid single byte goes straight to the
                            // fallback glyph.
                            if (cmap.extra == 1)
                            {
                                ShowFallback(stack, canvas, lastIndex, font, current, encoding, descendants);
                                return;
                            }
                            StorePendingBytes(single, stack, font);
                            return;
                        }
                        if (kind == NamedTargetGroup.RangeKind.Partial)
                        {
                            // A partial first byte at the string's last code cannot be completed.
                            // A pending [0] is stored and the same code dispatched again, which
                            // takes the two-byte branch above.
                            if (indexer == glyphCodes.Length - 1)
                            {
                                single = new int[1];
                                StorePendingBytes(single, stack, font);
                                DispatchOpcode(stack, canvas, font, code, null);
                                return;
                            }
                            StorePendingBytes(single, stack, font);
                            return;
                        }
                        ShowMappedCode(stack, canvas, cmap, mappedCode, byteCount, single, lastIndex, font, current, encoding, descendants);
                        return;
                    }
                    default:
                        // An unknown map type is written to the error stream and the code is
                        // dropped.
                        Console.Error.WriteLine(StringTable5.Lookup(-845031834) + font.GetInt(StringTable5.Lookup(-845032158)).ToString() + StringTable5.Lookup(-845031923));
                        return;
                }
            }
            case 1:
            case 42:
            {
                // Types 1 and 42 look the key up in the font's char strings and fall back to the
                // fixed-name glyph.
                ConfigSection charStrings = font.GetNode(StringTable5.Lookup(-844877348));
                DocumentItem glyph = charStrings.GetEntry(key);
                if (glyph == null)
                {
                    glyph = charStrings.GetEntryByName(StringTable5.Lookup(-844715107));
                }
                if (glyph is TextSpan)
                {
                    TextSpan span = (TextSpan)glyph;
                    span.Touch();
                    // While a run builder is active, glyph codes are queued for RenderLines
                    // instead of drawn now.
                    if (Resources != null && (object)glyph is GlyphCode)
                    {
                        Resources.AppendGlyph((GlyphCode)(object)span);
                    }
                    else
                    {
                        ShowSpan(stack, canvas, span, font);
                    }
                    CollapseGroups(font);
                    return;
                }
                if (glyph is ValueList3)
                {
                    // A procedure glyph runs on the exec stack with the root, font and key as
                    // operands. The glyph is pushed last, so it runs before the ContextApplyStep
                    // below it.
                    stack.Push((DocumentItem)stack.GetSessionState().GetRoot());
                    stack.Push(font);
                    stack.Push(key);
                    ((ObjectList)stack.GetExecStack()).Push(new ContextApplyStep(font));
                    ((ObjectList)stack.GetExecStack()).Push(glyph);
                    return;
                }
                if ((object)glyph is TextSegment6)
                {
                    // An encoded glyph is decoded once and the decoded span replaces it in the
                    // char strings, so later uses take the TextSpan branch.
                    CharStringReader reader = new CharStringReader(stack.GetSessionState().GetRoot(), stack.IsBusy(), font, stack);
                    try
                    {
                        TextSpan decoded = reader.Decode((TextSegment6)(object)glyph, key.Name());
                        decoded.Touch();
                        charStrings.SetEntry(key, decoded);
                        ShowSpan(stack, canvas, decoded, font);
                    }
                    catch (IOException)
                    {
                        // A decode failure is logged with the key and the glyph is skipped.
                        Console.Error.WriteLine(StringTable5.Lookup(-845031907) + (key == null ? null : key.ToString()) + StringTable5.Lookup(-845045948));
                    }
                    CollapseGroups(font);
                    return;
                }
                // Any other entry type is logged and nothing is drawn.
                Console.Error.WriteLine(StringTable5.Lookup(-845031740) + (glyph == null ? null : glyph.ToString()));
                return;
            }
            case 3:
            {
                ConfigSection charStrings = font.GetNode(StringTable5.Lookup(-844877348));
                // Type 3 first tries a glyph already stored under this code in the char strings.
                TaggedItem tagged = (TaggedItem)charStrings.GetEntryByIndex(code);
                if (tagged != null)
                {
                    // A stored glyph with a visible label or path data is drawn between
                    // PushDefaultTimestamp and PopNode, and no procedure runs.
                    if (tagged.IsVisible() || tagged.GetExtraData() != null)
                    {
                        tagged.Touch();
                        Outline = tagged;
                        stack.PushDefaultTimestamp();
                        if (tagged.IsVisible())
                        {
                            stack.GetCanvasState().DrawCachedGlyph((object)tagged.Separator(), tagged.GetLabel(), tagged.GetIcon(), tagged.GetTransform());
                        }
                        else if (tagged.GetExtraData() != null)
                        {
                            stack.GetCanvasState().DrawPath(tagged.GetExtraData());
                        }
                        stack.PopNode();
                        CollapseGroups(font);
                        return;
                    }
                }
                // Prefers the procedure found by the first name, called with font and key;
                // otherwise the second, called with font and code.
                ValueList3 procedure = font.GetArray(StringTable5.Lookup(-845031728));
                if (procedure != null)
                {
                    stack.Push(font);
                    stack.Push(key);
                }
                else
                {
                    procedure = font.GetArray(StringTable5.Lookup(-845031697));
                    stack.Push(font);
                    stack.Push(code);
                }
                ((ObjectList)stack.GetExecStack()).Push(new ContextApplyStep(font));
                ((ObjectList)stack.GetExecStack()).Push(new StepAction());
                ((ObjectList)stack.GetExecStack()).Push(procedure);
                ((ObjectList)stack.GetExecStack()).Push(new NullSurrogate());
                // With caching enabled, the symbol becomes the pending clip and is stored under
                // its code, so a later call can use the cached branch.
                if (stack.IsCachingEnabled())
                {
                    tagged = (TaggedItem)Outline;
                    tagged.Touch();
                    stack.GetCanvasState().SetPendingClip(tagged);
                    charStrings.SetEntry(new IntegerValue(code), tagged);
                    return;
                }
                break;
            }
            case 32:
            {
                ConfigSection charStrings = font.GetNode(StringTable5.Lookup(-844877348));
                // Type 32 draws a stored shape directly when caching is enabled and the shape has
                // an icon.
                GlyphShape shape = (GlyphShape)(object)charStrings.GetEntryByIndex(code);
                if (stack.IsCachingEnabled() && shape != null && shape.GetIcon() != null)
                {
                    shape.Touch();
                    stack.GetCanvasState().DrawCachedGlyph((object)shape.GetCode(), shape.GetLabel(), shape.GetIcon(), shape.GetTransform());
                    return;
                }
                // Otherwise the symbol from GetExistingSymbol becomes the pending clip and its
                // style procedure is queued.
                shape = (GlyphShape)(object)Outline;
                shape.Touch();
                stack.GetCanvasState().SetPendingClip(shape);
                ValueList3 style = shape.GetStyle();
                ((ObjectList)stack.GetExecStack()).Push(style);
                charStrings.SetEntry(new IntegerValue(code), shape);
                return;
            }
            default:
                // Other font types pop the exec stack and report an error.
                stack.GetExecStack().Pop();
                DocumentItem.ReportError(stack, new NullMarker());
                break;
        }
    }

    /// <summary>
    /// Replaces any pending bytes with the given list, newest code first.
    /// </summary>
    private void StorePendingBytes(int[] codes, EvalStack stack, ConfigSection font)
    {
        ValueList3 pending = new ValueList3(codes, stack.IsBusy());
        font.SetEntryByName(StringTable5.Lookup(-845032005), pending);
    }

    /// <summary>
    /// Shows the font's fixed-name glyph with code -1 from descendant 0, then clears the pending
    /// bytes.
    /// </summary>
    private void ShowFallback(EvalStack stack, CanvasState2 canvas, DocumentItem lastIndex, ConfigSection font, ConfigSection current, ValueList3 encoding, ValueList3 descendants)
    {
        // Switches descendants unless the last selected index is already 0.
        if (lastIndex == null || ((IntegerValue)lastIndex).GetInt() != 0)
        {
            current = SwitchDescendant(font, 0, encoding, descendants, canvas, stack);
        }
        else if (Resources != null && Resources.GetFont() == null)
        {
            // When staying on the same descendant, a run builder with no font still gets this one.
            ApplyRunFont(current);
        }
        DispatchOpcode(stack, canvas, current, -1, new NamedKey(StringTable5.Lookup(-844715107)));
        font.RemoveEntry(new NamedKey(StringTable5.Lookup(-845032005)));
    }

    /// <summary>
    /// Looks up the collected code in the map. FindMatch returns the descendant index first, then
    /// either a glyph name or a glyph code.
    /// </summary>
    private void ShowMappedCode(EvalStack stack, CanvasState2 canvas, NamedTargetGroup cmap, int mappedCode, int byteCount, int[] codes, DocumentItem lastIndex, ConfigSection font, ConfigSection current, ValueList3 encoding, ValueList3 descendants)
    {
        object[] match = cmap.FindMatch(mappedCode, byteCount);
        int index = (int)match[0];
        if (index == -1)
        {
            // A failed two-byte lookup is retried as two single bytes, the older byte first, each
            // shown or sent to fallback on its own.
            if (codes.Length == 2)
            {
                if (cmap.GetRangeKind(codes[1], 1) != NamedTargetGroup.RangeKind.Complete)
                {
                    ShowFallback(stack, canvas, lastIndex, font, current, encoding, descendants);
                }
                else
                {
                    ShowMappedCode(stack, canvas, cmap, codes[1], 1, new int[] { codes[1] }, lastIndex, font, current, encoding, descendants);
                }
                if (cmap.GetRangeKind(codes[0], 1) != NamedTargetGroup.RangeKind.Complete)
                {
                    ShowFallback(stack, canvas, lastIndex, font, current, encoding, descendants);
                    return;
                }
                ShowMappedCode(stack, canvas, cmap, codes[0], 1, new int[] { codes[0] }, lastIndex, font, current, encoding, descendants);
                return;
            }
            // A failed lookup of any other length is kept pending.
            StorePendingBytes(codes, stack, font);
            return;
        }
        // Descendant switching is skipped when the index equals the one recorded by
        // SwitchDescendant.
        if (lastIndex == null || ((IntegerValue)lastIndex).GetInt() != index)
        {
            current = SwitchDescendant(font, index, encoding, descendants, canvas, stack);
        }
        else if (Resources != null && Resources.GetFont() == null)
        {
            ApplyRunFont(current);
        }
        NamedKey name = null;
        int glyphCode = -1;
        // A string match dispatches by name with code -1; an integer match dispatches by code with
        // no key.
        if (match[1] is string)
        {
            name = new NamedKey((string)match[1]);
        }
        else
        {
            glyphCode = (int)match[1];
        }
        DispatchOpcode(stack, canvas, current, glyphCode, name);
        font.RemoveEntry(new NamedKey(StringTable5.Lookup(-845032005)));
    }

    /// <summary>
    /// Selects a descendant, applies its font matrix and records its index for the skip checks in
    /// ShowFallback and ShowMappedCode.
    /// </summary>
    private ConfigSection SwitchDescendant(ConfigSection font, int index, ValueList3 encoding, ValueList3 descendants, CanvasState2 canvas, EvalStack stack)
    {
        ConfigSection selected = SelectDescendant(index, font, encoding, descendants, stack);
        ApplyFontMatrix(selected, canvas);
        font.SetEntryByName(StringTable5.Lookup(-845031849), new IntegerValue(index));
        return selected;
    }

    /// <summary>
    /// Concatenates a font's linear matrix with no translation, only when the font has no
    /// transformed-font reference.
    /// </summary>
    private void ApplyFontMatrix(ConfigSection font, CanvasState2 canvas)
    {
        if (font.GetEntryByName(StringTable5.Lookup(-845041637)) == null)
        {
            float[] elements = font.GetArray(StringTable5.Lookup(-844877527)).ToFloatArray();
            Matrix matrix = new Matrix(elements[0], elements[1], elements[2], elements[3], 0f, 0f);
            canvas.ConcatMatrix(matrix);
        }
    }

    /// <summary>
    /// Copies the span's advance and bounds into Outline, so the next call's advance step uses this
    /// glyph's metrics.
    /// </summary>
    private void ShowSpan(EvalStack stack, CanvasState2 canvas, TextSpan span, ConfigSection font)
    {
        Outline.Spacing = span.Spacing;
        Outline.Start2 = span.Start2;
        Outline.X2 = span.X2;
        Outline.Right = span.Right;
        Outline.SetDelimiter(span.GetDelimiter());
        if ((object)span is GlyphCode)
        {
            // Glyph codes are drawn directly; other spans queue their style procedure between
            // StepAction and NullSurrogate.
            canvas.DrawCharacter(((GlyphCode)(object)span).GetInfo(), span.GetDelimiter(), 0f, 0f, stack);
        }
        else if (((Glyph2)(object)span).Style() != null)
        {
            ((ObjectList)stack.GetExecStack()).Push(new StepAction());
            ((ObjectList)stack.GetExecStack()).Push(((Glyph2)(object)span).Style());
            ((ObjectList)stack.GetExecStack()).Push(new NullSurrogate());
        }
        RegisterSymbol(font, span);
    }

    /// <summary>
    /// Fills the union of the runs' bounds, then draws each run's text with its own font and
    /// transform. It ends at the right edge of those bounds.
    /// </summary>
    public void RenderLines(EvalStack stack, int mode)
    {
        if (Resources != null && Resources.GetRuns().Count > 0)
        {
            CanvasState2 canvas = stack.GetCanvasState();
            RectangleF bounds = Resources.GetRunBounds(mode);
            canvas.FillTextured(bounds, stack);
            for (int index = 0; index < Resources.GetRuns().Count; index++)
            {
                TextRunBuilder2.TextRun run = Resources.GetRuns()[index];
                ConfigSection runFont = run.font;
                Matrix transform = new Matrix();
                // Each run is wrapped in its own push and pop when IsFontObject holds.
                if (IsFontObject(stack))
                {
                    stack.PushDefaultTimestamp();
                }
                // A run without a font uses the canvas font and an identity matrix, so its advance
                // is its raw width.
                if (runFont == null)
                {
                    runFont = (FontMap)(object)stack.GetCanvasState().GetCurrentFont();
                    canvas.ConcatMatrix(transform);
                }
                else
                {
                    transform = run.transform;
                    canvas.ConcatMatrix(transform);
                    canvas.SetResources(runFont);
                }
                canvas.DrawString(null, run.text, 0f, 0f, stack);
                if (IsFontObject(stack))
                {
                    stack.PopNode();
                }
                // Advance is run width times the transform's x scale: 500 × 0.01 moves 5 units.
                stack.GetCanvasState().Translate(run.width * transform.Elements[0], 0d);
            }
            PointF start = canvas.GetCurrentPoint().Value;
            stack.PopNode();
            PointF end = stack.GetCanvasState().GetCurrentPoint().Value;
            // After popping the state, the path moves to the right edge of the fill area at its
            // top y.
            stack.GetCanvasState().GetCurrentPath().MoveTo(bounds.X + bounds.Width, bounds.Y);
        }
    }

    /// <summary>
    /// Sums per-code advances and heights and builds the delimiter string to draw. It returns both
    /// as an object array of string and rectangle. It needs the font's transformed-font reference.
    /// </summary>
    protected internal object[] MeasureText(ConfigSection font, bool isSealed, string text, bool busy)
    {
        ValueList3 encoding = font.GetArray(StringTable5.Lookup(-844877449));
        ConfigSection charStrings = font.GetNode(StringTable5.Lookup(-844877348));
        TransformedFont transformedFont = ((FontReference2)(object)font.GetEntryByName(StringTable5.Lookup(-845041637))).GetTransformedFont();
        float width = 0f;
        float height = 0f;
        StringBuilder builder = new StringBuilder();
        for (int index = 0; index < text.Length; index++)
        {
            int code = text[index];
            NamedKey key = encoding.GetString(code);
            // For a sealed font every positive code is keyed by its decimal text.
            if (isSealed && code > 0)
            {
                key = new NamedKey(code.ToString());
            }
            // For keys whose name contains the lookup string, codes 10 and 13 are skipped and add
            // nothing to the size.
            if (key.Name().Contains(StringTable5.Lookup(-844234002)))
            {
                switch (code)
                {
                    case 10:
                        continue;
                    case 13:
                        continue;
                }
            }
            Outline = GetOrAddNamedSymbol(font, key, busy);
            // A symbol with zero advance is replaced by the char strings entry for the same key
            // when one exists.
            if (Outline.Start2 == 0f && charStrings.ContainsKey3(key))
            {
                Outline = (TextSpan)charStrings.GetEntry(key);
            }
            float scale = 1f;
            // Advances are scaled only for units-per-em above 2048: 4096 over a default of 2048
            // gives a scale of 2.
            if (transformedFont.GetDescriptor().GetHeader().GetUnitsPerEm() > 2048)
            {
                scale = transformedFont.GetDescriptor().GetHeader().GetUnitsPerEm() / transformedFont.GetDescriptor().GetDefaultUnits();
            }
            width += Outline.Start2 * scale;
            height += Outline.Spacing;
            // The drawn text is built from each symbol's delimiter, not from the input chars.
            builder.Append(Outline.GetDelimiter());
        }
        return new object[] { builder.ToString(), new RectangleF(0f, 0f, width, height) };
    }

    private ConfigSection SelectDescendant(int index, ConfigSection font, ValueList3 encoding, ValueList3 descendants, EvalStack stack)
    {
        // The encoding maps the index to a slot in the descendant list. Index 1 with encoding[1] =
        // 3 picks descendants[3].
        int descendantIndex = encoding.GetInt(index);
        ConfigSection descendant = descendants.GetTarget(descendantIndex);
        int type = descendant.GetInt(StringTable5.Lookup(-844776370));
        ConfigSection resolved = ResolveBaseNode(type, descendant, null, stack);
        // A resolved node with a different Id is written back into the slot, so the next selection
        // finds the resolved node.
        if (descendant.Id != resolved.Id)
        {
            descendants.Set(descendantIndex, resolved);
            descendant = resolved;
        }
        // Stores the choice as current and resets the stored int and flag. This ends any pending
        // pair or escape state in the map types.
        font.SetEntryByName(StringTable5.Lookup(-845032113), descendant);
        font.SetInt(StringTable5.Lookup(-845032186), 0);
        font.SetBool(StringTable5.Lookup(-845032100), false);
        ApplyRunFont(descendant);
        return descendant;
    }

    /// <summary>
    /// Gives the run builder the font and its linear matrix, only when a builder exists and the
    /// font has a transformed-font reference.
    /// </summary>
    private void ApplyRunFont(ConfigSection font)
    {
        if (Resources != null && font.GetEntryByName(StringTable5.Lookup(-845041637)) != null)
        {
            float[] elements = font.GetArray(StringTable5.Lookup(-844877527)).ToFloatArray();
            Matrix matrix = new Matrix(elements[0], elements[1], elements[2], elements[3], 0f, 0f);
            Resources.ApplyFont(font, matrix);
        }
    }
}
