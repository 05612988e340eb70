/*
 * Keeps a text block's content as one array of operands in which encoded text pieces alternate
 * with numeric spacing adjustments, and keeps three derived fields in step with it: bqiu holds the
 * character position of each adjustment, bqiv the adjustment as a distance, and bqiw the positions
 * where InsertWordSpaces added text for wide gaps. RebuildText rederives these from the operands,
 * and InsertCharacter, ClearAdjustment and GetTotalAdjustment call it after changing operands, so
 * the fields reflect the last rebuild. Replacing the text re-encodes it, possibly in another font,
 * and carries old spacings over only when the new text has the old length. Measurement methods
 * fill per-glyph metrics from the same operands, while JustifyLines, SplitAt and ApplyWordSpacing
 * reposition, divide or respace blocks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Text;

internal sealed partial class TextRunBlock : TextBlock
{
    /// <summary>
    /// Returns the field itself; RebuildText assigns a new dictionary on every run, so a reference
    /// kept across a rebuild no longer tracks this block.
    /// </summary>
    internal Dictionary<int, int> GetLineBreaks()
    {
        return bqiw;
    }

    private void SetLineBreaks(Dictionary<int, int> value)
    {
        bqiw = value;
    }

    /// <summary>
    /// Delegates with options built for Default language transformation.
    /// </summary>
    public override void __n0197d3f93184576845610597(TextRun value)
    {
        __n0197d3f93184576845610597(value, new TextEditOptions(TextEditOptions.LanguageTransformation.Default));
    }

    /// <summary>
    /// Replaces the block's text with value: captures underline data if requested, transforms the
    /// text, finds a font that can encode it, rebuilds the operand array from the kerns recorded
    /// before the edit, reapplies the captured underline and ends with fkjr.
    /// </summary>
    public override void __n0197d3f93184576845610597(TextRun value, TextEditOptions options)
    {
        options ??= new TextEditOptions(TextEditOptions.LanguageTransformation.Default);

        List<TextLine2> list = null;
        TextLine2 line = null;
        TextLine2 item = null;
        // Underline data is read from the source before the operands are replaced; fkff marks that
        // it must be reapplied at the end.
        if (options.ToAttemptGetUnderlineFromSource)
        {
            list = fkky(fkdw.bssk(), bu: false);
            if (!fklo())
            {
                line = fkkv(list);
            }

            item = fkkx(list);
            fkff = true;
        }

        // Text before the edit; its length decides whether old spacings survive, and its
        // characters are compared with the new ones segment by segment.
        string data = fkfz().dzeb();
        TextEditor editor = new TextEditor();
        editor.dzei(fkea.ajeb().__ncaf8449cd0b920e8a2a8d2ed(), value.aqhv);
        editor.dzef(value.aqhv, options.LanguageTransformationBehavior);
        if (options.LanguageTransformationBehavior == TextEditOptions.LanguageTransformation.None)
        {
            editor.dzeh(value.aqhv);
        }

        // True only when the new text has exactly as many characters as the old, e.g. 5 and 5;
        // only then is each recorded kern mapped to the same position in the new text.
        bool flag = data.Length == value.aqhv.Length;
        TextStateInfo state = null;
        TextSearchResult result;
        // The font search below runs when the current font reports __n9df9c1aa22a4c64cf16c722c
        // true and __nf1092bf3509838d5e84780db false, or when fkjf cannot encode the edited text
        // with OmitCharacter; otherwise the current font encodes it directly in the else branch.
        if ((fkea.ajeb().__n9df9c1aa22a4c64cf16c722c() && !fkea.ajeb().__nf1092bf3509838d5e84780db()) || !fkjf(new TextRun(editor.dzee(), value.aqhx), jsa.OmitCharacter, out state))
        {
            FontDescriptor2 newFont = null;
            string offsetString = string.Empty;
            // Only a FontState whose fmlq() is true and for which evp.bitz returns false tries a
            // replacement first: a Font from evp.biua is searched by name through dpu.bcnd,
            // otherwise dpu.bcne searches with this block's four operators and bounds options.
            if (fkea.ajeb() is FontState fontState && fontState.fmlq() && !evp.bitz(fontState.__ncaf8449cd0b920e8a2a8d2ed() as cxb, value.aqhv))
            {
                Font font = evp.biua(editor.dzee());
                if (font != null)
                {
                    dpu.bcnd([new FontNameOperator(font.FontName)], editor.dzee(), fkdx, jsa.OmitCharacter, limited: true, refreshOffsets: true, out result, out newFont, out offsetString);
                }
                else
                {
                    dpu.bcne(__n5c709384cc5f0e02facea83c(), editor.dzee(), fkdx, jsa.OmitCharacter, limited: true, refreshOffsets: true, new BoundsOptions(val: true), out result, out newFont, out offsetString);
                }

                int? offset;
                int? endOffset;
                // A null sub-result leaves both offsets null in the TextStateInfo; the same
                // mapping repeats in the two branches below.
                if (result.__n9858d8ed006b86513577fe5f() == null)
                {
                    offset = null;
                    endOffset = null;
                }
                else
                {
                    offset = result.__n9858d8ed006b86513577fe5f().__n7e49d7be451730e2a9b78c18();
                    endOffset = result.__n9858d8ed006b86513577fe5f().__n274ab9164b9ca05f38fab6fd();
                }

                state = new TextStateInfo(result.__nb6065939693ae9321b393b30(), result.__n786ae122a80d3912b253466a(), result.__nf4c1c61ab8689cf58d231dc9(), offset, endOffset);
            }

            // Reached when the branch above was skipped or found no font; this search uses the
            // caller's NoCharacterBehavior instead of OmitCharacter.
            if (newFont == null)
            {
                dpu.bcnd(__n5c709384cc5f0e02facea83c(), editor.dzee(), fkdx, (jsa)options.NoCharacterBehavior, limited: true, refreshOffsets: true, out result, out newFont, out offsetString);
                int? offset;
                int? endOffset;
                if (result.__n9858d8ed006b86513577fe5f() == null)
                {
                    offset = null;
                    endOffset = null;
                }
                else
                {
                    offset = result.__n9858d8ed006b86513577fe5f().__n7e49d7be451730e2a9b78c18();
                    endOffset = result.__n9858d8ed006b86513577fe5f().__n274ab9164b9ca05f38fab6fd();
                }

                state = new TextStateInfo(result.__nb6065939693ae9321b393b30(), result.__n786ae122a80d3912b253466a(), result.__nf4c1c61ab8689cf58d231dc9(), offset, endOffset);
            }

            // With ThrowException, a difference in __nd7b327471db7cd8e98c9f5de between current and
            // chosen font throws before the font or the operands are changed; fkma builds the
            // message.
            if (options.NoCharacterBehavior == TextEditOptions.NoCharacterAction.ThrowException && fkea.ajeb().__nd7b327471db7cd8e98c9f5de() != newFont.__nd7b327471db7cd8e98c9f5de())
            {
                throw new InvalidOperationException(fkma(fkea.ajeb(), newFont, value.aqhv));
            }

            // fkgn switches fonts only when the chosen descriptor is a different object; an equal
            // but distinct instance still triggers it.
            if (!ReferenceEquals(fkea.ajeb(), newFont))
            {
                fkgn(newFont, offsetString, err: false);
            }
        }
        else
        {
            // The current font encodes the text directly, so no font change happens on this path.
            fkea.ajeb().__n5a75f6c938cc83cda2cd6b94(editor.dzee(), out result, (nzn)null);
            int? offset;
            int? endOffset;
            if (result.__n9858d8ed006b86513577fe5f() == null)
            {
                offset = null;
                endOffset = null;
            }
            else
            {
                offset = result.__n9858d8ed006b86513577fe5f().__n7e49d7be451730e2a9b78c18();
                endOffset = result.__n9858d8ed006b86513577fe5f().__n274ab9164b9ca05f38fab6fd();
            }

            state = new TextStateInfo(result.__nb6065939693ae9321b393b30(), result.__n786ae122a80d3912b253466a(), result.__nf4c1c61ab8689cf58d231dc9(), offset, endOffset);
        }

        // Each recorded kern adds a spacing operand followed by the new text up to the next kern
        // position, so the operand order follows the layout before the edit.
        List<TextOperand> operands = new List<TextOperand>();
        int index = 0;
        foreach (double kern in bqiv)
        {
            double spacing = DistanceToOperand(kern);
            // Spacings are kept only when the lengths match; a NaN conversion also becomes 0.
            if (!flag || double.IsNaN(spacing))
            {
                spacing = 0.0;
            }

            int position = bqiu[index];
            // Text before the first kern has no spacing of its own, so it is encoded and added
            // ahead of it; if encoding gives null, a TextStateInfo made from
            // StringTable.foup(619621278) is added instead.
            if (index == 0 && position > 0 && flag)
            {
                string prefix = editor.dzee().Substring(0, position);
                fkea.ajeb().__n5a75f6c938cc83cda2cd6b94(prefix, out TextSearchResult prefixResult, (nzn)null);
                operands.Add((prefixResult != null) ? OperandFactory.gqmh(prefixResult) : new TextOperand(new TextStateInfo(StringTable.foup(619621278), false, null, null, null)));
            }

            string text = null;
            int end = value.aqhv.Length;
            // A segment runs to the next kern position, limited by the new length; the last kern's
            // segment runs to the end of the text.
            if (index < bqiv.Length - 1)
            {
                end = Math.Min(bqiu[index + 1], end);
            }

            int length = end - position;
            if (length > 0 && flag)
            {
                text = editor.dzee().Substring(position, length);
                string original = data.Substring(position, length);
                // If the first character of a segment changed other than in case, the spacing
                // before it is set to 0.
                if (text[0].ToString().ToLower() != original[0].ToString().ToLower())
                {
                    spacing = 0.0;
                }
            }

            operands.Add(new TextOperand(spacing));
            if (!string.IsNullOrEmpty(text) && flag)
            {
                TextSearchResult textResult = null;
                fkea.ajeb().__n5a75f6c938cc83cda2cd6b94(text, out textResult, (nzn)null);
                operands.Add((textResult != null) ? OperandFactory.gqmh(textResult) : new TextOperand(new TextStateInfo(StringTable.foup(619621278), false, null, null, null)));
            }

            index++;
        }

        // Worked case: old text of 5 characters, new text of 6, two kerns: the loop adds two zero
        // spacings and no text, and here the whole encoded state is appended, giving [0, 0,
        // state]. With no kerns the list is just [state].
        if (!flag || bqiv.Length == 0)
        {
            operands.Add(new TextOperand(state));
        }

        // All pieces are passed as one array operand, the same single-operand shape SetText,
        // InsertCharacter and SplitAt use.
        SetOperands(new TextOperand[1] { new TextOperand(operands.ToArray()) });
        if (fkff)
        {
            // The line and item captured at the start are reapplied only after the new operands
            // are in place, then cleared.
            if (line != null)
            {
                fkku(line);
                fklb(line);
                fkhu(byte0: true);
                line = null;
            }

            if (item != null)
            {
                fkih(item.dlkb().grgh().ajeh(), require: true);
                fklb(item);
                item = null;
            }
        }

        fkjr();
    }

    /// <summary>
    /// Returns 0 for null and for any glyph that is not a CharacterCode; otherwise cjhq() cast to
    /// ushort, which keeps only its low 16 bits.
    /// </summary>
    private int GetGlyphCode(GlyphId glyph)
    {
        int result = 0;
        if (glyph == null)
        {
            return result;
        }

        if (glyph is CharacterCode code)
        {
            result = (ushort)code.cjhq();
        }

        return result;
    }

    /// <summary>
    /// Builds a string by turning each glyph code into four characters with lbx.cxcn and joining
    /// them as two pairs through lbx.cxbz, then hands it with the font to pyy.dyxk.
    /// start..start+count-1 must lie inside glyphs; a count of zero passes an empty string.
    /// </summary>
    private TextSearchResult? DecodeGlyphs(FontDescriptor2 font, GlyphId[] glyphs, int start, int count)
    {
        string text = string.Empty;
        for (int i = start; i < start + count; i++)
        {
            char[] array = lbx.cxcn(GetGlyphCode(glyphs[i]), 4);
            text = text + lbx.cxbz(array[0], array[1]) + lbx.cxbz(array[2], array[3]);
        }

        return pyy.dyxk(text, (xcz)font, true);
    }

    protected override TextOperator[] __n5c709384cc5f0e02facea83c()
    {
        // Built fresh on each call from the current font, in this fixed order; the font searches
        // in the text replacement pass this set to dpu.
        return new TextOperator[4]
        {
            new FontOperator(fkea.ajeb(), fkea.ajdt()),
            new SpacingOperator(fkea.ajeb().__nd7b327471db7cd8e98c9f5de()),
            new FontNameOperator(fkea.ajeb()),
            new ColorOperator(fkea.ajeb(), withVertical: true)
        };
    }

    /// <summary>
    /// Moves a row of blocks right by offset and wraps those that would pass maxRight onto a lower
    /// line starting at the row's left edge. Blocks before this one only undergo the adjustment
    /// shift; this block moves only if it overflows; blocks after it move by offset until one
    /// overflows, after which all remaining ones are stacked on the new line.
    /// </summary>
    internal void JustifyLines(List<TextBlock> blocks, double offset, double maxRight)
    {
        // Nothing moves when there are fewer than two blocks or the offset is under 0.05 in
        // magnitude, e.g. 0.03.
        if (blocks.Count < 2 || Math.Abs(offset) < 0.05)
        {
            return;
        }

        bool foundSelf = false;
        bool afterSelf = false;
        bool wrapped = false;
        double maxAdjustment = 25.0;
        double shift = 0.0;
        // left is the first block's x, read before any shift; wrapped blocks restart from it.
        double left = blocks[0].fkgg(0);
        foreach (TextBlock block in blocks)
        {
            double previousShift = shift;
            // GetTotalAdjustment zeroes a run's kern operands and returns their distance; only
            // runs whose largest adjustment is under 25 contribute. Because it returns 0 after its
            // first call until InsertCharacter clears bqix, a second pass adds nothing for the
            // same run.
            if (block is TextRunBlock run && run.GetMaxAdjustment() < maxAdjustment)
            {
                shift += run.GetTotalAdjustment();
            }

            // A block moves left by the shift summed over the blocks before it, not including its
            // own.
            if (Math.Abs(previousShift) > 0.05)
            {
                block.fkjv((float)(block.fkgg(0) - previousShift), (float)block.fkgh(0), DraneZo.Text.CoordinateOrigin.Descender);
            }

            double x = block.fkgg(0) + offset;
            double y = block.fkgh(0);
            double width = block.fkjg();
            if (ReferenceEquals(block, this))
            {
                foundSelf = true;
                // E.g. x 400 after offset, width 120, maxRight 500 gives 520, so this block goes
                // to left on a lower line and later blocks start after its width, at left + 120.
                if (x + width > maxRight)
                {
                    wrapped = true;
                    offset = 0.0;
                    x = left + offset;
                    // With fkgf() of 10, y drops by 11.
                    y -= block.fkgf() * 1.1;
                    block.fkjv((float)x, (float)y, DraneZo.Text.CoordinateOrigin.Descender);
                    offset = width;
                }
            }
            else if (foundSelf)
            {
                afterSelf = true;
            }

            // Blocks before this one, and this one when it fits, get no offset.
            if (!afterSelf)
            {
                continue;
            }

            // Until a wrap occurs, later blocks that still end before maxRight just move right by
            // offset.
            if (x + width < maxRight && !wrapped)
            {
                block.fkjv((float)x, (float)y, DraneZo.Text.CoordinateOrigin.Descender);
                continue;
            }

            // The first overflowing block after this one starts the new line; from then on every
            // remaining block is wrapped, even one that would fit.
            if (!wrapped)
            {
                wrapped = true;
                offset = 0.0;
            }

            // After a wrap, each block is placed after the widths of the blocks before it on the new line.
            // For example, with a width of 40 the next block starts at left + 40.
            x = left + offset;
            y -= block.fkgf() * 1.1;
            block.fkjv((float)x, (float)y, DraneZo.Text.CoordinateOrigin.Descender);
            offset += width;
        }
    }

    /// <summary>
    /// Replaces the stored text only when the new value differs, then rebuilds the whole operand
    /// array from position 0 using the current kern and break fields.
    /// </summary>
    public override void SetText(TextSearchResult text)
    {
        if (text.__nb96faff678e3d5c93615aeb6() != fkfz().dzee())
        {
            fkfz().dzef(text.__n68b963e08c56478858333f91());
        }

        TextOperand operand = __n28ed42ee3921312b3ffbb650(0, fkfz().dzee().Length);
        fkjc(new TextOperand[1] { operand }, 0.0);
    }

    internal void InsertCharacter(int position, double spacing)
    {
        // Clears the flag so the next GetTotalAdjustment call processes the operands again.
        bqix = false;
        int index = position;
        // position is moved past break keys: with breaks at 2 and 5, position 3 becomes 4 at key
        // 2, then 5 at key 5, so the spacing lands after character 5 of the displayed text.
        foreach (KeyValuePair<int, int> item in bqiw)
        {
            if (item.Key <= index + 1)
            {
                index++;
            }
        }

        // The head covers characters 0..index and the tail index+1 to the end; an empty tail range
        // yields an empty array.
        TextOperand operand = __n28ed42ee3921312b3ffbb650(0, index);
        TextOperand[] head = operand.gqdf();
        operand = __n28ed42ee3921312b3ffbb650(index + 1, fkfz().dzee().Length - 1);
        TextOperand[] tail = operand.gqdf();
        List<TextOperand> list = new List<TextOperand>(head.Length + tail.Length + 1);
        list.AddRange(head);
        list.Add(new TextOperand(DistanceToOperand(spacing)));
        list.AddRange(tail);
        // Written back through the operator, after which RebuildText recalculates bqiu, bqiv and
        // bqiw.
        fkdr.bsve.__n90aa0a54f31bc77319e5dcc9().__n49ea6e20e0b4a0ce166dbc2c(new TextOperand[1] { new TextOperand(list.ToArray()) });
        RebuildText();
    }

    /// <summary>
    /// Removes kern adjustments from the operands and returns their summed size as a distance. Runs
    /// once: later calls return 0 until InsertCharacter clears bqix. A kern at an inserted break
    /// over a space keeps up to 131 units, which are not counted.
    /// </summary>
    internal double GetTotalAdjustment()
    {
        if (bqix)
        {
            return 0.0;
        }

        bqix = true;
        double total = 0.0;
        TextOperand[]? operands = (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is TextSegments segments) ? segments.__ne66157849c8e5e9c153bbc38() : null;
        if (operands != null)
        {
            int kernIndex = 0;
            for (int i = 0; i < operands.Length; i++)
            {
                if (operands[i].gqde())
                {
                    double adjustment = operands[i].gqdl();
                    total += adjustment;
                    operands[i] = new TextOperand(0.0);
                    if (bqiu.Length > kernIndex)
                    {
                        int position = bqiu[kernIndex];
                        // kernIndex pairs this numeric operand with its recorded position; only
                        // kerns at an inserted break whose character is a space are partly kept.
                        if (bqiw.ContainsKey(position) && fkfz().dzec()[position] == ' ')
                        {
                            // When the character before is also a space, the kern stays fully
                            // removed and fully counted.
                            if (position > 0 && fkfz().dzec()[position - 1] == ' ')
                            {
                                kernIndex++;
                                continue;
                            }

                            // E.g. 400 keeps 131 and counts 269; -80 keeps -80 and counts 0.
                            double kept = (double)Math.Sign(adjustment) * 131.0;
                            if (Math.Abs(kept) > Math.Abs(adjustment))
                            {
                                kept = adjustment;
                            }

                            operands[i] = new TextOperand(kept);
                            total -= kept;
                        }
                    }

                    // kernIndex counts only kern operands, matching the kern-position array.
                    kernIndex++;
                }
            }
        }

        RebuildText();
        // OperandToDistance negates, so a positive total of operand units becomes a negative value
        // before fkjm.
        return OperandToDistance(total);
    }

    /// <summary>
    /// Zeroes one numeric operand by index; other items are left untouched, and the derived fields
    /// are rebuilt either way.
    /// </summary>
    internal void ClearAdjustment(int index)
    {
        TextOperand[]? operands = (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is TextSegments segments) ? segments.__ne66157849c8e5e9c153bbc38() : null;
        if (operands != null && index <= operands.Length - 1 && operands[index].gqde())
        {
            operands[index] = new TextOperand(0.0);
        }

        RebuildText();
    }

    /// <summary>
    /// Largest magnitude among numeric operands, converted and made positive; with no numeric
    /// operands the result is the absolute value of OperandToDistance(0).
    /// </summary>
    internal double GetMaxAdjustment()
    {
        double max = 0.0;
        TextOperand[]? operands = (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is TextSegments segments) ? segments.__ne66157849c8e5e9c153bbc38() : null;
        if (operands != null)
        {
            for (int i = 0; i < operands.Length; i++)
            {
                if (!operands[i].gqde())
                {
                    continue;
                }

                double adjustment = operands[i].gqdl();
                if (Math.Abs(adjustment) > max)
                {
                    max = Math.Abs(adjustment);
                }
            }
        }

        return Math.Abs(OperandToDistance(max));
    }

    /// <summary>
    /// Collects indexes of numeric operands with magnitude 900 or more, e.g. -950 qualifies and
    /// 899.9 does not. indexes is null, not empty, when false is returned.
    /// </summary>
    internal override bool FindLargeAdjustments(out List<int>? indexes)
    {
        indexes = new List<int>();
        TextOperand[]? operands = (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is TextSegments segments) ? segments.__ne66157849c8e5e9c153bbc38() : null;
        if (operands != null)
        {
            for (int i = 0; i < operands.Length; i++)
            {
                if (operands[i].gqde() && Math.Abs(operands[i].gqdl()) >= 900.0)
                {
                    indexes.Add(i);
                }
            }
        }

        if (indexes.Count > 0)
        {
            return true;
        }

        indexes = null;
        return false;
    }

    /// <summary>
    /// Divides the operands at index: this block keeps the head, and a new block built from the
    /// tail is placed right after this block's new width. A leading adjustment of the tail becomes
    /// a horizontal shift instead of an operand. When the head is empty, this block takes the tail
    /// and its shift and null is returned.
    /// </summary>
    internal override TextBlock? SplitAt(int index)
    {
        Operator @operator = CreateOperator();
        double leadingShift = 0.0;
        TextOperand head = bqjh(index);
        TextOperand tail = bqji(index);
        double tailShift = (tail.gqdf().Length > 0) ? TakeLeadingAdjustment(ref tail) : 0.0;
        bool split = true;
        if (head.gqdf().Length == 0)
        {
            head = tail;
            leadingShift = tailShift;
            split = false;
            tailShift = 0.0;
            fklr(byte0: false);
        }

        fkjc(new TextOperand[1] { head }, 0.0);
        // x becomes fkdy plus leadingShift, which is nonzero only when the head was empty; y keeps
        // the baseline value.
        fkjv((float)(fkdy + leadingShift), (float)fkgh(0, DraneZo.Text.CoordinateOrigin.BaseLine), DraneZo.Text.CoordinateOrigin.BaseLine);
        if (!split)
        {
            return null;
        }

        if (tail.gqdf().Length == 0)
        {
            return null;
        }

        @operator.__n90aa0a54f31bc77319e5dcc9().__n49ea6e20e0b4a0ce166dbc2c(new TextOperand[1] { tail });
        gpf.gpg value = fkdw.bstd(fkdr.bsvh(), @operator);
        // The new block's x is this block's x plus its width after the head was set, plus the
        // removed adjustment: fkdy 50, width 80, tailShift -2 gives 128.
        TextBlock block = TextBlock.fkfp(null, value, fkds, fkdw, fkdx, fkeq, fkdy + fkjg() + tailShift, fkdz, fkea.ajfs(), fkeu);
        block.fkjv((float)(fkdy + fkjg() + tailShift), (float)fkgh(0, DraneZo.Text.CoordinateOrigin.BaseLine), DraneZo.Text.CoordinateOrigin.BaseLine);
        return block;
    }

    /// <summary>
    /// Returns the first item's adjustment as a distance and drops that item when its magnitude
    /// exceeds 0.001; a smaller value is returned but left in place. A non-numeric first item gives
    /// 0 and no change. operand must hold at least one item.
    /// </summary>
    private double TakeLeadingAdjustment(ref TextOperand operand)
    {
        TextOperand[] items = operand.gqdf();
        TextOperand first = items[0];
        if (!first.gqde())
        {
            return 0.0;
        }

        double shift = OperandToDistance(first.gqdl());
        if (Math.Abs(shift) > 0.001)
        {
            TextOperand[] rest = new TextOperand[items.Length - 1];
            Array.Copy(items, 1, rest, 0, rest.Length);
            operand = new TextOperand(rest);
        }

        return shift;
    }

    /// <summary>
    /// Rebuilds the derived fields and the displayed text from the operands: string pieces are
    /// decoded and joined, each numeric item is stored as a distance with the character position it
    /// precedes, and word-gap text is inserted afterwards unless the text cannot be broken.
    /// </summary>
    protected override void RebuildText()
    {
        StringBuilder stringBuilder = new StringBuilder();
        List<int> offsetList = new List<int>();
        List<double> kernList = new List<double>();
        // Breaks are recomputed from scratch, so earlier keys never carry over.
        bqiw = new Dictionary<int, int>();
        // A single run carries no adjustments, leaving bqiu and bqiv empty.
        if (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is SingleTextRun singleRun)
        {
            TextStateInfo value = singleRun.__nce666b2eaabbf730b53ce938();
            stringBuilder.Append(fkjd(value));
        }
        else if (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is TextSegments segments)
        {
            TextOperand[] operands = segments.__ne66157849c8e5e9c153bbc38();
            if (operands != null)
            {
                int position = 0;
                for (int i = 0; i < operands.Length; i++)
                {
                    switch (operands[i].gqcw)
                    {
                        case SegmentKind.String:
                            {
                                string text = fkjd(operands[i].gqdn());
                                stringBuilder.Append(text);
                                position += text.Length;
                                break;
                            }
                        case SegmentKind.Integer:
                        case SegmentKind.Real:
                            {
                                // E.g. operand 250 with ajed 12 gives -3 before fkjm; a kern after
                                // "ab" gets position 2.
                                double kern = fkjm((0.0 - operands[i].gqdl()) / 1000.0 * fkea.ajed());
                                offsetList.Add(position);
                                kernList.Add(kern);
                                break;
                            }
                    }
                }
            }
        }

        // Positions count decoded characters only; InsertWordSpaces may shift them.
        bqiu = offsetList.ToArray();
        bqiv = kernList.ToArray();
        if (!IsUnbreakable(stringBuilder.ToString()))
        {
            InsertWordSpaces(stringBuilder);
        }

        string result = stringBuilder.ToString();
        // When fker is set and whu.fqqu of the new text differs from it, fkkg receives both;
        // otherwise the text is stored through dzeh.
        if (fker == null || whu.fqqu(result) == fker)
        {
            fkfz().dzeh(result);
        }
        else
        {
            fkkg(fker, result);
        }
    }

    /// <summary>
    /// Text for which LineBreaker finds no break gets no inserted word gaps.
    /// </summary>
    private static bool IsUnbreakable(string text)
    {
        LineBreaker breaker = new LineBreaker();
        return breaker.borw(text) == LineBreaker.BreakResult.Unbreakable;
    }

    /// <summary>
    /// Inserts the text of StringTable.foup(619640947) at each kern large enough to be a word gap,
    /// recording its position in bqiw and shifting later kern positions. Letter-spaced capitals are
    /// skipped, and for text kerned at almost every character the threshold is raised by the
    /// average kern.
    /// </summary>
    private void InsertWordSpaces(StringBuilder text)
    {
        // Skipped when IsAllCaps holds, text and kern counts differ by at most 1, and over 95% of
        // kerns exceed 0.04.
        if (IsAllCaps(text.ToString()) && Math.Abs(text.Length - bqiv.Length) <= 1 && GetPositiveKernRatio() > 0.95)
        {
            return;
        }

        // Base threshold is 130 thousandths of ajed: ajed 12 gives 1.56 before fkjm.
        double threshold = fkjm(130.0 * fkgc().ajed() / 1000.0);
        // Applies when kerns exceed 90% of the character count, e.g. 19 kerns for 20 characters.
        if (text.Length != 0 && (double)bqiv.Length / (double)text.Length > 0.9)
        {
            double sum = 0.0;
            int positiveCount = 0;
            for (int i = 0; i < bqiv.Length; i++)
            {
                sum += bqiv[i];
                if (bqiv[i] > 0.0001)
                {
                    positiveCount++;
                }
            }

            double average = sum / bqiv.Length;
            // If the average is positive and over two thirds of kerns are positive, the threshold
            // rises by 1.15 times the average: an average of 0.4 adds 0.46.
            if (average > 0.0 && (double)positiveCount / (double)bqiv.Length > 0.667)
            {
                threshold += average * 1.15;
            }
        }

        int inserted = 0;
        List<int> list = new List<int>();
        for (int j = 0; j < bqiv.Length; j++)
        {
            // Each earlier insertion shifts this position by one: with kerns at 3 and 7 and a gap
            // inserted at 3, the second becomes 8.
            int position = bqiu[j] + inserted;
            list.Add(position);
            // A gap right after an existing space gets no insertion.
            if (IsWordGap(threshold, j) && IsPrecededByNonSpace(text, position))
            {
                bqiw.Add(position, position);
                text.Insert(position, StringTable.foup(619640947));
                inserted++;
            }
        }

        // Without insertions list equals bqiu, so it is left as is.
        if (inserted != 0)
        {
            bqiu = list.ToArray();
        }
    }

    /// <summary>
    /// Position 0 counts as preceded by a non-space, so a gap there can be inserted.
    /// </summary>
    private static bool IsPrecededByNonSpace(StringBuilder text, int position)
    {
        if (position >= 1)
        {
            int previous = position - 1;
            return text[previous] != ' ';
        }

        return true;
    }

    /// <summary>
    /// A kern is a gap when it reaches the threshold on its side: positive kern at or above a
    /// positive threshold, or negative kern at or below a zero or negative one. With a positive
    /// threshold, this kern plus the previous one must reach half of it: threshold 2, kern 2.5,
    /// previous -1 gives 1.5, true; previous -2 gives 0.5, false.
    /// </summary>
    private bool IsWordGap(double threshold, int index)
    {
        double kern = bqiv[index];
        if ((!(threshold > 0.0) || !(kern > 0.0) || !(kern >= threshold)) && (!(threshold <= 0.0) || !(kern < 0.0) || !(kern <= threshold)))
        {
            return false;
        }

        if (index > 0 && threshold > 0.0)
        {
            return !(kern + bqiv[index - 1] < threshold / 2.0);
        }

        return true;
    }

    /// <summary>
    /// Reports whether any numeric operand except the last exceeds limit plus ajdp() × 1000, e.g.
    /// limit 300 and ajdp 0.2 give 500, so 600 counts; only positive operands can exceed it. False
    /// without checking when the font is bfi, there are no segment operands, or ajex() is not near
    /// zero.
    /// </summary>
    internal override bool HasOverflowingSegment(double limit)
    {
        if (fkgc().ajeb() is bfi)
        {
            return false;
        }

        double max = limit;
        TextOperand[]? operands = (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is TextSegments segments) ? segments.__ne66157849c8e5e9c153bbc38() : null;
        if (operands == null)
        {
            return false;
        }

        if (Math.Abs(fkgc().ajex()) > 0.001)
        {
            return false;
        }

        max += fkgc().ajdp() * 1000f;
        for (int i = 0; i < operands.Length - 1; i++)
        {
            TextOperand operand = operands[i];
            if (operand.gqde() && operand.gqdl() > max)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Rebuilds operands for the range start..end, splitting text at each kern position into text
    /// pieces and spacing operands and leaving out characters at break keys. Five characters with a
    /// break and a kern both at 2 give [text 0–1, spacing, text 3–4].
    /// </summary>
    protected override TextOperand __n28ed42ee3921312b3ffbb650(int start, int end)
    {
        // kernIndex becomes the first kern at or after start; the < 0 test keeps only the first
        // match.
        int kernIndex = int.MinValue;
        for (int i = 0; i < bqiu.Length; i++)
        {
            if (bqiu[i] >= start && kernIndex < 0)
            {
                kernIndex = i;
            }
        }

        // With no kern at or after start, index 0 is used; its position is below start and never
        // matches j.
        if (kernIndex < 0)
        {
            kernIndex = 0;
        }

        List<TextOperand> list = new List<TextOperand>();
        StringBuilder stringBuilder = new StringBuilder();
        // end is clamped to the last character, so int.MaxValue covers the rest of the text.
        int last = Math.Min(end, fkfz().dzee().Length - 1);
        for (int j = start; j <= last; j++)
        {
            // Text gathered before a kern closes as its own operand, then the spacing follows;
            // kernIndex stops at the last kern instead of running past the array.
            if (bqiu.Length != 0 && bqiu[kernIndex] == j)
            {
                if (stringBuilder.Length > 0)
                {
                    list.Add(new TextOperand(fkje(stringBuilder.ToString())));
                }

                double spacing = DistanceToOperand(bqiv[kernIndex]);
                if (!double.IsNaN(spacing))
                {
                    list.Add(new TextOperand(spacing));
                }
                else
                {
                    // A NaN conversion is written as integer 0.
                    list.Add(new TextOperand(0));
                }

                stringBuilder = new StringBuilder();
                if (kernIndex < bqiu.Length - 1)
                {
                    kernIndex++;
                }
            }

            if (!bqiw.ContainsKey(j))
            {
                stringBuilder.Append(fkfz().dzee()[j]);
            }
        }

        if (stringBuilder.Length > 0)
        {
            list.Add(new TextOperand(fkje(stringBuilder.ToString())));
        }

        return new TextOperand(list.ToArray());
    }

    protected TextOperand[] CreateTextOperands(TextRun run)
    {
        return new TextOperand[1]
        {
            new TextOperand(fkje(run))
        };
    }

    protected override Operator CreateOperator()
    {
        return Operator.hghi(-1, new ddc());
    }

    /// <summary>
    /// Splits text at spaces so each space carries the word spacing ajex() × cxgp() as an explicit
    /// adjustment, sets word spacing to 0 and passes the nearest preceding SetWordSpacing operator
    /// in this block's range to fkdw.bste. Nothing happens when word spacing is under 0.01 or the
    /// text has no space.
    /// </summary>
    internal override void ApplyWordSpacing()
    {
        if (Math.Abs(fkea.ajex()) < 0.01 || fkfz().dzec().IndexOf(' ') < 0)
        {
            return;
        }

        TextOperand[]? operands = (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is TextSegments segments) ? segments.__ne66157849c8e5e9c153bbc38() : null;
        if (operands == null)
        {
            return;
        }

        TextOperand[] spaced = SplitAtCharacter(operands, ' ');
        fkea.ajey(0f);
        fkdw.bssy();
        // bssy and bssz bracket the operator scan; finally runs bssz even if the scan throws.
        try
        {
            // Scans downward from fkdr.bsvh() - 1 to fkds.bsvh(), stopping at the first
            // SetWordSpacing found.
            for (int index = fkdr.bsvh() - 1; index >= fkds.bsvh(); index--)
            {
                Operator @operator = fkdw.bstf(index);
                if (@operator is Operators.SetWordSpacing)
                {
                    fkdw.bste(fkdw.bstg(index));
                    break;
                }
            }
        }
        finally
        {
            fkdw.bssz();
        }

        SetOperands(new TextOperand[1] { new TextOperand(spaced) });
        fkjr();
    }

    /// <summary>
    /// Rewrites each numeric operand against the current font's widths, keeping string operands;
    /// items of any other kind are dropped. Runs only when the current font is in fonts.
    /// </summary>
    internal override void ApplyFontMetrics(List<FontDescriptor2> fonts)
    {
        if (!fonts.Contains(fkea.ajeb()))
        {
            return;
        }

        TextOperand[]? operands = (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is TextSegments segments) ? segments.__ne66157849c8e5e9c153bbc38() : null;
        if (operands == null)
        {
            return;
        }

        List<TextOperand> list = new List<TextOperand>();
        double charWidth = fkea.ajeb().__n0cb3c736161e0d6db1ac3db9();
        // Before the first string, textWidth is charWidth and count is 1; afterwards both describe
        // the latest string.
        double textWidth = charWidth;
        int count = 1;
        foreach (TextOperand item in operands)
        {
            if (item.gqcw == SegmentKind.String)
            {
                TextSearchResult text = OperandFactory.gqmg(item.gqdn(), fkdx);
                textWidth = DistanceToOperand(fkea.ajeb().__n81f829f32f6b3237ec4635ea(text, fkea.ajed() * fkea.ajep().cxgp()));
                count = text.__n642796457beac75bf9b1165b();
                list.Add(item);
            }
            else if (item.gqde())
            {
                // E.g. operand 100, charWidth 2, count 5, textWidth -30 gives 100 - 10 + 30 = 120.
                double adjusted = item.gqdl() - charWidth * count - textWidth;
                list.Add(new TextOperand(Math.Round(adjusted, 2)));
            }
        }

        SetOperands(new TextOperand[1] { new TextOperand(list.ToArray()) });
    }

    /// <summary>
    /// Splits string operands after each separator and adds a spacing of ajex() × cxgp() after each
    /// piece. For "a b ": "a " then spacing, then "b " with its spacing held in pendingSpacing for
    /// the next numeric operand. Strings without the separator, and numeric operands with nothing
    /// pending, pass through.
    /// </summary>
    private TextOperand[] SplitAtCharacter(TextOperand[] operands, char separator)
    {
        List<TextOperand> list = new List<TextOperand>();
        double pendingSpacing = 0.0;
        string text = string.Empty;
        foreach (TextOperand operand in operands)
        {
            if (operand.gqcw == SegmentKind.String)
            {
                string segment = OperandFactory.gqmf(operand, fkdx).__nd171dded0038ad4f2846474f().__n68b963e08c56478858333f91();
                if (segment.IndexOf(separator) < 0)
                {
                    list.Add(operand);
                    continue;
                }

                text = segment;
                int lastSeparator = -1;
                for (int j = 0; j < segment.Length; j++)
                {
                    if (segment[j] != separator)
                    {
                        continue;
                    }

                    // A trailing separator's spacing waits for the next numeric operand; if none
                    // follows, it is not emitted.
                    if (j == segment.Length - 1)
                    {
                        TextStateInfo state = fkje(text);
                        list.Add(new TextOperand(state));
                        pendingSpacing = fkea.ajex() * fkea.ajep().cxgp();
                        text = string.Empty;
                    }
                    else
                    {
                        // The piece runs from just after the previous separator through this one,
                        // so the separator stays with the text before it.
                        TextStateInfo state = fkje(segment.Substring(lastSeparator + 1, j - lastSeparator));
                        text = segment.Substring(j + 1);
                        lastSeparator = j;
                        list.Add(new TextOperand(state));
                        double spacing = DistanceToOperand(fkea.ajex() * fkea.ajep().cxgp());
                        list.Add(new TextOperand(spacing));
                    }
                }

                if (!string.IsNullOrEmpty(text))
                {
                    TextStateInfo state = fkje(text);
                    list.Add(new TextOperand(state));
                }
            }
            else if (operand.gqde())
            {
                if (Math.Abs(pendingSpacing) < 0.01)
                {
                    list.Add(operand);
                    continue;
                }

                double adjusted = operand.gqdl();
                // pendingSpacing is held as a distance and converted here, unlike the immediate
                // spacing above.
                adjusted += DistanceToOperand(pendingSpacing);
                TextOperand item = new TextOperand(adjusted);
                list.Add(item);
                pendingSpacing = 0.0;
            }
        }

        return list.ToArray();
    }

    internal override bool ContainsBreakAt(int position)
    {
        return bqiw.ContainsKey(position);
    }

    /// <summary>
    /// Fills per-glyph metrics from fkji(includeLast) for first..last: clamps first to 0, maps
    /// int.MaxValue to the last character, and stops early when eqzg reports true for the range.
    /// Each numeric operand sets its distance as eqzl on the glyph before it, and break positions
    /// are marked with eqzi and stepped over.
    /// </summary>
    private void PrepareMeasurements(int start, int end, bool includeLast, out int first, out int last)
    {
        fkji(includeLast).eqzd(fkfz().dzec(), fkgc().ajeb(), fkgc().ajed());
        first = start;
        last = end;
        if (first < 0)
        {
            first = 0;
        }

        if (last == int.MaxValue)
        {
            last = fkfz().dzec().Length - 1;
        }

        if (fkji(includeLast).eqzg(first, last))
        {
            return;
        }

        bool measured = false;
        int position = 0;
        TextOperand[]? operands = (fkdr.bsve.__n90aa0a54f31bc77319e5dcc9() is TextSegments segments) ? segments.__ne66157849c8e5e9c153bbc38() : null;
        if (operands == null)
        {
            return;
        }

        foreach (TextOperand operand in operands)
        {
            if (operand.gqcw == SegmentKind.String)
            {
                TextSearchResult text = OperandFactory.gqmf(operand, fkdx).__nd171dded0038ad4f2846474f();
                text.__n2c7a0e406a10dacbf6c4b8cd(fkea.ajeb().__n4b04d68e7602dea45add0ec9());
                // When includeLast is false, only the first string is passed false; each later one
                // gets true.
                fkjh(text, ref position, first, last, includeLast || measured);
                if (!measured)
                {
                    measured = true;
                }
            }
            else if (operand.gqde())
            {
                // The adjustment goes to the glyph before position, or glyph 0 when position and
                // first are both 0, and is stored only if that glyph lies within first..last.
                if ((position - 1 >= first || (position == 0 && first == 0)) && position - 1 <= last)
                {
                    int index = ((position != 0) ? (position - 1) : 0);
                    MeasurementService.GlyphMetrics value = fkji(includeLast).eqze(index);
                    value.eqzl = OperandToDistance(operand.gqdl());
                    value.eqzi = true;
                    fkji(includeLast).eqzf(index, value);
                }

                // An inserted break occupies this position in the displayed text but no operand
                // character, so position steps past it.
                if (bqiw.ContainsKey(position))
                {
                    MeasurementService.GlyphMetrics value2 = fkji(includeLast).eqze(position);
                    value2.eqzi = true;
                    fkji(includeLast).eqzf(position, value2);
                    position++;
                }
            }
        }
    }

    /// <summary>
    /// Sum of eqzj over first..last plus eqzk and eqzl of each glyph, skipping the last one's
    /// unless includeLast. Three glyphs with eqzj 5, eqzk 1, eqzl 0.5 and includeLast false: 15 + 3
    /// = 18.
    /// </summary>
    internal override double __n721a17d3e0c5b3b52a3873c0(int start, int end, bool includeLast)
    {
        PrepareMeasurements(start, end, includeLast, out var first, out var last);
        double width = 0.0;
        double spacing = 0.0;
        for (int i = first; i <= last; i++)
        {
            MeasurementService.GlyphMetrics metrics = fkji(includeLast).eqze(i);
            width += metrics.eqzj;
            if (i != last || includeLast)
            {
                spacing += metrics.eqzk + metrics.eqzl;
            }
        }

        return width + spacing;
    }

    /// <summary>
    /// Same total as the overload above, split into glyphWidth and spacingWidth; spacedCount counts
    /// glyphs with positive eqzk among those whose spacing was added.
    /// </summary>
    internal override double __n721a17d3e0c5b3b52a3873c0(int start, int end, bool includeLast, out double glyphWidth, out double spacingWidth, out int spacedCount)
    {
        glyphWidth = 0.0;
        spacingWidth = 0.0;
        spacedCount = 0;
        PrepareMeasurements(start, end, includeLast, out var first, out var last);
        double width = 0.0;
        double spacing = 0.0;
        for (int i = first; i <= last; i++)
        {
            MeasurementService.GlyphMetrics metrics = fkji(includeLast).eqze(i);
            width += metrics.eqzj;
            if (i == last && !includeLast)
            {
                continue;
            }

            spacing += metrics.eqzk + metrics.eqzl;
            if (metrics.eqzk > 0.0)
            {
                spacedCount++;
            }
        }

        double result = width + spacing;
        glyphWidth = width;
        spacingWidth = spacing;
        return result;
    }

    /// <summary>
    /// Negated thousandths of ajed(), then fkjm: 250 with ajed 12 gives -3 before fkjm.
    /// </summary>
    private double OperandToDistance(double value)
    {
        return fkjm(-value / 1000.0 * fkea.ajed());
    }

    /// <summary>
    /// Reverse direction through fkjn; with ajed() of 0 the division gives infinity or NaN, and
    /// some callers replace NaN with 0.
    /// </summary>
    private double DistanceToOperand(double value)
    {
        return fkjn(-value * 1000.0 / fkea.ajed());
    }

    /// <summary>
    /// True when text and kern counts differ by less than 2, no kern is below half the base gap
    /// threshold (checked only for text longer than one character), and every character is
    /// uppercase or punctuation, so a space makes it false. Empty text passes the character test.
    /// </summary>
    internal override bool IsAllCaps(string text)
    {
        if (Math.Abs(text.Length - bqiv.Length) >= 2)
        {
            return false;
        }

        if (!string.IsNullOrEmpty(text) && text.Length > 1)
        {
            double threshold = fkjm(130.0 * fkgc().ajed() / 1000.0) / 2.0;
            foreach (double kern in bqiv)
            {
                if (kern < threshold)
                {
                    return false;
                }
            }
        }

        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (!char.IsUpper(c) && !char.IsPunctuation(c))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Share of kerns above 0.04; with no kerns it is 1.0, so the letter-spacing test in
    /// InsertWordSpaces passes.
    /// </summary>
    private double GetPositiveKernRatio()
    {
        if (bqiv.Length == 0)
        {
            return 1.0;
        }

        int count = 0;
        foreach (double kern in bqiv)
        {
            if (kern > 0.04)
            {
                count++;
            }
        }

        return (double)count / (double)bqiv.Length;
    }

    private void SetOperands(TextOperand[] operands)
    {
        fkjc(operands, 0.0);
    }
}
