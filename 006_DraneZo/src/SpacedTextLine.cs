/*
 * Keeps a text-show line whose operand is an array of strings interleaved with numeric spacing
 * offsets, and edits, splits, measures and rebuilds that array. OnTextChanged decodes the array
 * into plain text plus breakPositions (the text index of each number) and breakOffsets (the
 * numbers in user space), and may add gap characters recorded in insertedBreaks. InsertSpacing,
 * TakeSpacingAdjustment and ClearAdjustment edit the array and then call it so those fields match
 * again. GetTextElements and CreateOperand read the same fields to turn text ranges back into
 * operands, and PrepareMeasurements uses insertedBreaks to keep measurement indices aligned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

/// <summary>
/// Represents a text line shown with explicit spacing offsets between its characters.
/// </summary>
internal sealed partial class SpacedTextLine : TextSegment3
{
    /// <summary>
    /// Returns the field itself, so callers see the same dictionary until OnTextChanged replaces
    /// it; each key and its value are the same text index of an inserted gap character.
    /// </summary>
    internal Dictionary<int, int> GetInsertedBreaks()
    {
        return insertedBreaks;
    }

    private void SetInsertedBreaks(Dictionary<int, int> value)
    {
        insertedBreaks = value;
    }

    public override void ApplyText(NamedBuffer textUnit)
    {
        // Fresh default-transformation options send the run down the same path as a call with null
        // options.
        ApplyText(textUnit, new TextEditOptions(TextEditOptions.LanguageTransformation.Default));
    }

    public override void ApplyText(NamedBuffer textUnit, TextEditOptions editOptions)
    {
        // Null options fall back to the default language transformation instead of failing.
        if (editOptions == null)
        {
            editOptions = new TextEditOptions(TextEditOptions.LanguageTransformation.Default);
        }

        PathTracker source = null;
        PathTracker underline = null;
        // A source line is taken only when this line has no underline operators of its own, while
        // the closest line is looked for in every case; isFinalized makes the cleanup near the end
        // run.
        if (editOptions.ToAttemptGetUnderlineFromSource)
        {
            var clusters = GetCandidateLines(Operators.GetElements(), false);
            if (!HasUnderlineOperators())
            {
                source = FindFirstLine(clusters);
            }
            underline = FindClosestLine(clusters);
            isFinalized = true;
        }

        // The original text is kept so the new text can be compared with it segment by segment.
        var originalCharactersAnalog = GetCharacters().GetOriginalText();
        var addedUnitText = new TextEditState();
        addedUnitText.UpdateLanguageTransform(CurrentState.GetFont().GetMetrics(), textUnit.Key);
        addedUnitText.SetText(textUnit.Key, editOptions.LanguageTransformationBehavior);
        if (editOptions.LanguageTransformationBehavior == TextEditOptions.LanguageTransformation.None)
            addedUnitText.SetPrimaryText(textUnit.Key);
        // True only when the new text has the old length and is not mirrored; only then are the
        // existing offsets reused, otherwise every offset becomes zero and the whole text is added
        // as one run at the end.
        var nonTransformedText = originalCharactersAnalog.Length == textUnit.Key.Length
                                    && !addedUnitText.GetIsMirrored();

        SignatureKey tp = null;
        // A replacement font is sought when the current font is symbolic without underline, or
        // when it cannot resolve the transformed text; otherwise the else branch encodes with the
        // current font.
        if (CurrentState.GetFont().IsSymbolic() && !CurrentState.GetFont().HasUnderline() ||
            !TryResolveRun(new NamedBuffer(addedUnitText.GetTransformedText(), textUnit.Postfix), FontFlags3.ReplaceAnyway, out tp))
        {
            IFontHost replaceFont = null;
            string encodingString = string.Empty;
            ITextCursor cursor;
            var aiMetadata = CurrentState.GetFont() as PdfFontWrapper;
            // For an embedded font without a resource for the text, a font loaded for the text is
            // tried first, and the full renderer list is used only when that load returns null.
            if (aiMetadata != null && aiMetadata.IsUsingEmbeddedFont()
                && !FontMetricsCache.HasResource(aiMetadata.GetMetrics() as OpenTypeFont, textUnit.Key))
            {
                var font = FontMetricsCache.LoadFont(addedUnitText.GetTransformedText());
                if (font != null)
                {
                    FontResolver8.TryProviders(
                        new IFontLookup[] {new CachedFontLoader(font.FontName)},
                        addedUnitText.GetTransformedText(), Context, FontFlags3.ReplaceAnyway, true, true,
                        out cursor, out replaceFont, out encodingString);
                }
                else
                {
                    FontResolver8.TryProvidersWithContext(
                        CreateRenderers(), addedUnitText.GetTransformedText(), Context, FontFlags3.ReplaceAnyway,
                        true, true, new ToggleStateValue(true), out cursor, out replaceFont, out encodingString);
                }

                // The cursor's line, end flag and state, plus the object and generation numbers of
                // its PDF value (null when it has none), form the key for the new run.
                var replaceAIMetadata = cursor.ReadLine();
                var isNoneEncoding = cursor.IsAtEnd();
                var tjMatrix = cursor.GetState();
                int? cs = cursor.GetPdfValue() != null ? cursor.GetPdfValue().GetObjectNumber() : default(int?);
                int? ch = cursor.GetPdfValue() != null ? cursor.GetPdfValue().Generation() : default(int?);
                tp = new SignatureKey(replaceAIMetadata, isNoneEncoding, tjMatrix, cs, ch);
            }

            // Reached when the embedded-font path was skipped or found no font; the options'
            // no-character behaviour is cast to font flags for this attempt.
            if (replaceFont == null)
            {
                var defaultNonSimpleFontAIMetadata = (FontFlags3) editOptions.NoCharacterBehavior;
                FontResolver8.TryProviders(
                        CreateRenderers(), addedUnitText.GetTransformedText(), Context, defaultNonSimpleFontAIMetadata,
                        true, true, out cursor, out replaceFont, out encodingString);

                var replaceAIMetadata = cursor.ReadLine();
                var isNoneEncoding = cursor.IsAtEnd();
                var tjMatrix = cursor.GetState();

                int? cs = cursor.GetPdfValue() != null ? cursor.GetPdfValue().GetObjectNumber() : default(int?);
                int? ch = cursor.GetPdfValue() != null ? cursor.GetPdfValue().Generation() : default(int?);
                tp = new SignatureKey(replaceAIMetadata, isNoneEncoding, tjMatrix, cs, ch);
            }

            // With ThrowException, a change of PostScript name aborts the edit before any operand
            // is touched.
            if (editOptions.NoCharacterBehavior == TextEditOptions.NoCharacterAction.ThrowException
                && CurrentState.GetFont().GetPostScriptName() != replaceFont.GetPostScriptName())
            {
                throw new InvalidOperationException(
                        FormatFontKey(CurrentState.GetFont(), replaceFont, textUnit.Key));
            }

            // The font run is switched only when the resolved font is a different instance.
            if (!ReferenceEquals(CurrentState.GetFont(), replaceFont))
            {
                ApplyFontRun(replaceFont, encodingString, false);
            }
        }
        else
        {
            // The current font can encode the text, so its span gives the run key directly.
            CurrentState.GetFont().TryGetSpan(
                    addedUnitText.GetTransformedText(), out ITextCursor embeddedJustTJMatrix, null);

            var replaceAITMetadata = embeddedJustTJMatrix.ReadLine();
            var isEmbeddedNoneEncoding = embeddedJustTJMatrix.IsAtEnd();
            var embeddedTJTMatrix = embeddedJustTJMatrix.GetState();
            int? namedObjectArr = embeddedJustTJMatrix.GetPdfValue() != null ? embeddedJustTJMatrix.GetPdfValue().GetObjectNumber() : default(int?);
            int? charSpace = embeddedJustTJMatrix.GetPdfValue() != null ? embeddedJustTJMatrix.GetPdfValue().Generation() : default(int?);
            tp = new SignatureKey(replaceAITMetadata, isEmbeddedNoneEncoding, embeddedTJTMatrix, namedObjectArr, charSpace);
        }

        // For old text "Hello" with breaks at 0 and 2 and new text "Hallo", the loop builds [k0,
        // "Ha", k1, "llo"].
        var list = new List<PdfValue>();

        var index = 0;
        foreach (var offset in breakOffsets)
        {
            // Stored offsets are in user space and are converted back to text space; NaN, or text
            // that was transformed, gives zero.
            var kern = ToTextSpace(offset);
            if (!nonTransformedText || double.IsNaN(kern))
            {
                kern = 0;
            }

            var tjIndex = breakPositions[index];

            // Text before the first break has no offset of its own, so it is added once as a
            // leading run; when the font cannot span it, a key built from a decoded constant
            // string is used instead.
            if (index == 0 && tjIndex > 0 && nonTransformedText)
            {
                // Adding prefix to the first operand
                var tjOperator = addedUnitText.GetTransformedText().Substring(0, tjIndex);
                CurrentState.GetFont().TryGetSpan(tjOperator, out ITextCursor prefixCursor, null);
                var opertor = prefixCursor != null
                            ? NodeConversion.FromNode(prefixCursor)
                            : new PdfValue(new SignatureKey(StringDecoder2.GetString(1580726296), false, null, default(int?), default(int?)));
                list.Add(opertor);
            }

            string tjRight = null;
            // Each segment runs to the next break, or to the end of the new text for the last
            // break; Math.Min keeps it inside the new text.
            var nextTjIndex = textUnit.Key.Length;
            if (index < breakOffsets.Length - 1)
            {
                nextTjIndex = Math.Min(breakPositions[index + 1], nextTjIndex);
            }

            var tjSourceLength = nextTjIndex - tjIndex;
            if (tjSourceLength > 0 && nonTransformedText)
            {
                tjRight = addedUnitText.GetTransformedText().Substring(tjIndex, tjSourceLength);
                var sourceOperand = originalCharactersAnalog.Substring(tjIndex, tjSourceLength);
                // If the segment's first character differs, ignoring case, from the original
                // character at that index, the offset before it is dropped: "Hello" to "Jello"
                // with a break at 0 gives kern 0.
                if (tjRight[0].ToString().ToLower() != sourceOperand[0].ToString().ToLower())
                {
                    kern = 0;
                }
            }

            list.Add(new PdfValue(kern));

            if (!string.IsNullOrEmpty(tjRight) && nonTransformedText)
            {
                // Adding postfix to the last operand
                ITextCursor keepJustTjOperator = null;
                CurrentState.GetFont().TryGetSpan(
                    tjRight, out keepJustTjOperator, null);

                var operatorValue = keepJustTjOperator != null
                            ? NodeConversion.FromNode(keepJustTjOperator)
                            : new PdfValue(new SignatureKey(StringDecoder2.GetString(1580726296), false, null, default(int?), default(int?)));
                list.Add(operatorValue);
            }

            index++;
        }

        // When offsets could not be reused, or there were none, the list holds only zeros followed
        // by the whole run built from tp.
        if (!nonTransformedText || breakOffsets.Length == 0)
        {
            // Can be the case when the new text absolutely differs from the original text
            list.Add(new PdfValue(tp));
        }

        // The list is wrapped as the single array operand of the show operator.
        ReplaceOperands(new PdfValue[] { new PdfValue(list.ToArray()) });

        // Runs only after underline lookup: the source line is hidden where it overlaps, removed
        // and the underline redrawn; the underline line's stroking colour is kept as pending paint
        // before that line is removed.
        if (isFinalized)
        {
            if (source != null)
            {
                HideOverlaps(source);
                RemoveLine(source);
                RedrawUnderline(true);

                source = null;
            }

            if (underline != null)
            {
                SetPendingPaint(underline.GetContext().GetGraphicsState().GetStrokingColor(), true);
                RemoveLine(underline);

                underline = null;
            }
        }

        ResetContent();
    }

    /// <summary>
    /// Returns the raw value of a SymbolKey cut to 16 bits (raw 0x10041 gives 0x41), and zero for
    /// null or any other operand.
    /// </summary>
    private int GetCharCode(GlyphInfo operand)
    {
        var statement = 0;
        if (operand == null)
        {
            return statement;
        }

        if (operand is SymbolKey)
        {
            statement = (ushort) ((SymbolKey) operand).GetRawValue();
        }

        return statement;
    }

    /// <summary>
    /// Writes each code in the range as four hex digits and turns each digit pair into one
    /// character, so every code adds two characters; the string object is created against the font
    /// cast to a document context.
    /// </summary>
    private ITextCursor GetDefaultEncoding(IFontHost font, GlyphInfo[] operators, int startIndex, int length)
    {
        int i;
        var encodedText = string.Empty;
        var digits = default(CharQuad);
        for (i = startIndex; i < startIndex + length; i++)
        {
            PdfUtility.WriteHexDigits(GetCharCode(operators[i]), 4, ref digits);
            var asciiText = string.Empty;
            asciiText += PdfUtility.HexPairToChar(digits[0], digits[1]);
            asciiText += PdfUtility.HexPairToChar(digits[2], digits[3]);
            encodedText += asciiText;
        }

        return PdfObjectFactory.CreateStringObjectWithFlag(encodedText, (DocumentContext) font, true);
    }

    /// <inheritdoc />
    protected override IFontLookup[] CreateRenderers()
    {
        // Every lookup is built from the current font and encoding at call time, so a later font
        // change needs a new call.
        return new IFontLookup[]
            {
                new EncodingResolver(CurrentState.GetFont(), CurrentState.GetEncoding()),
                new StandardFontProvider2(CurrentState.GetFont().GetPostScriptName()),
                new CachedFontLoader(CurrentState.GetFont()), new FontResolver6(CurrentState.GetFont(), true)
            }
        ;
    }

    /// <summary>
    /// Moves lines during recomposition, avoids overlapping & changes spacing.
    /// </summary>
    internal void ArrangeLines(List<TextSegment3> strokes, double requiredOffset, double maxRightCoordinateColumnBoundaries)
    {
        // Fewer than two lines, or a shift under 0.05, leaves every line where it is.
        if (strokes.Count < 2 || Math.Abs(requiredOffset) < 0.05)
        {
            return;
        }

        var offsetApplied = false;
        var nextLineBecauseOfLimitBoundaries = false;
        var nextLine = false;

        // The first line's X is the left edge that every wrapped line returns to.
        var origTjR = strokes[0].GetOffsetX(0);
        var offsetCurLine = 0d;
        // Only lines whose largest offset stays under this value give up their spacing.
        var firstTryAffordToMoveChar = 25d;
        foreach (var stroke in strokes)
        {
            var prevOffsetCurLine = offsetCurLine;
            // Spacing taken from a line is added to the running total that shifts later lines
            // left; prevOffsetCurLine was captured first, so a line's own amount never moves that
            // line.
            if (stroke is SpacedTextLine willAttemptToFit && willAttemptToFit.GetMaxAdjustment() < firstTryAffordToMoveChar)
            {
                offsetCurLine += willAttemptToFit.TakeSpacingAdjustment();
            }

            if (Math.Abs(prevOffsetCurLine) > 0.05)
            {
                stroke.PositionText(
                    (float) (stroke.GetOffsetX(0) - prevOffsetCurLine), (float) stroke.GetOffsetY(0),
                    CoordinateOrigin.Descender);
            }

            // Lines before this one are never repositioned below, so requiredOffset only affects
            // this line and those after it.
            var origTjX = stroke.GetOffsetX(0) + requiredOffset;
            var origTjY = stroke.GetOffsetY(0);
            var sourceWidth = stroke.GetWidth();

            // When this line overflows, it wraps to the left edge one row down (1.1 line heights)
            // and requiredOffset becomes its width. Example: edge 10, boundary 100, X 70, width
            // 40, offset 5 gives 115, which exceeds 100, so it moves to X 10.
            if (stroke == this)
            {
                offsetApplied = true;
                if (origTjX + sourceWidth > maxRightCoordinateColumnBoundaries)
                {
                    nextLine = true;
                    requiredOffset = 0;
                    origTjX = origTjR + requiredOffset;
                    origTjY -= stroke.GetLineHeight() * 1.1;
                    stroke.PositionText(
                        (float) origTjX, (float) origTjY, CoordinateOrigin.Descender);
                    requiredOffset = sourceWidth;
                }
            }
            else if (offsetApplied)
            {
                nextLineBecauseOfLimitBoundaries = true;
            }

            // Later lines stay on the row at their shifted X while they fit and nothing has
            // wrapped. After the first wrap each goes to the next row at the left edge plus the
            // widths placed so far, e.g. 10 + 40 = 50 after the line above.
            if (nextLineBecauseOfLimitBoundaries)
            {
                // Line shifted to the end of the row
                if (origTjX + sourceWidth < maxRightCoordinateColumnBoundaries && nextLine == false)
                {
                    // and still has place to stay
                    stroke.PositionText(
                        (float) origTjX, (float) origTjY, CoordinateOrigin.Descender);
                    continue;
                }

                if (nextLine == false)
                {
                    nextLine = true;
                    requiredOffset = 0;
                }

                origTjX = origTjR + requiredOffset;
                origTjY -= stroke.GetLineHeight() * 1.1;
                stroke.PositionText(
                    (float) origTjX, (float) origTjY, CoordinateOrigin.Descender);
                // The next wrapped line starts after the widths of the wrapped lines so far.
                requiredOffset += sourceWidth;
            }
        }
    }

    public override void ApplyTextObject(ITextCursor textFragment)
    {
        // Text is replaced only when the fragment's remaining text differs from the current
        // transformed text; the operand array is then rebuilt from the whole transformed text.
        if (textFragment.ReadRest() != GetCharacters().GetTransformedText())
        {
            GetCharacters().SetText(textFragment.ReadToken());
        }

        var transformedByteMove =
                GetTextElements(0, GetCharacters().GetTransformedText().Length);
        AppendOperands(
            new PdfValue[] {transformedByteMove}, 0d);
    }

    internal void InsertSpacing(int charIndex, double offset)
    {
        // Cleared so TakeSpacingAdjustment can take spacing again after this edit.
        spacingTaken = false;

        // Each inserted gap at or before charIndex + 1 shifts the index by one, from plain-text to
        // gapped-text position. charIndex grows inside the loop, so a gap at 3 moves 5 to 6, and a
        // gap at 7 visited afterwards then counts as well.
        foreach (var item in insertedBreaks)
        {
            if (item.Key <= charIndex + 1)
            {
                charIndex++;
            }
        }

        // Operands up to and including charIndex, the new offset in text space, then the rest; the
        // content is set directly, so OnTextChanged recomputes the break data.
        var listAsArray = CreateOperand(0, charIndex);
        var spacing = listAsArray.GetArray();
        listAsArray = CreateOperand(charIndex + 1, GetCharacters().GetTransformedText().Length - 1);
        var arr = listAsArray.GetArray();
        var bytesList = new List<PdfValue>(spacing.Length + arr.Length + 1);
        bytesList.AddRange(spacing);
        bytesList.Add(new PdfValue(ToTextSpace(offset)));
        bytesList.AddRange(arr);
        TextEntry.Operator.GetContent().SetOperators(new PdfValue[] {new PdfValue(bytesList.ToArray())});
        OnTextChanged();
    }

    /// <summary>
    /// Removes the spacing offsets of the line once and sums them to return the total gap.
    /// </summary>
    /// <returns>Total gap of the removed offsets.</returns>
    internal double TakeSpacingAdjustment()
    {
        // After one call, further calls return zero until InsertSpacing resets the flag.
        if (spacingTaken)
        {
            return 0d;
        }

        spacingTaken = true;
        var total = 0d;
        var operators = TextEntry.Operator.GetContent() as GlyphPositionOperand;
        var opers = operators?.GetRuns();
        if (opers != null)
        {
            // Counts number operands only, which matches breakPositions: OnTextChanged stores one
            // entry per number, in the same order.
            var byteOffset = 0;
            for (var i = 0; i < opers.Length; i++)
            {
                if (!opers[i].IsNumber())
                {
                    continue;
                }

                // Every offset is zeroed and added to the total.
                var oSpace = opers[i].GetDouble();
                total += oSpace;
                opers[i] = new PdfValue(0d);

                if (breakPositions.Length > byteOffset)
                {
                    var indexTj = breakPositions[byteOffset];
                    // At an inserted word gap, part of the offset is kept so the word boundary
                    // stays visible. If the previous character is already a space, the offset is
                    // still zeroed.
                    if (insertedBreaks.ContainsKey(indexTj) && GetCharacters().GetPrimaryText()[indexTj] == ' ')
                    {
                        if (indexTj > 0 && GetCharacters().GetPrimaryText()[indexTj - 1] == ' ')
                        {
                            byteOffset += 1;
                            continue;
                        }

                        // The kept part has the offset's sign and a magnitude of at most 131: 400
                        // keeps 131 and adds 269 to the total, while 50 keeps all 50 and adds
                        // nothing.
                        var kept = Math.Sign(oSpace) * 131d;
                        if (Math.Abs(kept) > Math.Abs(oSpace))
                        {
                            kept = oSpace;
                        }

                        opers[i] = new PdfValue(kept);
                        total -= kept;
                    }
                }

                byteOffset += 1;
            }
        }

        OnTextChanged();
        // The text-space total is returned in user space: 269 at font size 10 gives -2.69 before
        // scaling.
        return ToUserSpace(total);
    }

    /// <summary>
    /// Zeroes the spacing offset at the given operand index if it exists.
    /// </summary>
    /// <param name="spaceIndex">Index of the operand.</param>
    internal void ClearAdjustment(int spaceIndex)
    {
        // The index addresses the operand array, not the text; an index past the end or one that
        // points at a string is ignored, and the break data is recomputed in every case.
        var operators = TextEntry.Operator.GetContent() as GlyphPositionOperand;
        PdfValue[] opers = operators != null ? operators.GetRuns() : null;

        if (opers != null)
        {
            if (spaceIndex <= opers.Length - 1 && opers[spaceIndex].IsNumber())
            {
                opers[spaceIndex] = new PdfValue(0d);
            }
        }

        OnTextChanged();
    }

    internal double GetMaxAdjustment()
    {
        double length;
        // Finds the largest magnitude among number operands and returns it in user space, or zero
        // when there is no run array.
        var higherValue = 0d;
        var operators = TextEntry.Operator.GetContent() as GlyphPositionOperand;
        var operatorsOfOriginalOperator =
            operators != null ? operators.GetRuns() : null;

        if (operatorsOfOriginalOperator != null)
        {
            for (var i = 0; i < operatorsOfOriginalOperator.Length; i++)
            {
                if (operatorsOfOriginalOperator[i].IsNumber())
                {
                    var precisePrevStroke = operatorsOfOriginalOperator[i].GetDouble();

                    length = Math.Abs(precisePrevStroke);

                    if (length > higherValue)
                    {
                        higherValue = length;
                    }
                }
            }
        }

        return Math.Abs(ToUserSpace(higherValue));
    }

    /// <inheritdoc />
    internal override bool TryGetCharIndices(out List<int> cl)
    {
        // Collects operand-array indices of offsets with magnitude of at least 900; when none
        // qualify, the list is set to null and the result is false.
        cl = new List<int>();
        var operators = TextEntry.Operator.GetContent() as GlyphPositionOperand;
        var opsArray = operators != null ? operators.GetRuns() : null;

        if (opsArray != null)
        {
            for (var i = 0; i < opsArray.Length; i++)
            {
                if (opsArray[i].IsNumber()
                    && Math.Abs(opsArray[i].GetDouble()) >= 900d)
                {
                    cl.Add(i);
                }
            }
        }

        if (cl.Count > 0)
        {
            return true;
        }

        cl = null;
        return false;
    }

    /// <summary>
    /// Splits the line at the given operand index and returns the line made of the remaining operands.
    /// </summary>
    /// <param name="pdfSystemSpacingIndex">Position of the operand to do the split.</param>
    /// <returns>The new line, or null when nothing was split off.</returns>
    internal override TextSegment3 SplitAtSpacing(int pdfSystemSpacingIndex)
    {
        double adjustedJustify;
        // Head and tail operands are taken at the index; a leading offset on the tail is trimmed,
        // and its user-space value becomes the gap between this line and the new one.
        Operator operatorOfStrokeClusters = CreateShowOperator();
        var offsetToJustify = 0d;
        var splitStroke = GetHeadOperand(pdfSystemSpacingIndex);
        var subStroke = GetTailOperand(pdfSystemSpacingIndex);
        adjustedJustify = TrimLeadingAdjustment(ref subStroke);
        var splitPerformed = true;

        // An empty head means no split: this line takes the whole tail, moves by the trimmed
        // offset, is hidden, and the method returns null.
        if (splitStroke.GetArray().Length == 0)
        {
            splitStroke = subStroke;
            offsetToJustify = adjustedJustify;
            splitPerformed = false;
            adjustedJustify = 0d;
            SetVisible(false);
        }

        // The baseline Y stays the same; X is reset to StartX plus any offset trimmed in the
        // empty-head case.
        AppendOperands(new PdfValue[] {splitStroke}, 0d);
        PositionText(
            (float) (StartX + offsetToJustify), (float) GetOffsetY(0, CoordinateOrigin.BaseLine),
            CoordinateOrigin.BaseLine);

        if (!splitPerformed)
        {
            return null;
        }

        if (subStroke.GetArray().Length == 0)
        {
            return null;
        }

        // The tail goes into a new show operator inserted right after this line's entry, and the
        // new segment starts at this line's end plus the trimmed gap, with a cloned state.
        operatorOfStrokeClusters.GetContent().SetOperators(new PdfValue[] {subStroke});
        var currentGraphicState = Operators.AddOperatorAfter(TextEntry.GetIndex(), operatorOfStrokeClusters);

        var newStroke = TextSegment3.Create(
                        null, currentGraphicState, BeginEntry, Operators, Context, ShapeCollector,
                        StartX + GetWidth() + adjustedJustify, OriginalStartX,
                        CurrentState.Clone(), FontInfo);
        newStroke.PositionText(
            (float) (StartX + GetWidth() + adjustedJustify), (float) GetOffsetY(0, CoordinateOrigin.BaseLine),
            CoordinateOrigin.BaseLine);

        return newStroke;
    }

    /// <summary>
    /// A leading number is removed only when its user-space value exceeds 0.001, but that value is
    /// returned either way; a leading string returns zero and leaves the operand unchanged.
    /// </summary>
    private double TrimLeadingAdjustment(ref PdfValue operand)
    {
        var elements = operand.GetArray();
        var first = elements[0];
        if (!first.IsNumber())
        {
            return 0d;
        }

        var offset = ToUserSpace(first.GetDouble());
        if (Math.Abs(offset) > 0.001)
        {
            var rest = new PdfValue[elements.Length - 1];
            Array.Copy(elements, 1, rest, 0, rest.Length);
            operand = new PdfValue(rest);
        }

        return offset;
    }

    /// <summary>
    /// Strings are appended to the text; each number records the text length so far as its position
    /// and its user-space value as offset. Example: ["Ab", -250, "c"] at size 10 gives "Abc",
    /// position 2 and offset 2.5 before scaling.
    /// </summary>
    protected override void OnTextChanged()
    {
        var text = new StringBuilder();
        var positions = new List<int>();
        var offsets = new List<double>();
        // Annotations and inserted gaps are reset first, so nothing from the previous text carries
        // over.
        SetAnnotations(new List<CharCode>());
        insertedBreaks = new Dictionary<int, int>();

        var content = TextEntry.Operator.GetContent();
        if (content is IChainable chainable)
        {
            // Chainable content carries no offsets, so breakPositions and breakOffsets end up
            // empty.
            text.Append(ResolveText(chainable.GetValue()));
        }
        else if (content is GlyphPositionOperand glyphOperand)
        {
            var runs = glyphOperand.GetRuns();
            if (runs != null)
            {
                var length = 0;
                for (var i = 0; i < runs.Length; i++)
                {
                    var kind = runs[i].Kind;
                    if (kind == ValueKind.String)
                    {
                        var part = ResolveText(runs[i].GetReference());
                        text.Append(part);
                        length += part.Length;
                    }
                    else if (kind == ValueKind.Integer || kind == ValueKind.Real)
                    {
                        var offset = ComputeScaledWidth(-runs[i].GetDouble() / 1000d * CurrentState.GetFontSize());
                        positions.Add(length);
                        offsets.Add(offset);
                    }
                }
            }
        }

        // Stored before InsertGapSpaces, which reads breakOffsets and may shift breakPositions.
        breakPositions = positions.ToArray();
        breakOffsets = offsets.ToArray();
        // Ideographic text gets no gap characters.
        if (!IsUnspacedScript(text.ToString()))
        {
            InsertGapSpaces(text);
        }

        var result = text.ToString();
        // Without rendered text, or when it equals the result after ligature replacement, the
        // decoded text becomes the primary text; otherwise ApplyRenderedText takes both.
        if (RenderedText == null || LigatureHelper.ReplaceLigatures(result) == RenderedText)
        {
            GetCharacters().SetPrimaryText(result);
            return;
        }

        ApplyRenderedText(RenderedText, result);
    }

    private static bool IsUnspacedScript(string text)
    {
        return FontMatcher3.GetInstance().ClassifyText(text) == FontMatcher3.TextClass.Ideographic;
    }

    private void InsertGapSpaces(StringBuilder text)
    {
        // Text that looks like spaced capitals, with about one offset per character and more than
        // 95% of offsets above 0.04, gets no gap characters.
        if (IsSpacedUppercase(text.ToString()) && Math.Abs(text.Length - breakOffsets.Length) <= 1 && GetPositiveGapRatio() > 0.95)
        {
            return;
        }

        // The base threshold is 130 thousandths of the font size in user space (1.3 at size 10
        // before scaling). When offsets cover more than 90% of the characters and over two thirds
        // are positive, 1.15 times their mean is added, so a mean of 1.0 adds 1.15.
        var threshold = ComputeScaledWidth(130d * GetGraphicsState().GetFontSize() / 1000d);
        if (text.Length != 0 && (double) breakOffsets.Length / text.Length > 0.9)
        {
            var sum = 0d;
            var positiveCount = 0;
            for (var i = 0; i < breakOffsets.Length; i++)
            {
                sum += breakOffsets[i];
                if (breakOffsets[i] > 0.0001)
                {
                    positiveCount++;
                }
            }

            var average = sum / breakOffsets.Length;
            if (average > 0d && (double) positiveCount / breakOffsets.Length > 0.667)
            {
                threshold += average * 1.15;
            }
        }

        var inserted = 0;
        var shiftedPositions = new List<int>();
        // Positions are shifted by the number of gaps already inserted. A wide gap with no space
        // before it gets the decoded gap string at its position, and that index goes into
        // insertedBreaks and stays as the break's position. Example: wide breaks at 2 and 5 give
        // gaps at 2 and 6.
        for (var i = 0; i < breakOffsets.Length; i++)
        {
            var position = breakPositions[i] + inserted;
            shiftedPositions.Add(position);
            if (IsWideGap(threshold, i) && HasNoPrecedingSpace(text, position))
            {
                insertedBreaks.Add(position, position);
                text.Insert(position, StringDecoder2.GetString(1580706615));
                inserted++;
            }
        }

        // With no insertion the shifted positions equal the originals, so the array is left as it
        // is.
        if (inserted == 0)
        {
            return;
        }

        breakPositions = shiftedPositions.ToArray();
    }

    private static bool HasNoPrecedingSpace(StringBuilder text, int position)
    {
        // Position 0 counts as having no preceding space.
        if (position < 1)
        {
            return true;
        }

        return text[position - 1] != ' ';
    }

    /// <summary>
    /// A gap is wide when it reaches a positive threshold, or, for a non-positive threshold, when
    /// it is negative and at or below it. With a positive threshold it is rejected if adding the
    /// previous offset leaves less than half: threshold 1.3 with offsets -1.0 then 1.5 gives 0.5
    /// &lt; 0.65.
    /// </summary>
    private bool IsWideGap(double threshold, int index)
    {
        var gap = breakOffsets[index];
        if (!(threshold > 0d && gap > 0d && gap >= threshold || threshold <= 0d && gap < 0d && gap <= threshold))
        {
            return false;
        }

        return index <= 0 || !(threshold > 0d) || !(gap + breakOffsets[index - 1] < threshold / 2d);
    }

    internal override bool CanApplySize(double size)
    {
        // Returns false for ResourceElement fonts, when there is no run array, or when word
        // spacing is non-zero.
        if (GetGraphicsState().GetFont() is ResourceElement)
        {
            return false;
        }

        var limit = size;
        var operators = TextEntry.Operator.GetContent() as GlyphPositionOperand;
        var opsArray = operators != null ? operators.GetRuns() : null;
        if (opsArray == null)
        {
            return false;
        }

        if (Math.Abs(GetGraphicsState().GetWordSpacing()) > 0.001)
        {
            return false;
        }

        // Character spacing times 1000 raises the limit: size 200 with spacing 0.1 gives 300. Any
        // number operand above it, except the final operand, makes the result true.
        limit += GetGraphicsState().GetCharacterSpacing() * 1000f;
        for (var i = 0; i < opsArray.Length - 1; i++)
        {
            var operand = opsArray[i];
            if (operand.IsNumber() && operand.GetDouble() > limit)
            {
                return true;
            }
        }

        return false;
    }

    protected override PdfValue CreateOperand(int start, int end)
    {
        // Without annotations the text is rebuilt character by character; with them, whole encoded
        // codes are added, so the range widens to the first and last code it touches.
        if (GetAnnotations().Count == 0)
        {
            return GetTextElements(start, end);
        }

        // Example: two codes of length 2 at 0–1 and 2–3 with a request for 1..2 widen to 0..3, and
        // both codes are added.
        FindAnnotationRange(start, end, out var firstCode, out var lastCode, out var firstChar, out var lastChar);
        var from = Math.Min(start, firstChar);
        var to = Math.Max(end, lastChar);
        var breakIndex = FindBreakIndex(from);
        var operands = new List<PdfValue>();
        var text = new StringBuilder();
        var codeIndex = firstCode;
        var position = from;
        // Offsets are added at their break positions after pending text is flushed. An inserted
        // gap uses up one position and adds nothing, each code advances by its length, and past
        // the last code positions advance one at a time.
        while (position <= to)
        {
            if (breakIndex < breakPositions.Length && breakPositions[breakIndex] == position)
            {
                if (text.Length > 0)
                {
                    operands.Add(CreateStringValue(text.ToString()));
                    text.Clear();
                }

                var kern = ToTextSpace(breakOffsets[breakIndex]);
                if (!double.IsNaN(kern))
                {
                    operands.Add(new PdfValue(kern));
                }
                else
                {
                    operands.Add(new PdfValue(0));
                }

                breakIndex++;
            }

            if (insertedBreaks.ContainsKey(position))
            {
                position++;
            }
            else if (codeIndex > lastCode)
            {
                position++;
            }
            else
            {
                var code = GetAnnotations()[codeIndex];
                text.Append(code.GetEncoded());
                position += code.GetLength();
                codeIndex++;
            }
        }

        if (text.Length > 0)
        {
            operands.Add(CreateStringValue(text.ToString()));
        }

        return new PdfValue(operands.ToArray());
    }

    /// <summary>
    /// Walks the codes in order, skipping inserted gap positions before each one, and reports the
    /// first and last codes that overlap start..end with their first and last character positions.
    /// The walk stops at the first code that starts after end; with no overlap, both fall back to
    /// the last code and the position where the walk ended.
    /// </summary>
    private void FindAnnotationRange(int start, int end, out int firstCode, out int lastCode, out int firstChar, out int lastChar)
    {
        firstCode = -1;
        lastCode = -1;
        firstChar = -1;
        lastChar = -1;
        var position = 0;
        for (var codeIndex = 0; codeIndex < GetAnnotations().Count; codeIndex++)
        {
            while (insertedBreaks.ContainsKey(position))
            {
                position++;
            }

            var code = GetAnnotations()[codeIndex];
            var codeStart = position;
            var codeEnd = codeStart + code.GetLength() - 1;
            if (firstCode < 0 && start <= codeEnd && end >= codeStart)
            {
                firstCode = codeIndex;
                firstChar = codeStart;
            }

            if (start <= codeEnd && end >= codeStart)
            {
                lastCode = codeIndex;
                lastChar = codeEnd;
            }

            if (codeStart > end)
            {
                break;
            }

            position = codeEnd + 1;
        }

        if (firstCode < 0)
        {
            firstCode = GetAnnotations().Count - 1;
            firstChar = position;
        }

        if (lastCode < 0)
        {
            lastCode = GetAnnotations().Count - 1;
            lastChar = position;
        }
    }

    /// <summary>
    /// Returns the first break at or after the position, or the break count when there is none.
    /// </summary>
    private int FindBreakIndex(int position)
    {
        for (var i = 0; i < breakPositions.Length; i++)
        {
            if (breakPositions[i] >= position)
            {
                return i;
            }
        }

        return breakPositions.Length;
    }

    /// <summary>
    /// Encodes the text as a string object for the current font, sets its state from the font's
    /// text layout, and wraps it with the object and generation numbers, which are null when the
    /// object has no PDF value.
    /// </summary>
    private PdfValue CreateStringValue(string text)
    {
        var cursor = PdfObjectFactory.CreateStringObjectWithFlag(text, (DocumentContext) GetGraphicsState().GetFont(), true);
        cursor.SetState(GetGraphicsState().GetFont().GetTextLayout());
        var state = cursor.GetState();
        int? objectNumber = cursor.GetPdfValue() != null ? cursor.GetPdfValue().GetObjectNumber() : default(int?);
        int? generation = cursor.GetPdfValue() != null ? cursor.GetPdfValue().Generation() : default(int?);
        return new PdfValue(new SignatureKey(text, true, state, objectNumber, generation));
    }

    /// <summary>
    /// Rebuilds a run array for the transformed text from start to end, clamped to the last index;
    /// it begins at the first break at or after start, or at break 0 when there is none.
    /// </summary>
    protected PdfValue GetTextElements(int start, int end)
    {
        var breakIndex = int.MinValue;
        for (var i = 0; i < breakPositions.Length; i++)
        {
            if (breakPositions[i] >= start && breakIndex < 0)
            {
                breakIndex = i;
            }
        }

        if (breakIndex < 0)
        {
            breakIndex = 0;
        }

        var operands = new List<PdfValue>();
        var text = new StringBuilder();
        var last = Math.Min(end, GetCharacters().GetTransformedText().Length - 1);
        for (var position = start; position <= last; position++)
        {
            // Several breaks may share a position, so all of them are added before the character;
            // at the last break the loop exits instead of moving past the array.
            while (breakPositions.Length != 0 && breakPositions[breakIndex] == position)
            {
                if (text.Length > 0)
                {
                    operands.Add(new PdfValue(CreateRun(text.ToString())));
                }

                var kern = ToTextSpace(breakOffsets[breakIndex]);
                if (!double.IsNaN(kern))
                {
                    operands.Add(new PdfValue(kern));
                }
                else
                {
                    operands.Add(new PdfValue(0));
                }

                text = new StringBuilder();
                if (breakIndex < breakPositions.Length - 1)
                {
                    breakIndex++;
                }
                else
                {
                    break;
                }
            }

            // Inserted gap characters are not added, which restores the offset-only form: "ab", a
            // gap at 2 and "cd", with a break at 2, yield ["ab", offset, "cd"].
            if (!insertedBreaks.ContainsKey(position))
            {
                text.Append(GetCharacters().GetTransformedText()[position]);
            }
        }

        if (text.Length > 0)
        {
            operands.Add(new PdfValue(CreateRun(text.ToString())));
        }

        return new PdfValue(operands.ToArray());
    }

    protected PdfValue[] CreateSingleElement(NamedBuffer source)
    {
        var arr = new PdfValue[1];
        arr[0] = new PdfValue(CreateRun(source));
        return arr;
    }

    /// <inheritdoc />
    protected override Operator CreateShowOperator()
    {
        return Operator.TextShow(-1, new GlyphPositionOperator());
    }

    /// <summary>
    /// Folds word spacing into explicit offsets, but only when word spacing is at least 0.01, the
    /// text contains a space and a run array exists.
    /// </summary>
    internal override void OnBeforeLayout()
    {
        if (Math.Abs(CurrentState.GetWordSpacing()) < 0.01)
        {
            return;
        }

        var space = ' ';
        if (GetCharacters().GetPrimaryText().IndexOf(space) < 0)
        {
            return;
        }

        var operators = TextEntry.Operator.GetContent() as GlyphPositionOperand;
        var opsArray = operators != null ? operators.GetRuns() : null;
        if (opsArray == null)
        {
            return;
        }

        // The operands are split before word spacing is zeroed, because SplitAtWordSpaces reads
        // the current value.
        var operands = SplitAtWordSpaces(opsArray, space);
        CurrentState.SetWordSpacing(0f);
        Operators.SuppressUpdates();
        try
        {
            // Scans backward from this line's entry to its begin entry and removes only the
            // nearest SetWordSpacing operator; updates stay suppressed during the removal and
            // resume even if it throws.
            for (var i = TextEntry.GetIndex() - 1; i >= BeginEntry.GetIndex(); i--)
            {
                if (Operators.GetOperatorAt(i) is SetWordSpacing)
                {
                    Operators.RemoveOperator(Operators.WrapOperatorAt(i));
                    break;
                }
            }
        }
        finally
        {
            Operators.ResumeUpdates();
        }

        ReplaceOperands(new PdfValue[] {new PdfValue(operands)});
        ResetContent();
    }

    internal override void RecalculateForFonts(List<IFontHost> fonts)
    {
        // Only lines whose current font is in the list are recalculated.
        if (!fonts.Contains(CurrentState.GetFont()))
        {
            return;
        }

        var operators = TextEntry.Operator.GetContent() as GlyphPositionOperand;
        var opsArray = operators != null ? operators.GetRuns() : null;
        if (opsArray == null)
        {
            return;
        }

        // Each offset loses the default width times the preceding run's length and that run's
        // measured width, rounded to two places; before any string, the run counts as one
        // character of default width. Example: default 500 and a three-character run of width w
        // turn -100 into -1600 - w. Operands that are neither strings nor numbers are dropped.
        var operands = new List<PdfValue>();
        var defaultWidth = CurrentState.GetFont().GetDefaultWidth();
        var runWidth = defaultWidth;
        var runLength = 1;
        foreach (var operand in opsArray)
        {
            if (operand.Kind == ValueKind.String)
            {
                var cursor = NodeConversion.ToFieldTarget(operand.GetReference(), Context);
                runWidth = ToTextSpace(CurrentState.GetFont().MeasureText(
                    cursor, CurrentState.GetFontSize() * CurrentState.GetHorizontalScaling().GetFactor()));
                runLength = cursor.GetPosition();
                operands.Add(operand);
            }
            else if (operand.IsNumber())
            {
                var adjusted = operand.GetDouble() - defaultWidth * runLength - runWidth;
                operands.Add(new PdfValue(Math.Round(adjusted, 2)));
            }
        }

        ReplaceOperands(new PdfValue[] {new PdfValue(operands.ToArray())});
    }

    /// <summary>
    /// Each space not at the end of a string ends a word that keeps the space, followed by word
    /// spacing times horizontal scaling in text space: at size 10, spacing 2 and scale 1, "a b"
    /// becomes "a ", -200, "b" before scaling. Text after the last space becomes its own run.
    /// </summary>
    private PdfValue[] SplitAtWordSpaces(PdfValue[] operands, char space)
    {
        var result = new List<PdfValue>();
        var pendingSpacing = 0d;
        var rest = string.Empty;
        foreach (var operand in operands)
        {
            if (operand.Kind == ValueKind.String)
            {
                var text = NodeConversion.ToNode(operand, Context).GetEpg().ReadToken();
                if (text.IndexOf(space) < 0)
                {
                    result.Add(operand);
                }
                else
                {
                    rest = text;
                    var lastSpace = -1;
                    for (var i = 0; i < text.Length; i++)
                    {
                        if (text[i] != space)
                        {
                            continue;
                        }

                        // A trailing space keeps the whole remainder as one run and stores the
                        // spacing in user units, for the next number operand to absorb.
                        if (i == text.Length - 1)
                        {
                            result.Add(new PdfValue(CreateRun(rest)));
                            pendingSpacing = CurrentState.GetWordSpacing() * CurrentState.GetHorizontalScaling().GetFactor();
                            rest = string.Empty;
                        }
                        else
                        {
                            var word = CreateRun(text.Substring(lastSpace + 1, i - lastSpace));
                            rest = text.Substring(i + 1);
                            lastSpace = i;
                            result.Add(new PdfValue(word));
                            var spacing = ToTextSpace(CurrentState.GetWordSpacing() * CurrentState.GetHorizontalScaling().GetFactor());
                            result.Add(new PdfValue(spacing));
                        }
                    }

                    if (!string.IsNullOrEmpty(rest))
                    {
                        result.Add(new PdfValue(CreateRun(rest)));
                    }
                }
            }
            else if (operand.IsNumber())
            {
                // A number absorbs pending spacing once; when nothing is pending, it is kept
                // unchanged.
                if (Math.Abs(pendingSpacing) < 0.01)
                {
                    result.Add(operand);
                }
                else
                {
                    var value = operand.GetDouble();
                    value += ToTextSpace(pendingSpacing);
                    result.Add(new PdfValue(value));
                    pendingSpacing = 0d;
                }
            }
        }

        return result.ToArray();
    }

    internal override bool CanSplitAt(int index)
    {
        // Splitting is allowed only at inserted gap positions.
        return insertedBreaks.ContainsKey(index);
    }

    private void PrepareMeasurements(int startIndex, int endIndex, bool includeLast, out int first, out int last)
    {
        // The measurement store is set up for the current text, font and size. A first index below
        // zero is clamped to 0, int.MaxValue maps to the last index, and the method returns early
        // when every entry in range is already cached.
        GetMeasurements(includeLast).Configure(
            GetCharacters().GetPrimaryText(), GetGraphicsState().GetFont(), GetGraphicsState().GetFontSize());
        first = startIndex;
        last = endIndex;

        if (first < 0)
        {
            first = 0;
        }

        if (last == int.MaxValue)
        {
            last = GetCharacters().GetPrimaryText().Length - 1;
        }

        if (GetMeasurements(includeLast).HasAllEntries(first, last))
        {
            return;
        }

        var measured = false;
        var index = 0;
        var operators = TextEntry.Operator.GetContent() as GlyphPositionOperand;
        var opsArray = operators != null ? operators.GetRuns() : null;
        if (opsArray == null)
        {
            return;
        }

        // Walks the runs while keeping index in step with the primary text: strings advance it
        // through MeasureGlyphs, the first string with includeLast as given and later strings with
        // true.
        foreach (var operand in opsArray)
        {
            if (operand.Kind == ValueKind.String)
            {
                var cursor = NodeConversion.ToNode(operand, Context).GetEpg();
                cursor.SetState(CurrentState.GetFont().GetTextLayout());
                MeasureGlyphs(cursor, ref index, first, last, includeLast | measured);
                if (!measured)
                {
                    measured = true;
                }
            }
            else if (operand.IsNumber())
            {
                // An offset becomes the advance of the character before it, or of entry 0 when it
                // leads the text, if that entry lies in first..last: ["ab", -200, "cd"] puts
                // ToUserSpace(-200) on entry 1.
                if (index - 1 >= first || index == 0 && first == 0)
                {
                    if (index - 1 <= last)
                    {
                        var entryIndex = index != 0 ? index - 1 : 0;
                        var localOffsetCache = GetMeasurements(includeLast).GetEntry(entryIndex);
                        localOffsetCache.Advance = ToUserSpace(operand.GetDouble());
                        localOffsetCache.IsValid = true;
                        GetMeasurements(includeLast).SetEntry(entryIndex, localOffsetCache);
                    }
                }

                // Inserted gap characters are in the text but in no string run, so their entry is
                // marked valid and index steps over them.
                if (insertedBreaks.ContainsKey(index))
                {
                    var breakEntry = GetMeasurements(includeLast).GetEntry(index);
                    breakEntry.IsValid = true;
                    GetMeasurements(includeLast).SetEntry(index, breakEntry);
                    index++;
                }
            }
        }
    }

    internal override double MeasureWidth3(int startIndex, int endIndex, bool includeLast)
    {
        // Adds each entry's Ascent and, for every entry except the last unless includeLast is set,
        // its Descent and Advance.
        PrepareMeasurements(startIndex, endIndex, includeLast, out var first, out var last);
        var glyphsWidth = 0d;
        var spacingWidth = 0d;
        for (var i = first; i <= last; i++)
        {
            var entry = GetMeasurements(includeLast).GetEntry(i);
            glyphsWidth += entry.Ascent;
            if (i != last || includeLast)
            {
                spacingWidth += entry.Descent + entry.Advance;
            }
        }

        return glyphsWidth + spacingWidth;
    }

    internal override double MeasureWidthDetailed(int startIndex, int endIndex, bool includeLast,
        out double glyphsWidth, out double spacingWidth, out int spacedCount)
    {
        glyphsWidth = 0d;
        spacingWidth = 0d;
        spacedCount = 0;
        // Gives the same sum as MeasureWidth3, also split into glyph and spacing parts, and counts
        // the spaced entries that have a positive Descent.
        PrepareMeasurements(startIndex, endIndex, includeLast, out var first, out var last);
        var glyphs = 0d;
        var spacing = 0d;
        for (var i = first; i <= last; i++)
        {
            var entry = GetMeasurements(includeLast).GetEntry(i);
            glyphs += entry.Ascent;
            if (i != last || includeLast)
            {
                spacing += entry.Descent + entry.Advance;
                if (entry.Descent > 0d)
                {
                    spacedCount++;
                }
            }
        }

        var total = glyphs + spacing;
        glyphsWidth = glyphs;
        spacingWidth = spacing;
        return total;
    }

    private double ToUserSpace(double value)
    {
        // Converts a text-space offset to a user-space width: -500 at size 12 gives 6 before
        // scaling.
        return ComputeScaledWidth(-value / 1000d * CurrentState.GetFontSize());
    }

    private double ToTextSpace(double value)
    {
        // Converts a user-space width to a text-space offset: 6 at size 12 gives -500 before
        // scaling.
        return ComputeScaledHeight(-value * 1000d / CurrentState.GetFontSize());
    }

    internal override bool IsSpacedUppercase(string text)
    {
        // True when the offset count is within one of the character count, every offset reaches
        // half the base gap threshold (for text longer than one character), and every character is
        // uppercase or punctuation.
        if (Math.Abs(text.Length - breakOffsets.Length) >= 2)
        {
            return false;
        }

        if (!string.IsNullOrEmpty(text) && text.Length > 1)
        {
            var minimum = ComputeScaledWidth(130d * GetGraphicsState().GetFontSize() / 1000d) / 2d;
            foreach (var offset in breakOffsets)
            {
                if (offset < minimum)
                {
                    return false;
                }
            }
        }

        foreach (var character in text)
        {
            if (!char.IsUpper(character) && !char.IsPunctuation(character))
            {
                return false;
            }
        }

        return true;
    }

    private double GetPositiveGapRatio()
    {
        // Share of offsets above 0.04, or 1 when there are none.
        if (breakOffsets.Length == 0)
        {
            return 1d;
        }

        var count = 0;
        foreach (var offset in breakOffsets)
        {
            if (offset > 0.04)
            {
                count++;
            }
        }

        return (double) count / breakOffsets.Length;
    }

    private void ReplaceOperands(PdfValue[] operands)
    {
        AppendOperands(operands, 0d);
    }
}
