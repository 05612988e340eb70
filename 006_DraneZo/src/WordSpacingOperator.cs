/*
 * Keeps a text-array show operator and its editable string in step. RebuildText decodes the
 * array's strings and records each numeric entry as a character position in _originalTabPositions
 * and a text-space gap in _splitPositions. UpdateOriginalText then inserts a string-table entry
 * wherever a gap is wide enough to read as a word break, noting the shifted index in
 * _mappedSpaceIndexes. The rest of the class reads these three collections: GetContentRange,
 * ApplyEdit and InsertSegment turn text plus gaps back into array operands, and DetermineOffsets
 * and MeasureRange feed the gaps into per-glyph metrics. ArrangeLine, ComputeTotalAdjustment and
 * ComputeAdjustment strip justification and reflow a line, and methods such as InsertSegment and
 * ComputeAdjustment call RebuildText after changing entries so the recorded positions match the
 * array.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;

internal sealed partial class WordSpacingOperator : LineItem
{
    /// <summary>
    /// Returns the live dictionary, not a copy. RebuildText replaces it with a new instance, so a
    /// reference held by a caller stops tracking this item after the next rebuild. Keys and values
    /// are the same shifted character index.
    /// </summary>
    internal Dictionary<int, int> GetInsertedIndices()
    {
        return this._mappedSpaceIndexes;
    }

    /// <summary>
    /// Delegates with default language transformation options; the two-argument overload also
    /// supplies those defaults when it is passed null.
    /// </summary>
    public override void ApplyEdit(TextRequest request)
    {
        this.ApplyEdit(request, new TextEditOptions(TextEditOptions.LanguageTransformation.Default));
    }

    /// <summary>
    /// Replaces the shown text with request.Text. It picks or keeps a font able to encode the text,
    /// rebuilds the array operand, optionally restores fill, stroke and underline state, then calls
    /// UpdateText. When the new text has the same length as the source text, the old gaps stay at
    /// their character positions; otherwise every gap becomes zero and the whole encoded text is
    /// appended as one string.
    /// </summary>
    public override void ApplyEdit(TextRequest request, TextEditOptions textEditOptions)
    {
        if (textEditOptions == null)
        {
            textEditOptions = new TextEditOptions(TextEditOptions.LanguageTransformation.Default);
        }
        GraphicsEntry list = null;
        GraphicsEntry list2 = null;
        // Appearance is captured before the operands are replaced, because the graphics entries
        // are read from the current content range; line state is captured only when there is no
        // underline.
        if (textEditOptions.ToAttemptGetUnderlineFromSource)
        {
            List<GraphicsEntry> list3 = this.GetEntriesInRange(this.contents.GetRange());
            if (!this.HasUnderline())
            {
                list = this.GetLineState(list3);
            }
            list2 = this.GetUnderline(list3);
            this.restoreAppearance = true;
        }
        string text = this.GetEditor().GetSourceText();
        TextEditor toUnicodeComposer = new TextEditor();
        toUnicodeComposer.AddText(request.Text, textEditOptions.LanguageTransformationBehavior);
        // With no transformation, the composer's original text is the raw request text.
        if (textEditOptions.LanguageTransformationBehavior == TextEditOptions.LanguageTransformation.None)
        {
            toUnicodeComposer.SetOriginalText(request.Text);
        }
        // Gap reuse depends on equal lengths, because the positions in _originalTabPositions index
        // the old text and only line up with the new text when nothing has shifted.
        bool areLengthsEqual = text.Length == request.Text.Length;
        FontProgram text2 = null;
        // A font search runs when the current font is a full embedded program or when encoding the
        // composed text fails; otherwise the else branch keeps the current font. TryEncode may
        // already fill text2 before the search runs.
        if (this.textState.GetFont().IsEmbedded() && !this.textState.GetFont().IsSubset() || !this.TryEncode(new TextRequest(toUnicodeComposer.GetComposedText(), request.State), EncodingMode.UseStandardFont, out text2))
        {
            FontInfo font = null;
            string text3 = string.Empty;
            CachedPageSource cachedSource = this.textState.GetFont() as CachedPageSource;
            // For a cached font whose data cannot render the request, the code first looks for a
            // substitute font for the composed text. If none is found, it searches with
            // FontSearchOptions.
            if (cachedSource != null && cachedSource.IsImageCached() && !FontHelper.Supports(cachedSource.GetFontData() as FontData, request.Text))
            {
                Font fontForNoEncodings = FontHelper.FindSubstituteFont(toUnicodeComposer.GetComposedText());
                if (fontForNoEncodings != null)
                {
                    TextLayoutEngine.FindFont(new FontEncoding[]
                    {
                        new FontResourceEncoder(fontForNoEncodings.FontName)
                    }, toUnicodeComposer.GetComposedText(), this.context, EncodingMode.UseStandardFont, true, true, out text2, out font, out text3);
                }
                else
                {
                    TextLayoutEngine.FindFontWithOptions(this.CreateOperands(), toUnicodeComposer.GetComposedText(), this.context, EncodingMode.UseStandardFont, true, true, new FontSearchOptions(true), out text2, out font, out text3);
                }
            }
            // This is the fallback search with the candidates from CreateOperands.
            // NoCharacterBehavior is cast to EncodingMode by numeric value, so the two enums'
            // values must stay aligned.
            if (font == null)
            {
                EncodingMode searchEncodingOptions = EncodingMode.UseStandardFont;
                if (textEditOptions != null)
                {
                    searchEncodingOptions = (EncodingMode)textEditOptions.NoCharacterBehavior;
                }
                TextLayoutEngine.FindFont(this.CreateOperands(), toUnicodeComposer.GetComposedText(), this.context, searchEncodingOptions, true, true, out text2, out font, out text3);
            }
            // In ThrowException mode, a font of a different type is rejected before SetFont runs,
            // so the current font stays in place.
            if (textEditOptions.NoCharacterBehavior == TextEditOptions.NoCharacterAction.ThrowException && this.textState.GetFont().GetFontType() != font.GetFontType())
            {
                throw new InvalidOperationException(this.BuildFontMismatchMessage(this.textState.GetFont(), font, request.Text));
            }
            // SetFont runs only when the search returned a different object, so an unchanged font
            // is not set again.
            if (!object.ReferenceEquals(this.textState.GetFont(), font))
            {
                this.SetFont(font, text3);
            }
        }
        else
        {
            // The current font is kept and resolves the composed text into text2.
            this.textState.GetFont().TryResolve(toUnicodeComposer.GetComposedText(), out text2, null);
        }
        List<IPdfValue> list4 = new List<IPdfValue>();
        int num = 0;
        // Each pass emits one gap and then the text run up to the next gap. Example: text "ab cd"
        // in both old and new, positions [2]: because position 2 is above 0, the leading run "ab"
        // goes first, then the gap number, then " cd".
        foreach (double num2 in this._splitPositions)
        {
            // CalculateTabSize turns the text-space gap back into array units. A NaN result and a
            // length mismatch both give a zero gap.
            double num3 = this.CalculateTabSize(num2);
            if (!areLengthsEqual || double.IsNaN(num3))
            {
                num3 = 0.0;
            }
            int num4 = this._originalTabPositions[num];
            // Only the first gap emits the text in front of it, since each pass's run covers the
            // text up to the next gap. A run the font cannot resolve is replaced by a string-table
            // fallback string.
            if (num == 0 && num4 > 0 && areLengthsEqual)
            {
                string operand = request.Text.Substring(0, num4);
                FontProgram showText = null;
                this.textState.GetFont().TryResolve(operand, out showText, null);
                list4.Add((IPdfValue)(showText ?? CurveFactory.CreateString(StringTable.Get(-319996233), this.context)));
            }
            string operand2 = null;
            int num5 = request.Text.Length;
            // A run ends at the next gap's position, clamped to the text length, so the last gap's
            // run reaches the end.
            if (num < this._splitPositions.Length - 1)
            {
                num5 = Math.Min(this._originalTabPositions[num + 1], num5);
            }
            int num6 = num5 - num4;
            if (num6 > 0 && areLengthsEqual)
            {
                operand2 = request.Text.Substring(num4, num6);
                string text4 = text.Substring(num4, num6);
                // If the run's first character changed, the gap in front of it drops to zero.
                if (operand2[0] != text4[0])
                {
                    num3 = 0.0;
                }
            }
            list4.Add((IPdfValue)new PdfNumberValue(num3));
            if (!string.IsNullOrEmpty(operand2) && areLengthsEqual)
            {
                FontProgram showText2 = null;
                this.textState.GetFont().TryResolve(operand2, out showText2, null);
                list4.Add((IPdfValue)(showText2 ?? CurveFactory.CreateString(StringTable.Get(-319996233), this.context)));
            }
            num++;
        }
        // With no gaps, or with different lengths, the encoded whole text text2 follows any zero
        // gaps already added.
        if (!areLengthsEqual || this._splitPositions.Length == 0)
        {
            list4.Add((IPdfValue)text2);
        }
        this.UpdateOperands(CurveFactory.CreateArray(this.context, list4.ToArray()));
        // Restoring runs after UpdateOperands so it applies to the rebuilt operator; the locals
        // are cleared after use.
        if (this.restoreAppearance)
        {
            if (list != null)
            {
                this.ApplyFillState(list);
                this.ApplyStrokeState(list);
                this.SetRenderingMode(true);
                list = null;
            }
            if (list2 != null)
            {
                this.ApplyStrokeState(list2);
                this.SetLineWidth(list2.GetGraphicsState().GetTextState().GetLineWidth(), true);
                list2 = null;
            }
        }
        this.UpdateText();
    }

    /// <summary>
    /// Builds the candidate encoders passed to TextLayoutEngine.FindFont, all derived from the
    /// current font: its resources, its font type, the font itself and a byte encoder.
    /// </summary>
    protected override FontEncoding[] CreateOperands()
    {
        FontEncoding[] array = new FontEncoding[4];
        array[0] = new ResourceFontEncoding(this.textState.GetFont(), this.textState.GetResources());
        array[1] = new FontNameEncoder(this.textState.GetFont().GetFontType());
        array[2] = new FontResourceEncoder(this.textState.GetFont());
        array[3] = new ByteEncoder(this.textState.GetFont(), true);
        return array;
    }

    /// <summary>
    /// Reflows the items of one line after this item's width changed by diffLength. sizeRatio is
    /// the right bound that x plus width is checked against, and positionToChange, the first item's
    /// x, is where wrapped items restart. Example: first x 50, bound 300, this item at x 200 with
    /// width 80, diffLength 30. Since 230 + 80 &gt; 300, it moves to x 50 one line down and
    /// diffLength becomes 80. A next item of width 40 then lands at x 130 and diffLength grows to
    /// 120.
    /// </summary>
    internal void ArrangeLine(List<LineItem> tabsPositions, double diffLength, double sizeRatio)
    {
        // Fewer than two items, or a change under 0.05, leaves the line unchanged.
        if (tabsPositions.Count < 2 || Math.Abs(diffLength) < 0.05)
        {
            return;
        }
        bool flag = false;
        bool flag2 = false;
        bool lineNumSplitsInited = false;
        double num3 = 0.0;
        double positionToChange = tabsPositions[0].GetX(0);
        foreach (LineItem weave in tabsPositions)
        {
            // num4 holds the width freed by earlier WordSpacingOperator items.
            // ComputeTotalAdjustment adds the current item's freed width only after num4 is read,
            // so an item's own freed space moves only the items after it.
            double num4 = num3;
            bool flag3 = weave.GetType() == typeof(WordSpacingOperator);
            if (flag3)
            {
                num3 += ((WordSpacingOperator)weave).ComputeTotalAdjustment();
            }
            if (Math.Abs(num4) > 0.05)
            {
                weave.MoveTo((float)(weave.GetX(0) - num4), (float)weave.GetY(0), PositionMode.UpdateOperators);
            }
            double num5 = weave.GetX(0) + diffLength;
            double num6 = weave.GetY(0);
            double num7 = weave.GetWidth();
            if (weave == this)
            {
                flag = true;
                // This item wraps when its shifted right edge passes the bound, dropping 1.1 line
                // heights. diffLength then becomes its width, so following items queue after it on
                // the new line.
                if (num5 + num7 > sizeRatio)
                {
                    lineNumSplitsInited = true;
                    diffLength = 0.0;
                    num5 = positionToChange + diffLength;
                    num6 -= weave.GetLineHeight() * 1.1;
                    weave.MoveTo((float)num5, (float)num6, PositionMode.UpdateOperators);
                    diffLength = num7;
                }
            }
            else
            {
                // flag2 turns on only for items after this one; earlier items only get the
                // leftward shift above.
                if (flag)
                {
                    flag2 = true;
                }
            }
            if (!flag2)
            {
                continue;
            }
            // Until the first wrap, items that still fit just shift by diffLength; once a wrap has
            // happened, every later item goes to the lower line.
            if (num5 + num7 < sizeRatio && !lineNumSplitsInited)
            {
                weave.MoveTo((float)num5, (float)num6, PositionMode.UpdateOperators);
                continue;
            }
            // The first wrapping item starts at positionToChange, and each wrapped item then
            // advances diffLength by its width.
            if (!lineNumSplitsInited)
            {
                lineNumSplitsInited = true;
                diffLength = 0.0;
            }
            num5 = positionToChange + diffLength;
            num6 -= weave.GetLineHeight() * 1.1;
            weave.MoveTo((float)num5, (float)num6, PositionMode.UpdateOperators);
            diffLength += num7;
        }
    }

    /// <summary>
    /// Rebuilds the operands from the editor's whole composed text through GetContentRange, which
    /// puts the recorded gaps back and skips inserted indices.
    /// </summary>
    public override void TranslateText(FontProgram newText)
    {
        List<IPdfValue> list = this.GetContentRange(0, this.GetEditor().GetComposedText().Length);
        this.SetOperands(list, 0.0);
    }

    /// <summary>
    /// Inserts a gap of diffWidthStatic (in text space) after the character at the adjusted caret,
    /// re-enables justification handling and rebuilds the text.
    /// </summary>
    internal void InsertSegment(int caretPosition, double diffWidthStatic)
    {
        this._removeJustification = false;
        // The caret moves past each inserted index at or before caret plus one. Example: caret 4
        // with an inserted index 2 gives 5, so characters 0..5, the new gap and 6..end form the
        // new array.
        int num = caretPosition;
        foreach (KeyValuePair<int, int> keyValuePair in this._mappedSpaceIndexes)
        {
            if (keyValuePair.Key <= num + 1)
            {
                num++;
            }
        }
        List<IPdfValue> list = new List<IPdfValue>();
        // Both ranges come back as single-array lists, and GetContentRange treats the end index as
        // inclusive.
        EntryList operation = (EntryList)this.GetContentRange(0, num)[0];
        EntryList operation2 = (EntryList)this.GetContentRange(num + 1, this.GetEditor().GetComposedText().Length - 1)[0];
        foreach (IPdfValue item in operation)
        {
            list.Add(item);
        }
        list.Add((IPdfValue)CurveFactory.CreateNumber(this.CalculateTabSize(diffWidthStatic)));
        foreach (IPdfValue item2 in operation2)
        {
            list.Add(item2);
        }
        EntryList operation3 = CurveFactory.CreateArray(this.context, list.ToArray());
        List<IPdfValue> operands = new List<IPdfValue>(new IPdfValue[]
        {
            operation3
        });
        this.operatorNode.Operator.ClearOperands();
        this.operatorNode.Operator.GetOperands().AddRange(operands);
        this.RebuildText();
    }

    /// <summary>
    /// Strips every justification gap and returns the freed width in text space, once until
    /// InsertSegment clears _removeJustification. At an inserted break over a space whose previous
    /// character is not a space, up to 131 units stay so the word break remains visible. Example:
    /// entries -500 (at such a break) and -20 keep -131, so total goes to -369 then -389, and
    /// CalculateTextOffset(-389) is returned.
    /// </summary>
    internal double ComputeTotalAdjustment()
    {
        if (this._removeJustification)
        {
            return 0.0;
        }
        this._removeJustification = true;
        double total = 0.0;
        for (int i = 0; i < this.operatorNode.Operator.GetOperands().Count; i++)
        {
            IPdfValue value = (IPdfValue)this.operatorNode.Operator.GetOperands()[i].GetValue();
            if (value.IsArray())
            {
                EntryList entries = value.AsArray();
                // tabIndex follows numeric entries in order, which matches _originalTabPositions
                // because RebuildText records one position per number.
                int tabIndex = 0;
                for (int j = 0; j < entries.Count; j++)
                {
                    if (entries[j].IsNumber())
                    {
                        double adjustment = entries[j].AsNumber().GetValue();
                        total += adjustment;
                        entries[j].AsNumber().SetValue(0.0);
                        if (this._originalTabPositions.Length > tabIndex)
                        {
                            int position = this._originalTabPositions[tabIndex];
                            if (this._mappedSpaceIndexes.ContainsKey(position) && this.GetEditor().GetText()[position] == ' ')
                            {
                                // A second consecutive space keeps no gap; its entry stays zero.
                                if (position > 0 && this.GetEditor().GetText()[position - 1] == ' ')
                                {
                                    tabIndex++;
                                    continue;
                                }
                                double kept = Math.Sign(adjustment) * 131.0;
                                if (Math.Abs(kept) > Math.Abs(adjustment))
                                {
                                    kept = adjustment;
                                }
                                entries[j].AsNumber().SetValue(kept);
                                total -= kept;
                            }
                        }
                        tabIndex++;
                    }
                }
            }
        }
        // RebuildText refreshes the positions and gaps from the edited entries before the
        // array-unit total is converted to text space.
        this.RebuildText();
        return this.CalculateTextOffset(total);
    }

    /// <summary>
    /// Works like ComputeTotalAdjustment but stops once the removed amount reaches width. limit is
    /// width in array units, negative for a positive width. Entries are zeroed in order until total
    /// would pass limit, and the crossing entry keeps the rest, rounded to one decimal. Example:
    /// limit -300 with entries -200 then -250: the first is zeroed (total -200), and the second
    /// keeps -250 - 200 + 300 = -150, so total lands on -300.
    /// </summary>
    internal double ComputeAdjustment(double width)
    {
        if (this._removeJustification)
        {
            return 0.0;
        }
        double limit = this.CalculateTabSize(width);
        double total = 0.0;
        for (int i = 0; i < this.operatorNode.Operator.GetOperands().Count; i++)
        {
            IPdfValue value = (IPdfValue)this.operatorNode.Operator.GetOperands()[i].GetValue();
            if (value.IsArray())
            {
                EntryList entries = value.AsArray();
                int tabIndex = 0;
                for (int j = 0; j < entries.Count; j++)
                {
                    if (entries[j].IsNumber())
                    {
                        double kept = 0.0;
                        // Once total is at or below limit, later entries stay unchanged. A
                        // negative width gives a positive limit, so nothing is touched and zero is
                        // returned.
                        if (!(total <= limit))
                        {
                            double adjustment = entries[j].AsNumber().GetValue();
                            if (total + adjustment <= limit)
                            {
                                kept = adjustment + total - limit;
                                total += adjustment - kept;
                                entries[j].AsNumber().SetValue(Math.Round(kept, 1));
                            }
                            else
                            {
                                total += adjustment;
                                entries[j].AsNumber().SetValue(0.0);
                                if (this._originalTabPositions.Length > tabIndex)
                                {
                                    int position = this._originalTabPositions[tabIndex];
                                    if (this._mappedSpaceIndexes.ContainsKey(position) && this.GetEditor().GetText()[position] == ' ')
                                    {
                                        if (position > 0 && this.GetEditor().GetText()[position - 1] == ' ')
                                        {
                                            tabIndex++;
                                            continue;
                                        }
                                        kept = Math.Sign(adjustment) * 131.0;
                                        if (Math.Abs(kept) > Math.Abs(adjustment))
                                        {
                                            kept = adjustment;
                                        }
                                        entries[j].AsNumber().SetValue(kept);
                                        total -= kept;
                                    }
                                }
                                tabIndex++;
                            }
                        }
                    }
                }
            }
        }
        this.RebuildText();
        return this.CalculateTextOffset(total);
    }

    /// <summary>
    /// Finds the first numeric entry of at least 4000 array units in magnitude, four times the font
    /// size, and returns its index within its array, or int.MaxValue when there is none.
    /// </summary>
    internal override bool TryFindLargeGap(out int index)
    {
        for (int i = 0; i < this.operatorNode.Operator.GetOperands().Count; i++)
        {
            IPdfValue value = (IPdfValue)this.operatorNode.Operator.GetOperands()[i].GetValue();
            if (value.IsArray())
            {
                EntryList entries = value.AsArray();
                for (int j = 0; j < entries.Count; j++)
                {
                    if (entries[j].IsNumber() && Math.Abs(entries[j].AsNumber().GetValue()) >= 4000.0)
                    {
                        index = j;
                        return true;
                    }
                }
            }
        }
        index = int.MaxValue;
        return false;
    }

    /// <summary>
    /// Splits the array at an entry index, which counts array entries, not characters. Entries
    /// before caretPosition stay here; the rest go to a new operator in contents, wrapped in a new
    /// LineItem placed after this item's new width.
    /// </summary>
    internal override LineItem SplitAt(int caretPosition)
    {
        Operator @operator = this.CreateOperator();
        double shift = 0.0;
        List<IPdfValue> before = this.GetOperandsBefore(caretPosition);
        List<IPdfValue> after = this.GetOperandsFrom(caretPosition);
        // A leading numeric entry of the second half is removed and its offset returned, so the
        // new item starts where that gap put it instead of carrying the gap.
        double hangingBeforeWidth = this.CalculateHangingBeforeWidth(ref after);
        // When nothing comes before the split, this item takes the whole second half and moves
        // right by the removed gap, and no new item is made.
        if ((before[0] as EntryList).Count == 0)
        {
            before = after;
            shift = hangingBeforeWidth;
            after = null;
            hangingBeforeWidth = 0.0;
            this.SetHasText(false);
        }
        this.SetOperands(before, 0.0);
        this.MoveTo((float)(this.positionX + shift), (float)this.GetY(0, PositionMode.UpdateOperators), PositionMode.UpdateOperators);
        if (after == null)
        {
            return null;
        }
        // A second half that ends up empty produces no new item.
        if ((after[0] as EntryList).Count == 0)
        {
            return null;
        }
        @operator.GetOperands().AddRange(after);
        // The new operator is inserted at this operator's index. The new item is placed at this
        // item's x plus its new width plus the removed gap, on the same y.
        OperatorList.Node node = this.contents.Insert(this.operatorNode.GetIndex(), @operator);
        LineItem item = LineItem.Create(null, node, this.startNode, this.contents, this.context, this.page, this.positionX + this.GetWidth() + hangingBeforeWidth, this.positionY, this.textState.Clone(), this.options);
        item.MoveTo((float)(this.positionX + this.GetWidth() + hangingBeforeWidth), (float)this.GetY(0, PositionMode.UpdateOperators), PositionMode.UpdateOperators);
        return item;
    }

    /// <summary>
    /// Collects the first index entries of each array operand into one new array, clamping index to
    /// each array's length; non-array operands are left out.
    /// </summary>
    private List<IPdfValue> GetOperandsBefore(int index)
    {
        List<IPdfValue> list = new List<IPdfValue>();
        for (int i = 0; i < this.operatorNode.Operator.GetOperands().Count; i++)
        {
            IPdfValue value = (IPdfValue)this.operatorNode.Operator.GetOperands()[i].GetValue();
            if (value.IsArray())
            {
                EntryList entries = value.AsArray();
                int count = Math.Min(index, entries.Count);
                for (int j = 0; j < count; j++)
                {
                    list.Add(entries[j]);
                }
            }
        }
        EntryList result = CurveFactory.CreateArray(this.context, list.ToArray());
        return new List<IPdfValue>(new IPdfValue[]
        {
            result
        });
    }

    /// <summary>
    /// Counterpart of GetOperandsBefore: takes entries from index to the end of each array operand,
    /// and an index past the end adds nothing.
    /// </summary>
    private List<IPdfValue> GetOperandsFrom(int index)
    {
        List<IPdfValue> list = new List<IPdfValue>();
        for (int i = 0; i < this.operatorNode.Operator.GetOperands().Count; i++)
        {
            IPdfValue value = (IPdfValue)this.operatorNode.Operator.GetOperands()[i].GetValue();
            if (value.IsArray())
            {
                EntryList entries = value.AsArray();
                for (int j = index; j < entries.Count; j++)
                {
                    list.Add(entries[j]);
                }
            }
        }
        EntryList result = CurveFactory.CreateArray(this.context, list.ToArray());
        return new List<IPdfValue>(new IPdfValue[]
        {
            result
        });
    }

    /// <summary>
    /// Returns the text-space offset of the first entry when it is an IContentValue, removing that
    /// entry when the offset exceeds 0.001 in size. An empty array or any other first entry gives
    /// zero. Example: -500 at font size 10 gives 5 before ToTextSpace.
    /// </summary>
    private double CalculateHangingBeforeWidth(ref List<IPdfValue> lines)
    {
        EntryList entries = lines[0] as EntryList;
        IContentValue first = entries.Count > 0 ? entries[0] as IContentValue : null;
        if (first == null)
        {
            return 0.0;
        }
        double num = this.CalculateTextOffset(first.GetValue());
        if (Math.Abs(num) > 0.001)
        {
            entries.RemoveAt(0);
        }
        return num;
    }

    /// <summary>
    /// Rebuilds the decoded text and the gap tables from the current operands. For each numeric
    /// entry it records how many characters have been decoded so far in that array (num restarts
    /// per array) and the gap ToTextSpace(-n/1000 × font size). It then lets UpdateOriginalText add
    /// break entries and pushes the text to the editor, or to the parent segment when there is one.
    /// </summary>
    protected override void RebuildText()
    {
        StringBuilder stringBuilder = new StringBuilder();
        List<int> list = new List<int>();
        List<double> list2 = new List<double>();
        // A new dictionary is made here, so indices from an earlier rebuild do not carry over.
        this._mappedSpaceIndexes = new Dictionary<int, int>();
        for (int i = 0; i < this.operatorNode.Operator.GetOperands().Count; i++)
        {
            IPdfValue sdkRichOperand = (IPdfValue)this.operatorNode.Operator.GetOperands()[i].GetValue();
            if (sdkRichOperand.IsString())
            {
                // Plain string operands add text but do not count toward gap positions.
                stringBuilder.Append(this.DecodeString(sdkRichOperand.AsString()));
            }
            else if (sdkRichOperand.IsArray())
            {
                EntryList sdkLineGroup = sdkRichOperand.AsArray();
                int num = 0;
                for (int j = 0; j < sdkLineGroup.Count; j++)
                {
                    if (sdkLineGroup[j].IsString())
                    {
                        string text = string.Empty;
                        text = this.DecodeString(sdkLineGroup[j].AsString());
                        stringBuilder.Append(text);
                        num += text.Length;
                    }
                    else if (sdkLineGroup[j].IsNumber())
                    {
                        double item = this.ToTextSpace(-sdkLineGroup[j].AsNumber().GetValue() / 1000.0 * this.textState.GetFontSize());
                        list.Add(num);
                        list2.Add(item);
                    }
                }
            }
        }
        this._originalTabPositions = list.ToArray();
        this._splitPositions = list2.ToArray();
        this.UpdateOriginalText(stringBuilder);
        if (this.parentSegment == null)
        {
            this.GetEditor().SetOriginalText(stringBuilder.ToString());
            return;
        }
        this.UpdateSegmentText(this.parentSegment, stringBuilder.ToString());
    }

    /// <summary>
    /// Inserts a string-table entry into the text at each gap wide enough to count as a word break,
    /// records the shifted index in _mappedSpaceIndexes and shifts _originalTabPositions to match.
    /// </summary>
    private void UpdateOriginalText(StringBuilder stringChars)
    {
        // Spaced-out capital words with about one gap per character, and nearly all gaps above
        // 0.04, get no inserted breaks.
        if (this.IsUpperCaseWord(stringChars.ToString()) && Math.Abs(stringChars.Length - this._splitPositions.Length) <= 1 && this.GetWordsSplitRatio() > 0.95)
        {
            return;
        }
        // The base threshold is 130 thousandths of the font size. In letter-spaced text (more than
        // 0.9 gaps per character) where over two thirds of the gaps are positive, the mean gap
        // times 1.15 is added, so ordinary letter spacing does not count as a break.
        double num = this.ToTextSpace(130.0 * this.GetTextState().GetFontSize() / 1000.0);
        if (stringChars.Length != 0 && (double)this._splitPositions.Length / (double)stringChars.Length > 0.9)
        {
            double num2 = 0.0;
            int num3 = 0;
            for (int i = 0; i < this._splitPositions.Length; i++)
            {
                num2 += this._splitPositions[i];
                if (this._splitPositions[i] > 0.0001)
                {
                    num3++;
                }
            }
            double num4 = num2 / (double)this._splitPositions.Length;
            if (num4 > 0.0 && (double)num3 / (double)this._splitPositions.Length > 0.667)
            {
                num += num4 * 1.15;
            }
        }
        int num5 = 0;
        List<int> list = new List<int>();
        for (int j = 0; j < this._splitPositions.Length; j++)
        {
            // Each insertion shifts later indices by one, so positions [3, 7] with both gaps
            // qualifying become [3, 8].
            int num6 = this._originalTabPositions[j] + num5;
            list.Add(num6);
            if (this.SpaceTargetPositionWasNotFound(num, j))
            {
                this._mappedSpaceIndexes.Add(num6, num6);
                stringChars.Insert(num6, StringTable.Get(-319888405));
                num5++;
            }
        }
        // With no insertions, the shifted list equals the original, so the array is kept as it is.
        if (num5 == 0)
        {
            return;
        }
        this._originalTabPositions = list.ToArray();
    }

    /// <summary>
    /// Returns true when the gap counts as a word break: same sign as the threshold and at least as
    /// large (for a threshold of zero or less, the gap must be negative and at or below it). A
    /// positive gap is still rejected when it plus the previous gap is under half the threshold.
    /// Example: threshold 2, gap 2.5 after -1.8 sums to 0.7, below 1.
    /// </summary>
    private bool SpaceTargetPositionWasNotFound(double targetSpaceSize, int currentTabIndex)
    {
        double num = this._splitPositions[currentTabIndex];
        if (!(targetSpaceSize > 0.0 && num > 0.0 && num >= targetSpaceSize) && !(targetSpaceSize <= 0.0 && num < 0.0 && num <= targetSpaceSize))
        {
            return false;
        }
        if (currentTabIndex > 0 && targetSpaceSize > 0.0 && num + this._splitPositions[currentTabIndex - 1] < targetSpaceSize / 2.0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reorders the strings of the first array operand left to right by where they are drawn, and
    /// recomputes the gaps between them. Each string's x is the previous x plus the previous width
    /// plus the latest gap. Example at x 100: string A of width 10, a gap of -25, then string B of
    /// width 5. A sits at 100 and B at 85, so the new array is B, a gap for 100 - 85 - 5 = 10, then
    /// A, and the item moves to 85.
    /// </summary>
    internal override void RealignContent()
    {
        double x = this.positionX;
        double minX = x;
        double epsilon = 0.0;
        List<IPdfValue> operands = new List<IPdfValue>();
        EntryList entries = this.operatorNode.Operator.GetOperands()[0].GetValue() as EntryList;
        SortedDictionary<double, FontProgram> byPosition = new SortedDictionary<double, FontProgram>();
        Dictionary<FontProgram, double> widths = new Dictionary<FontProgram, double>();
        double lastWidth = 0.0;
        double gap = 0.0;
        for (int i = 0; i < entries.Count; i++)
        {
            IPdfValue item = entries[i];
            if (item.IsString())
            {
                FontProgram text = item.AsString();
                text.SetEncoding(this.textState.GetFont().GetEncoding());
                double width = this.MeasureString(text, 0, text.GetLength() - 1, false);
                x += lastWidth + gap;
                // SortedDictionary keys must be unique, so a string drawn at an occupied x is
                // nudged by 0.001, and the next string takes the nudge off again.
                if (byPosition.ContainsKey(x))
                {
                    epsilon = 0.001;
                    x += epsilon;
                }
                else if (epsilon != 0.0)
                {
                    x -= epsilon;
                    epsilon = 0.0;
                }
                byPosition.Add(x, (FontProgram)item);
                widths.Add((FontProgram)item, width);
                if (x < minX)
                {
                    minX = x;
                }
                lastWidth = width;
                gap = 0.0;
            }
            else if (item.IsNumber())
            {
                gap = this.CalculateTextOffset(item.AsNumber().GetValue());
            }
        }
        x = minX;
        double previousWidth = 0.0;
        foreach (KeyValuePair<double, FontProgram> pair in byPosition)
        {
            double position = pair.Key;
            FontProgram text = pair.Value;
            // The leftmost string gets no leading gap, because the item itself moves to minX.
            if (Math.Abs(position - minX) > 0.001)
            {
                double offset = position - x - previousWidth;
                operands.Add((IPdfValue)CurveFactory.CreateNumber(Math.Round(this.CalculateTabSize(offset), 3)));
            }
            operands.Add((IPdfValue)text);
            previousWidth = widths[text];
            x = position;
        }
        entries = CurveFactory.CreateArray(this.context, operands.ToArray());
        List<IPdfValue> list = new List<IPdfValue>(new IPdfValue[]
        {
            entries
        });
        this.operatorNode.Operator.ClearOperands();
        this.operatorNode.Operator.GetOperands().AddRange(list);
        // The item moves only when the leftmost string is more than 0.1 away from its current x.
        if (Math.Abs(this.positionX - minX) > 0.1)
        {
            this.positionX = minX;
            this.MoveTo((float)this.positionX, (float)this.positionY, PositionMode.Default);
        }
        this.RebuildText();
    }

    /// <summary>
    /// True when any numeric entry before the last exceeds limit plus char spacing × 1000. Items
    /// with nonzero word spacing, or with a non-array first operand, return false.
    /// </summary>
    internal override bool ExceedsLimit(double limit)
    {
        double threshold = limit;
        IPdfValue value = (IPdfValue)this.operatorNode.Operator.GetOperands()[0].GetValue();
        if (!(value is EntryList))
        {
            return false;
        }
        if (Math.Abs(this.GetTextState().GetWordSpacing()) > 0.001)
        {
            return false;
        }
        threshold += this.GetTextState().GetCharSpacing() * 1000f;
        EntryList entries = (EntryList)value;
        for (int i = 0; i < entries.Count - 1; i++)
        {
            IPdfValue item = entries[i];
            if (item.IsNumber() && item.AsNumber().GetValue() > threshold)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds array content for the inclusive character range start..end of the composed text.
    /// Each recorded gap goes back as a number before the character at its position, and inserted
    /// break indices are left out. Example: length 5 with an inserted index 2 and one gap at 2
    /// gives a string of characters 0 and 1, the gap, then a string of 3 and 4.
    /// </summary>
    protected override List<IPdfValue> GetContentRange(int start, int end)
    {
        // tabIndex starts at the first gap at or after start. If there is none it stays 0, whose
        // position is then below start and is never matched.
        int tabIndex = int.MinValue;
        for (int i = 0; i < this._originalTabPositions.Length; i++)
        {
            if (this._originalTabPositions[i] >= start && tabIndex < 0)
            {
                tabIndex = i;
            }
        }
        if (tabIndex < 0)
        {
            tabIndex = 0;
        }
        List<IPdfValue> list = new List<IPdfValue>();
        StringBuilder stringBuilder = new StringBuilder();
        // end is clamped, so an end past the text stops at the last character.
        int last = Math.Min(end, this.GetEditor().GetComposedText().Length - 1);
        for (int j = start; j <= last; j++)
        {
            // Several gaps at one position become consecutive numbers. At the last gap the loop
            // breaks so tabIndex stays in range.
            while (this._originalTabPositions.Length != 0 && this._originalTabPositions[tabIndex] == j)
            {
                if (stringBuilder.Length > 0)
                {
                    list.Add((IPdfValue)this.CreateStringOperand(stringBuilder.ToString()));
                }
                double offset = this.CalculateTabSize(this._splitPositions[tabIndex]);
                if (!double.IsNaN(offset))
                {
                    list.Add((IPdfValue)new PdfNumberValue(offset));
                }
                else
                {
                    list.Add((IPdfValue)new PdfNumberValue(0.0));
                }
                stringBuilder = new StringBuilder();
                if (tabIndex < this._originalTabPositions.Length - 1)
                {
                    tabIndex++;
                }
                else
                {
                    break;
                }
            }
            if (!this._mappedSpaceIndexes.ContainsKey(j))
            {
                stringBuilder.Append(this.GetEditor().GetComposedText()[j]);
            }
        }
        if (stringBuilder.Length > 0)
        {
            list.Add((IPdfValue)this.CreateStringOperand(stringBuilder.ToString()));
        }
        EntryList result = CurveFactory.CreateArray(this.context, list.ToArray());
        return new List<IPdfValue>(new IPdfValue[]
        {
            result
        });
    }

    /// <summary>
    /// Wraps a single string in the same one-array operand shape that the other builders return.
    /// </summary>
    protected override List<IPdfValue> GetContentRange(string text)
    {
        EntryList result = CurveFactory.CreateArray(this.context, new IPdfValue[]
        {
            (IPdfValue)this.CreateStringOperand(text)
        });
        return new List<IPdfValue>(new IPdfValue[]
        {
            result
        });
    }

    /// <summary>
    /// New operators carry a text array operand, matching the single-array shape used throughout.
    /// </summary>
    protected override Operator CreateOperator()
    {
        return Operator.Create(-1, new TextArrayOperand());
    }

    /// <summary>
    /// Turns word spacing into explicit gaps. It splits strings after each space, removes the
    /// nearest SetWordSpacing operator between startNode and this operator, and writes the new
    /// array. It returns early when word spacing is under 0.01, when the text has no space, or when
    /// the first argument holds no values.
    /// </summary>
    internal override void RemoveWordSpacing()
    {
        if (Math.Abs(this.textState.GetWordSpacing()) < 0.01)
        {
            return;
        }
        char separator = ' ';
        if (this.GetEditor().GetText().IndexOf(separator) < 0)
        {
            return;
        }
        AnnotationAction action = this.operatorNode.Operator.GetArguments()[0].GetValue() as AnnotationAction;
        if (action == null)
        {
            return;
        }
        List<IPdfValue> values = action.GetValue();
        if (values == null)
        {
            return;
        }
        // Splitting comes before SetWordSpacing(0f) because SplitAtSeparator reads the current
        // word spacing to size the gaps.
        List<IPdfValue> split = this.SplitAtSeparator(values, separator);
        this.textState.SetWordSpacing(0f);
        // EndUpdate sits in finally, so it runs even if the removal throws. Only the first
        // SetWordSpacing found scanning backwards is removed.
        this.contents.BeginUpdate();
        try
        {
            for (int i = this.operatorNode.GetIndex() - 1; i >= this.startNode.GetIndex(); i--)
            {
                if (this.contents.GetOperator(i) is SetWordSpacing)
                {
                    this.contents.Remove(this.contents.GetNode(i));
                    break;
                }
            }
        }
        finally
        {
            this.contents.EndUpdate();
        }
        this.UpdateOperands(CurveFactory.CreateArray(this.context, split.ToArray()));
        this.UpdateText();
    }

    /// <summary>
    /// Re-derives the numeric entries when the current font is in fonts. Each number becomes its
    /// old value minus the font's default weight minus the preceding string's width in array units
    /// (the default weight before any string), rounded to two decimals. Example: default weight 0,
    /// a string measuring -600 units, then -50, which becomes 550. Non-array operands are not
    /// carried over.
    /// </summary>
    internal override void ApplyFontSpacing(List<FontInfo> fonts)
    {
        if (!fonts.Contains(this.textState.GetFont()))
        {
            return;
        }
        List<IPdfValue> list = new List<IPdfValue>();
        double defaultWeight = this.textState.GetFont().GetDefaultWeight();
        foreach (OperandEntry entry in this.operatorNode.Operator.GetOperands())
        {
            IPdfValue value = (IPdfValue)((ValueEntry)entry).GetValue();
            if (value.IsArray())
            {
                double previous = defaultWeight;
                foreach (IPdfValue item in value.AsArray())
                {
                    if (item.IsString())
                    {
                        FontProgram text = item.AsString();
                        previous = this.CalculateTabSize(this.textState.GetFont().MeasureWidth(text, this.textState.GetFontSize() * this.textState.GetHorizontalScaling().GetRatio()));
                        list.Add((IPdfValue)text);
                    }
                    else if (item.IsNumber())
                    {
                        double adjustment = item.AsNumber().GetValue() - defaultWeight - previous;
                        list.Add((IPdfValue)CurveFactory.CreateNumber(Math.Round(adjustment, 2)));
                    }
                }
            }
        }
        this.UpdateOperands(CurveFactory.CreateArray(this.context, list.ToArray()));
    }

    /// <summary>
    /// Splits each string containing separator after every occurrence, keeping the separator in the
    /// part before it, and adds a gap of word spacing × horizontal scaling (in array units) after
    /// each part. A separator at the end of a string adds no gap there; its spacing is held in
    /// pending and added to the next numeric entry. Example: with word spacing 2, "a b " gives "a
    /// ", a gap, then "b " with 2 pending.
    /// </summary>
    private List<IPdfValue> SplitAtSeparator(List<IPdfValue> values, char separator)
    {
        List<IPdfValue> result = new List<IPdfValue>();
        double pending = 0.0;
        string rest = string.Empty;
        for (int i = 0; i < values.Count; i++)
        {
            FontProgram text = values[i] as PdfStringValue;
            IContentValue number = values[i] as PdfNumberValue;
            if (text != null)
            {
                string value = text.GetText();
                if (value.IndexOf(separator) < 0)
                {
                    result.Add((IPdfValue)text);
                    continue;
                }
                rest = value;
                int last = -1;
                for (int j = 0; j < value.Length; j++)
                {
                    if (value[j] == separator)
                    {
                        FontProgram part;
                        if (j == value.Length - 1)
                        {
                            part = this.CreateStringOperand(rest);
                            result.Add((IPdfValue)part);
                            pending = this.textState.GetWordSpacing() * this.textState.GetHorizontalScaling().GetRatio();
                            rest = string.Empty;
                        }
                        else
                        {
                            part = this.CreateStringOperand(value.Substring(last + 1, j - last));
                            rest = value.Substring(j + 1);
                            last = j;
                            result.Add((IPdfValue)part);
                            IContentValue spacing = new PdfNumberValue(this.CalculateTabSize(this.textState.GetWordSpacing() * this.textState.GetHorizontalScaling().GetRatio()));
                            result.Add((IPdfValue)spacing);
                        }
                    }
                }
                if (string.IsNullOrEmpty(rest))
                {
                    continue;
                }
                result.Add((IPdfValue)this.CreateStringOperand(rest));
                continue;
            }
            if (number != null)
            {
                if (Math.Abs(pending) < 0.01)
                {
                    result.Add((IPdfValue)number);
                }
                else
                {
                    IContentValue merged = new PdfNumberValue(number.GetValue() + this.CalculateTabSize(pending));
                    result.Add((IPdfValue)merged);
                    pending = 0.0;
                }
            }
        }
        return result;
    }

    internal override bool ContainsInsertedIndex(int index)
    {
        return this._mappedSpaceIndexes.ContainsKey(index);
    }

    /// <summary>
    /// Fills the metrics table for result with glyph widths and gap adjustments over start..end,
    /// turning int.MinValue and int.MaxValue into the first and last index. The walk is skipped
    /// when that range is already computed.
    /// </summary>
    private void DetermineOffsets(int start, int end, bool result, out int startLinePos, out int endLinePos)
    {
        this.GetMetrics(result).Prepare(this.GetEditor().GetText(), this.GetTextState().GetFont(), this.GetTextState().GetFontSize());
        startLinePos = start;
        endLinePos = end;
        if (startLinePos == int.MinValue)
        {
            startLinePos = 0;
        }
        if (endLinePos == int.MaxValue)
        {
            endLinePos = this.GetEditor().GetText().Length - 1;
        }
        if (!this.GetMetrics(result).IsComputed(startLinePos, endLinePos))
        {
            bool flag = false;
            int num = 0;
            foreach (OperandEntry entry in this.operatorNode.Operator.GetOperands())
            {
                IPdfValue sdkRichOperand = (IPdfValue)((ValueEntry)entry).GetValue();
                if (!sdkRichOperand.IsArray())
                {
                    continue;
                }
                foreach (IPdfValue sdkRichOperand2 in sdkRichOperand.AsArray())
                {
                    if (sdkRichOperand2.IsString())
                    {
                        FontProgram text = sdkRichOperand2.AsString();
                        text.SetEncoding(this.textState.GetFont().GetEncoding());
                        // MeasureString moves num past the string's characters. After the first
                        // string, flag makes later calls pass true.
                        this.MeasureString(text, ref num, startLinePos, endLinePos, result || flag);
                        flag = true;
                    }
                    else if (sdkRichOperand2.IsNumber())
                    {
                        // A gap is stored on the glyph before it (num - 1), or on glyph 0 when it
                        // comes before all text, but only inside the range.
                        if (num - 1 >= startLinePos || (num == 0 && startLinePos == 0))
                        {
                            if (num - 1 <= endLinePos)
                            {
                                int num2 = (num == 0) ? 0 : (num - 1);
                                GlyphMetricsTable.GlyphMetrics offsetData = this.GetMetrics(result).Get(num2);
                                offsetData.Adjustment = this.CalculateTextOffset(sdkRichOperand2.AsNumber());
                                offsetData.HasAdjustment = true;
                                this.GetMetrics(result).Set(num2, offsetData);
                            }
                        }
                        // An inserted break index has no character in the strings, so it is marked
                        // and num steps past it. For "ab", a gap, then "cd" with inserted index 2,
                        // the gap goes on glyph 1 and "cd" is measured as glyphs 3 and 4.
                        if (this._mappedSpaceIndexes.ContainsKey(num))
                        {
                            GlyphMetricsTable.GlyphMetrics offsetData2 = this.GetMetrics(result).Get(num);
                            offsetData2.HasAdjustment = true;
                            this.GetMetrics(result).Set(num, offsetData2);
                            num++;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the width of start..end as glyph widths plus char spacing and adjustments. The last
    /// glyph's spacing and adjustment count only when result is true.
    /// </summary>
    internal override double MeasureRange(int start, int end, bool result)
    {
        int indB;
        int num;
        this.DetermineOffsets(start, end, result, out indB, out num);
        double num2 = 0.0;
        double num3 = 0.0;
        for (int i = indB; i <= num; i++)
        {
            GlyphMetricsTable.GlyphMetrics offsetData = this.GetMetrics(result).Get(i);
            num2 += offsetData.Width;
            if (i != num || result)
            {
                num3 += offsetData.CharSpacing + offsetData.Adjustment;
            }
        }
        return num2 + num3;
    }

    /// <summary>
    /// Gives the same total, and also returns the width sum in leftOffset, the
    /// spacing-plus-adjustment sum in rightOffset, and the number of counted glyphs with positive
    /// CharSpacing in mappedSpaceCount.
    /// </summary>
    internal override double MeasureRange(int start, int end, bool result, out double leftOffset, out double rightOffset, out int mappedSpaceCount)
    {
        leftOffset = 0.0;
        rightOffset = 0.0;
        mappedSpaceCount = 0;
        int indB;
        int num;
        this.DetermineOffsets(start, end, result, out indB, out num);
        double num2 = 0.0;
        double num3 = 0.0;
        for (int i = indB; i <= num; i++)
        {
            GlyphMetricsTable.GlyphMetrics offsetData = this.GetMetrics(result).Get(i);
            num2 += offsetData.Width;
            if (i != num || result)
            {
                num3 = num3 + offsetData.CharSpacing + offsetData.Adjustment;
                if (offsetData.CharSpacing > 0.0)
                {
                    mappedSpaceCount++;
                }
            }
        }
        double result2 = num2 + num3;
        leftOffset = num2;
        rightOffset = num3;
        return result2;
    }

    private double CalculateTextOffset(IContentValue value)
    {
        return this.CalculateTextOffset(value.AsNumber().GetValue());
    }

    /// <summary>
    /// Converts array units to text space as -v/1000 × font size, then ToTextSpace; -250 at size 12
    /// gives 3.0 before ToTextSpace.
    /// </summary>
    private double CalculateTextOffset(double spaceSpaceExtends)
    {
        double num = -spaceSpaceExtends / 1000.0;
        return this.ToTextSpace(num * this.textState.GetFontSize());
    }

    /// <summary>
    /// Inverse of CalculateTextOffset: -value × 1000 / font size through FromTextSpace, so 3.0 at
    /// size 12 gives -250. A zero font size divides by zero; ApplyEdit and GetContentRange replace
    /// a NaN result with 0.
    /// </summary>
    private double CalculateTabSize(double value)
    {
        double num = -value * 1000.0;
        return this.FromTextSpace(num / this.textState.GetFontSize());
    }

    /// <summary>
    /// True for text of upper-case letters and punctuation whose gap count is within one of its
    /// length. When the text is longer than one character, every gap must also be at least half the
    /// 130-unit threshold. An empty string with at most one gap passes.
    /// </summary>
    internal override bool IsUpperCaseWord(string text)
    {
        if (Math.Abs(text.Length - this._splitPositions.Length) >= 2)
        {
            return false;
        }
        if (!string.IsNullOrEmpty(text) && text.Length > 1)
        {
            double num = this.ToTextSpace(130.0 * this.GetTextState().GetFontSize() / 1000.0) / 2.0;
            foreach (double num2 in this._splitPositions)
            {
                if (num2 < num)
                {
                    return false;
                }
            }
        }
        foreach (char c in text)
        {
            if (!char.IsUpper(c) && !char.IsPunctuation(c))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns the share of gaps above 0.04, or 1.0 when there are none, so an item without gaps
    /// counts as fully split.
    /// </summary>
    private double GetWordsSplitRatio()
    {
        if (this._splitPositions.Length == 0)
        {
            return 1.0;
        }
        int num = 0;
        foreach (double num2 in this._splitPositions)
        {
            if (num2 > 0.04)
            {
                num++;
            }
        }
        return (double)num / (double)this._splitPositions.Length;
    }

    /// <summary>
    /// Wraps the array as the sole operand, passing 0.0 to SetOperands as the other callers do.
    /// </summary>
    private void UpdateOperands(EntryList countOperand)
    {
        this.SetOperands(new List<IPdfValue>(new IPdfValue[]
        {
            countOperand
        }), 0.0);
    }
}
