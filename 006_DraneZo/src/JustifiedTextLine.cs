internal sealed partial class JustifiedTextLine: TextLineBase
{
    /// <summary>
    /// The base constructor runs first, and RebuildText then derives ecmo, ecmp, ecmq and the line
    /// text from the content it was given. Those fields are therefore filled before any other
    /// member of a new instance runs.
    /// </summary>
    internal JustifiedTextLine (string text, kwe.kwg begin, kwe.kwg end, kwe operators, ewk resources, lgr page, double x, double y, iqf state, ltf segment): 
        base(text, begin, end, operators, resources, page, x, y, state, segment)
    {
        this.RebuildText ();
    }
    /// <summary>
    /// Returns the ecmq map itself rather than a copy. RebuildText assigns a new dictionary on
    /// every rebuild, so a reference held across InsertSpace, ConsumeAdjustments or RealignSegments
    /// goes stale.
    /// </summary>
    internal System.Collections.Generic.Dictionary<int, int> GetInsertedSpaces ()
    {
        return this.ecmq;
    }

    /// <summary>
    /// Replaces ecmq wholesale. The next RebuildText discards this map and builds its own.
    /// </summary>
    private void SetInsertedSpaces (System.Collections.Generic.Dictionary<int, int> spaces)
    {
        this.ecmq = spaces;
    }

    /// <summary>
    /// Delegates with default language-transformation options, so both overloads share one path.
    /// </summary>
    public override void ReplaceText (TextReplacement replacement)
    {
        this.ReplaceText (replacement, new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default));
    }

    /// <summary>
    /// Re-encodes the replacement string and rebuilds the line's content. When the new text has the
    /// same length as the old, the per-position kerning from ecmo and ecmp is re-emitted between
    /// text pieces. Otherwise every kerning becomes zero and the whole encoded text follows them as
    /// one item.
    /// </summary>
    public override void ReplaceText (TextReplacement replacement, DraneZo.Text.TextEditOptions options)
    { 
        // After this, options is never null, so the later options checks always see a value.
        if (options == null)
        {
            options = new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
        }
        uvv transformer;
        int index;
        bool sameLength;
        TextState newState;
        System.Collections.Generic.List<IContentItem> items;
        int position;
        double adjustment;
        string part;
        pu fontState;
        int end;
        int length;
        DraneZo.Rectangle underline = DraneZo.Rectangle.Empty;
        // The underline rectangle is read before the content is replaced, because ffzi at the end
        // needs it after the old items are gone.
        if (options.ToAttemptGetUnderlineFromSource && !this.ffzj () && this.ffze (out underline))
        {
            this.ffve = true;
        }
        // The old text is captured now because SetContent and ffyl later change it. It is compared
        // character by character with the replacement below.
        string oldText = this.ffvn ().ezqq ();
        transformer = new uvv();
        transformer.ezqt (replacement.cwua, options.LanguageTransformationBehavior);
        if (options.LanguageTransformationBehavior == DraneZo.Text.TextEditOptions.LanguageTransformation.None)
        {
            transformer.ezqu (replacement.cwua);
        }
        // Length equality decides whether kerning is kept: character positions in ecmo only line
        // up with the new string when nothing was inserted or removed.
        sameLength = oldText.Length == replacement.cwua.Length;
        DraneZo.Text.Font font;
        pno behavior;
        TextItem textItem = null;
        // A new text state is looked for when the current state's ecmh holds and its ecmn does
        // not, or when ffyb cannot handle the transformed text. Otherwise the else branch encodes
        // with the state already in use.
        if (this.ffua.cggk ().ecmh () && !this.ffua.cggk ().ecmn () || !this.ffyb (new TextReplacement(transformer.ezqs (), replacement.cwub), (pno)1, out textItem))
        {
            newState = null;
            string fontName = string.Empty;
            fontState = this.ffua.cggk () as pu;
            // For a pu state whose abkq holds and which fig.blyp rejects for this text, a font
            // from fig.blyq is tried first. If there is none, the line's own font operators are
            // tried.
            if (fontState != null && fontState.abkq () && !fig.blyp (fontState.abkr () as rpf, replacement.cwua))
            {
                font = fig.blyq (transformer.ezqs ());
                if (font != null)
                {
                    dgl.ayxe (new kro[]{new kwd (font.FontName)}, transformer.ezqs (), fftx, (pno)1, true, true, out textItem, out newState, out fontName);
                }
                else
                {
                    dgl.ayxf (CreateFontOperators (), transformer.ezqs (), fftx, (pno)1, true, true, new vcf(true), out textItem, out newState, out fontName);
                }
            }
            // If the first attempt produced no state, the fallback uses the caller's
            // NoCharacterBehavior instead of the fixed value 1.
            if (newState == null)
            {
                behavior = (pno)1;
                if (options != null)
                {
                    behavior = (pno)options.NoCharacterBehavior;
                }
                dgl.ayxe (CreateFontOperators (), transformer.ezqs (), fftx, behavior, true, true, out textItem, out newState, out fontName);
            }
            // With NoCharacterBehavior 0, a change in the state's ecmi result is an error. The
            // exception text comes from ffzr using the old state, the new state and the
            // replacement.
            if (((int)options.NoCharacterBehavior == 0) && (this.ffua.cggk ().ecmi () != newState.ecmi ()))
            {
                throw new System.InvalidOperationException(this.ffzr (this.ffua.cggk (), newState, replacement.cwua));
            }
            // The state is switched only when a different one was chosen, passing along the font
            // name that came back with it.
            if (this.ffua.cggk () != newState)
            {
                this.ffvz (newState, fontName);
            }
        }
        else
        {
            // The current state encodes the whole transformed text into textItem, which the
            // length-change path appends at the end.
            this.ffua.cggk ().abkz (transformer.ezqs (), out textItem, (tje)null);
        }
        items = new System.Collections.Generic.List<IContentItem>();
        index = 0;
        // Each adjustment yields a kerning item, optionally preceded by a prefix and followed by
        // its text slice. For example, old "Hello World" and new "Jello Words", with ecmo [5]: the
        // prefix is "Jello", then the kerning, then " Words".
        foreach (double value in this.ecmp)
        { 
            // ecmp holds distances, so they are converted back to adjustment units. A NaN result,
            // or any length change, becomes 0.
            adjustment = this.ToAdjustment (value);
            if (!sameLength || double.IsNaN(adjustment))
            {
                adjustment = 0d;
            }
            position = this.ecmo[index];
            // Text before the first adjustment position has no kerning of its own, so it is
            // emitted once as a prefix.
            if (index == 0 && position > 0 && sameLength)
            {
                string prefix = replacement.cwua.Substring (0, position);
                TextItem prefixItem = null;
                this.ffua.cggk ().abkz (prefix, out prefixItem, (tje)null);
                // When encoding gives no item, a text item built from a StringTable entry takes
                // its place, so the slot still holds something.
                items.Add (prefixItem ?? fte.bofh (StringTable.zlf (-881255397), (ayt)this.fftx));
            }
            part = null;
            end = replacement.cwua.Length;
            // A slice ends at the next adjustment position, capped at the replacement's length;
            // the last slice runs to the end of the string.
            if (index < (this.ecmp.Length - 1))
            {
                end = System.Math.Min (this.ecmo[index + 1], end);
            }
            length = end - position;
            if (length > 0 && sameLength)
            {
                part = replacement.cwua.Substring (position, length);
                string oldPart = oldText.Substring (position, length);
                // If the first character of the slice changed, the old spacing before it no longer
                // applies and is dropped.
                if (part[0] != oldPart[0])
                {
                    adjustment = 0d;
                }
            }
            items.Add (new KerningItem (adjustment));
            if (!string.IsNullOrEmpty (part) && sameLength)
            {
                TextItem partItem = null;
                this.ffua.cggk ().abkz (part, out partItem, (tje)null);
                items.Add (partItem ?? fte.bofh (StringTable.zlf (-881255397), (ayt)this.fftx));
            }
            index++;
        }
        // With a length change or no adjustments at all, the single encoded textItem carries all
        // the text. Any kerning items already added are zero and come first.
        if (!sameLength || this.ecmp.Length == 0)
        {
            items.Add (textItem);
        }
        this.SetContent (fte.bofm ((ayt)this.fftx, items.ToArray ()));
        if (this.ffve)
        {
            this.ffww (true);
            if (!underline.IsEmpty)
            {
                this.ffzi (underline);
            }
        }
        // ffyl runs only after the new content is in place.
        this.ffyl ();
    }

    /// <summary>
    /// Builds the content from the glyph run the font gives for the replacement. The run is split
    /// at every glyph whose adjustment is not zero, and each split gets a kerning item.
    /// </summary>
    private void BuildFromGlyphs (TextReplacement replacement)
    {
        int glyphIndex;
        int i;
        int start;
        gwj[] glyphs;
        System.Collections.Generic.List<IContentItem> items;
        int adjustmentIndex;
        double[] adjustments;
        double value;
        rpf font = this.ffua.cggk ().abkr () as rpf;
        glyphs = trl.eswc ().eswd (font).blyr (replacement.cwua);
        adjustments = trl.eswc ().eswd (font).blys (replacement.cwua);
        System.Collections.Generic.List<int> positions = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>();
        // Only non-zero adjustments are kept. For example, adjustments [0, 0, 12, 0, -5] give ecmo
        // [2, 4] and ecmp [12, -5].
        for (i = 0; i < adjustments.Length; i++)
        {
            if (adjustments[i] != 0d)
            {
                positions.Add (i);
                values.Add (adjustments[i]);
            }
        }
        this.ecmo = positions.ToArray ();
        this.ecmp = values.ToArray ();
        items = new System.Collections.Generic.List<IContentItem>();
        glyphIndex = 0;
        if (this.ecmo.Length != 0)
        {
            start = 0;
            adjustmentIndex = 0;
            glyphIndex = 0;
            // Tracing that example over 5 glyphs: at glyph 2, glyphs 0–1 are emitted, then kerning
            // -12. At glyph 4, glyphs 2–3 are emitted, then kerning 5. After the loop, glyph 4 is
            // emitted alone.
            for (; glyphIndex < glyphs.Length; glyphIndex++)
            {
                if (adjustmentIndex < this.ecmo.Length && glyphIndex == this.ecmo[adjustmentIndex])
                {
                    items.Add (this.CreateHexText (this.ffua.cggk (), glyphs, start, (glyphIndex - start)));
                    start = glyphIndex;
                    // The sign is flipped when the value goes into the kerning item, and NaN is
                    // written as 0.
                    value = -this.ecmp[adjustmentIndex];
                    if (double.IsNaN(value))
                    {
                        value = 0d;
                    }
                    items.Add (new KerningItem (value));
                    adjustmentIndex++;
                }
            }
            // This covers the glyphs after the last split point. start is less than glyphIndex
            // unless the run ended exactly at a split.
            if (start < glyphIndex)
            {
                items.Add (this.CreateHexText (this.ffua.cggk (), glyphs, start, glyphIndex - start));
            }
        }
        else
        {
            items.Add (this.CreateHexText (this.ffua.cggk (), glyphs, 0, glyphs.Length));
        }
        this.SetContent (fte.bofm ((ayt)this.fftx, items.ToArray ()));
        this.ffyl ();
    }

    /// <summary>
    /// A null glyph, or any glyph that is not bgx, yields code 0. A bgx code is cast to ushort, so
    /// only its low 16 bits are kept.
    /// </summary>
    private int GetGlyphCode (gwj glyph)
    {
        int code = 0;
        if (glyph == (object)null)
        {
            return code;
        }
        if (glyph is bgx)
        {
            code = (ushort)((bgx)glyph).amku ();
        }
        return code;
    }

    /// <summary>
    /// Each glyph code is formatted by eun.bioe with width 4. Characters 0–1 and 2–3 of that string
    /// are each turned into one character by eun.bins, so every glyph adds two characters. bioe
    /// must return at least four characters.
    /// </summary>
    private TextItem CreateHexText (TextState state, gwj[] glyphs, int start, int count)
    {
        string text = string.Empty;
        for (int i = start; i < start + count; i++)
        {
            string hex = eun.bioe (this.GetGlyphCode (glyphs[i]), 4);
            string pair = string.Empty;
            pair += eun.bins (hex[0], hex[1]).ToString ();
            pair += eun.bins (hex[2], hex[3]).ToString ();
            text += pair;
        }
        return fte.bofh (text, (ayt)state, true);
    }

    /// <summary>
    /// All four operators are built from the current text state, so they reflect whatever state
    /// ReplaceText last chose.
    /// </summary>
    protected override kro[] CreateFontOperators ()
    {
        return new kro[]{new plq (this.ffua.cggk (), this.ffua.cgge ()), new qoo (this.ffua.cggk ().ecmi ()), new kwd (this.ffua.cggk ()), new uim (this.ffua.cggk (), true)};
    }

    /// <summary>
    /// Shifts this line and the lines after it horizontally by offset, and pulls back space
    /// consumed from justified lines before them. Any line that would pass maxRight moves down and
    /// restarts at the left edge of the first line.
    /// </summary>
    internal void ArrangeLines (System.Collections.Generic.List<TextLineBase> lines, double offset, double maxRight)
    {
        // With fewer than two lines, or an offset under 0.05 in size, nothing moves.
        if (lines.Count < 2 || System.Math.Abs (offset) < 0.05)
        {
            return;
        }
        double x;
        double y;
        bool afterThis = false;
        bool foundThis = false;
        bool wrapped = false;
        double shift = 0d;
        // left is the first line's x, the column that wrapped lines restart at.
        double left = lines[0].ffvt (0);
        double previousShift;
        foreach (TextLineBase line in lines)
        {
            // shift accumulates the distance freed by ConsumeAdjustments. Each line is pulled left
            // by the total from the lines before it, not by its own contribution.
            previousShift = shift;
            if (line.GetType () == typeof(JustifiedTextLine))
            {
                shift += ((JustifiedTextLine)line).ConsumeAdjustments ();
            }
            if (System.Math.Abs (previousShift) > 0.05)
            {
                line.ffyn ((float)(line.ffvt (0) - previousShift), (float)line.ffvu (0), hlr.ffvg);
            }
            // The candidate position is the line's x after any pull-back, plus the offset.
            x = line.ffvt (0) + offset;
            y = line.ffvu (0);
            double width = line.ffyc ();
            // If this line would pass maxRight, it moves to left, one step below its y (1.1 ×
            // ffvs). Offset then becomes its width, so the next line starts after it.
            if (line == this)
            {
                foundThis = true;
                if (x + width > maxRight)
                {
                    wrapped = true;
                    offset = 0d;
                    x = left + offset;
                    y -= line.ffvs () * 1.1;
                    line.ffyn ((float)x, (float)y, hlr.ffvg);
                    offset = width;
                }
            }
            else if (foundThis == true)
            {
                afterThis = true;
            }
            if (afterThis == true)
            {
                // Before any wrap, a following line that fits only shifts by offset. The first one
                // that does not fit wraps, and every later line wraps as well.
                if (x + width < maxRight && !wrapped)
                {
                    line.ffyn ((float)x, (float)y, hlr.ffvg);
                }
                else
                {
                    if (!wrapped)
                    {
                        wrapped = true;
                        // The first wrapped line starts exactly at left.
                        offset = 0d;
                    }
                    // A wrapped line is placed at left plus the width of the line placed just
                    // before it, and one step below its own y.
                    x = left + offset;
                    y -= line.ffvs () * 1.1;
                    line.ffyn ((float)x, (float)y, hlr.ffvg);
                    offset = width;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the content from the current text over its full length. GetSegments turns ecmo and
    /// ecmp back into kerning items and omits inserted spaces.
    /// </summary>
    public override void ReplaceLine (TextItem item)
    {
        System.Collections.Generic.List<IContentItem> items = new System.Collections.Generic.List<IContentItem>();
        items = this.GetSegments (0, this.ffvn ().ezqs ().Length);
        this.ffxy (items, 0d);
    }

    /// <summary>
    /// Inserts a kerning item of the given width after the character at index. The index is counted
    /// without the spaces recorded in ecmq. Clearing ecmr lets ConsumeAdjustments run again
    /// afterwards.
    /// </summary>
    internal void InsertSpace (int index, double width)
    {
        this.ecmr = false;
        int position = index;
        // Each inserted space at or before position+1 pushes the target right by one. For example,
        // ecmq {2} with index 5 gives position 6.
        foreach (System.Collections.Generic.KeyValuePair<int, int> pair in this.ecmq)
        {
            if (pair.Key <= (position + 1))
            {
                position++;
            }
        }
        System.Collections.Generic.List<IContentItem> items = new System.Collections.Generic.List<IContentItem>();
        // Both GetSegments calls return a single sequence. before covers characters 0 through
        // position inclusive, and after runs from position+1 to the last character.
        ContentSequence before = (ContentSequence)this.GetSegments (0, position)[0];
        ContentSequence after = (ContentSequence)this.GetSegments (position + 1, this.ffvn ().ezqs ().Length - 1)[0];
        foreach (IContentItem item in before)
        {
            items.Add (item);
        }
        // The width is converted to adjustment units before it becomes an item.
        items.Add (fte.bofj (this.ToAdjustment (width)));
        foreach (IContentItem item in after)
        {
            items.Add (item);
        }
        ContentSequence sequence = fte.bofm ((ayt)this.fftx, items.ToArray ());
        System.Collections.Generic.List<IContentItem> content = new System.Collections.Generic.List<IContentItem>(new IContentItem[]{sequence});
        this.ffts.ctbg.fqlk ();
        this.ffts.ctbg.fqlh ().zut (content);
        // Rebuilding afterwards makes ecmo, ecmp and ecmq match the new kerning.
        this.RebuildText ();
    }

    /// <summary>
    /// Zeroes every kerning item in the content and returns the freed distance. At a space recorded
    /// in ecmq, up to 131 units are kept with the value's sign, unless the previous character is
    /// also a space.
    /// </summary>
    internal double ConsumeAdjustments ()
    {
        double total = 0d;
        // After one call, ecmr stays true and later calls return 0 without touching the content.
        // In this class only InsertSpace clears it.
        if (this.ecmr == true)
        {
            return 0d;
        }
        this.ecmr = true;
        ContentSequence sequence;
        for (int i = 0; i < this.ffts.ctbg.fqlh ().bevl (); i++)
        {
            int adjustmentIndex;
            double value;
            int position;
            double kept;
            IContentItem item = (IContentItem)this.ffts.ctbg.fqlh ()[i].zoz ();
            if (item.dgsv ())
            {
                sequence = item.aykg ();
                // adjustmentIndex counts kerning items within the current sequence, pairing each
                // with the ecmo entry RebuildText recorded in the same order.
                adjustmentIndex = 0;
                for (int k = 0; k < sequence.adxg (); k++)
                {
                    if (sequence[k].errr ())
                    {
                        value = sequence[k].adnk ().acdu ();
                        total += value;
                        sequence[k].adnk ().zpa (0d);
                        if (this.ecmo.Length > adjustmentIndex)
                        {
                            position = this.ecmo[adjustmentIndex];
                            if (this.ecmq.ContainsKey (position) && this.ffvn ().ezqr ()[position] == ' ')
                            {
                                // At a second space in a row, the value has already been zeroed
                                // and added to total, so nothing is kept.
                                if (position > 0 && this.ffvn ().ezqr ()[position - 1] == ' ')
                                {
                                    adjustmentIndex++;
                                    continue;
                                }
                                // For example, a value of -300 keeps -131 and frees -169. A value
                                // of 50 is under 131, so it is kept whole and frees nothing.
                                kept = (double)System.Math.Sign (value) * 131d;
                                if (System.Math.Abs (kept) > System.Math.Abs (value))
                                {
                                    kept = value;
                                }
                                sequence[k].adnk ().zpa (kept);
                                total -= kept;
                            }
                        }
                        adjustmentIndex++;
                    }
                }
            }
        }
        // The kerning changed, so ecmp and the text are rebuilt before the total is converted.
        this.RebuildText ();
        return this.ToDistance (total);
    }

    /// <summary>
    /// Like ConsumeAdjustments, but it stops once the freed amount reaches the limit derived from
    /// width. It does not set ecmr, so it can be called repeatedly until ConsumeAdjustments runs.
    /// </summary>
    internal double ConsumeAdjustmentsUpTo (double width)
    {
        double kept;
        double value;
        if (this.ecmr == true)
        {
            return 0d;
        }
        double limit = this.ToAdjustment (width);
        double total = 0d;
        int i;
        for (i = 0; i < this.ffts.ctbg.fqlh ().bevl (); i++)
        {
            IContentItem item = (IContentItem)this.ffts.ctbg.fqlh ()[i].zoz ();
            if (item.dgsv ())
            {
                ContentSequence sequence = item.aykg ();
                int adjustmentIndex = 0;
                for (int k = 0; k < sequence.adxg (); k++)
                {
                    if (sequence[k].errr ())
                    {
                        kept = 0d;
                        // total starts at 0, so when limit is 0 or more this test fails for every
                        // item and nothing changes. Once total reaches limit, later items are left
                        // as they are.
                        if (!(total <= limit))
                        {
                            value = sequence[k].adnk ().acdu ();
                            // If taking this item would pass the limit, only the part needed is
                            // taken. For example, limit -500 with values -300 then -400: the first
                            // is taken whole (total -300). The second keeps -200 and total ends at
                            // -500.
                            if ((total + value) <= limit)
                            {
                                kept = (value + total - limit);
                                total = (total + value - kept);
                                sequence[k].adnk ().zpa (System.Math.Round (kept, 1));
                            }
                            else
                            {
                                total += value;
                                sequence[k].adnk ().zpa (0d);
                                if (this.ecmo.Length > adjustmentIndex)
                                {
                                    int position = this.ecmo[adjustmentIndex];
                                    if (this.ecmq.ContainsKey (position) && this.ffvn ().ezqr ()[position] == ' ')
                                    {
                                        if (position > 0 && this.ffvn ().ezqr ()[position - 1] == ' ')
                                        {
                                            adjustmentIndex++;
                                            continue;
                                        }
                                        kept = (double)System.Math.Sign (value) * 131d;
                                        if (System.Math.Abs (kept) > System.Math.Abs (value))
                                        {
                                            kept = value;
                                        }
                                        sequence[k].adnk ().zpa (kept);
                                        total -= kept;
                                    }
                                }
                                adjustmentIndex++;
                            }
                        }
                    }
                }
            }
        }
        this.RebuildText ();
        return this.ToDistance (total);
    }

    /// <summary>
    /// Reports the position within its sequence of the first kerning item whose size is at least
    /// 4000, as used by SplitAt. When none exists, index is Int32.MaxValue.
    /// </summary>
    internal override bool FindLargeGap (out int index)
    { 
        for (int i = 0; i < this.ffts.ctbg.fqlh ().bevl (); i++)
        {
            IContentItem item = (IContentItem)this.ffts.ctbg.fqlh ()[i].zoz ();
            if (item.dgsv ())
            {
                ContentSequence sequence = item.aykg ();
                for (int k = 0; k < sequence.adxg (); k++)
                {
                    if (sequence[k].errr () && System.Math.Abs (sequence[k].adnk ().acdu ()) >= 4000)
                    {
                        index = k;
                        return true;
                    }
                }
            }
        }
        index = System.Int32.MaxValue;
        return false;
    }

    /// <summary>
    /// Splits the content at an item index from FindLargeGap. This line keeps the items before it.
    /// The items from it onward become a new line placed after this line's width plus the leading
    /// kerning of the tail, converted to a distance.
    /// </summary>
    internal override TextLineBase SplitAt (int index)
    { 
        System.Collections.Generic.List<IContentItem> tail;
        double tailOffset;
        System.Collections.Generic.List<IContentItem> head;
        // The operator for a possible new line is created before this line's content is rewritten.
        DraneZo.Operator textOperator = this.CreateOperator ();
        double headOffset = 0d;
        tailOffset = 0d;
        head = null;
        tail = null;
        head = this.GetItemsBefore (index);
        tail = this.GetItemsFrom (index);
        tailOffset = this.TakeLeadingOffset (ref tail);
        // If nothing precedes the split, the tail becomes this line's content, its leading offset
        // moves the line instead, ffzm is set to false and no new line is made.
        if (((ContentSequence)head[0]).adxg () == 0)
        {
            head = tail;
            headOffset = tailOffset;
            tail = null;
            tailOffset = 0d;
            this.ffzm (false);
        }
        this.ffxy (head, 0d);
        // headOffset is non-zero only when the head was empty, so this line otherwise stays where
        // it is.
        this.ffyn ((float)(this.ffty + headOffset), (float)this.ffvu (0, hlr.ffvg), hlr.ffvg);
        if (tail == null)
        {
            return null;
        }
        // A tail whose only item was the removed leading kerning produces no line.
        if (((ContentSequence)tail[0]).adxg () == 0)
        {
            return null;
        }
        textOperator.fqlh ().zut (tail);
        kwe.kwg position = this.fftw.cszk (this.ffts.ctbj (), textOperator);
        // ffyc is measured after ffxy set the head, so the new line starts at the head's right
        // edge plus the gap.
        TextLineBase line = TextLineBase.ffvj (null, position, this.fftt, this.fftw, this.fftx, this.ffup, (this.ffty + this.ffyc () + tailOffset), this.fftz, this.ffua.cghs (), this.ffut);
        line.ffyn ((float)(this.ffty + this.ffyc () + tailOffset), (float)this.ffvu (0, hlr.ffvg), hlr.ffvg);
        return line;
    }

    /// <summary>
    /// Copies the first count items of each sequence, or the whole sequence if it is shorter,
    /// wrapped as a single sequence.
    /// </summary>
    private System.Collections.Generic.List<IContentItem> GetItemsBefore (int count)
    {
        int i;
        ContentSequence sequence;
        int k;
        System.Collections.Generic.List<IContentItem> items = new System.Collections.Generic.List<IContentItem>();
        for (i = 0; i < this.ffts.ctbg.fqlh ().bevl (); i++)
        {
            IContentItem item = (IContentItem)this.ffts.ctbg.fqlh ()[i].zoz ();
            if (item.dgsv ())
            {
                sequence = item.aykg ();
                { 
                    int limit = System.Math.Min (count, sequence.adxg ());
                    k = 0;
                    for (; k < limit; k++)
                    {
                        items.Add (sequence[k]);
                    }
                }
            }
        }
        sequence = fte.bofm ((ayt)this.fftx, items.ToArray ());
        return new System.Collections.Generic.List<IContentItem>(new IContentItem[]{sequence});
    }

    /// <summary>
    /// Copies items from start onward in each sequence. A start past the end copies nothing,
    /// leaving an empty sequence.
    /// </summary>
    private System.Collections.Generic.List<IContentItem> GetItemsFrom (int start)
    {
        int i;
        ContentSequence sequence;
        int k;
        System.Collections.Generic.List<IContentItem> items = new System.Collections.Generic.List<IContentItem>();
        for (i = 0; i < this.ffts.ctbg.fqlh ().bevl (); i++)
        {
            IContentItem item = (IContentItem)this.ffts.ctbg.fqlh ()[i].zoz ();
            if (item.dgsv ())
            {
                sequence = item.aykg ();
                for (k = start; k < sequence.adxg (); k++)
                {
                    items.Add (sequence[k]);
                }
            }
        }
        sequence = fte.bofm ((ayt)this.fftx, items.ToArray ());
        return new System.Collections.Generic.List<IContentItem>(new IContentItem[]{sequence});
    }

    /// <summary>
    /// A leading numeric item is converted to a distance and returned. It is removed from the
    /// sequence only when it exceeds 0.001 in size, but even a tiny value is still returned.
    /// </summary>
    private double TakeLeadingOffset (ref System.Collections.Generic.List<IContentItem> items)
    {
        ContentSequence sequence = (ContentSequence)items[0];
        NumericItem first = sequence.adxg () > 0 ? sequence[0] as NumericItem : null;
        if (first == null)
        {
            return 0d;
        }
        double offset = this.ToDistance (first.acdu ());
        if (System.Math.Abs (offset) > 0.001)
        {
            sequence.adxl (0);
        }
        return offset;
    }

    /// <summary>
    /// Derives the line text and the adjustment tables from the content. A kerning item records the
    /// number of characters seen so far in its sequence, and its value converted to a distance. For
    /// example, [Text "AB", Kern -250, Text "CD"] at size 12 gives ecmo [2] and ecmp [3.0] before
    /// ffyh.
    /// </summary>
    protected override void RebuildText ()
    {
        int k;
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        ContentSequence sequence;
        int i;
        IContentItem item;
        int length;
        string part;
        System.Collections.Generic.List<int> positions = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>();
        this.ecmq = new System.Collections.Generic.Dictionary<int, int>();
        for (i = 0; i < this.ffts.ctbg.fqlh ().bevl (); i++)
        {
            item = (IContentItem)this.ffts.ctbg.fqlh ()[i].zoz ();
            // Text items outside a sequence add to the text but not to length, so positions count
            // from the start of each sequence.
            if (item.errm ())
            {
                text.Append (this.ffxz (item.dymi ()));
            }
            else if (item.dgsv ())
            {
                sequence = item.aykg ();
                length = 0;
                for (k = 0; k < sequence.adxg (); k++)
                {
                    if (sequence[k].errm ())
                    {
                        part = string.Empty;
                        part = this.ffxz (sequence[k].dymi ());
                        text.Append (part);
                        length += part.Length;
                    }
                    else if (sequence[k].errr ())
                    {
                        double adjustment = this.ffyh ((-sequence[k].adnk ().acdu () / 1000d * this.ffua.cggm ()));
                        positions.Add (length);
                        values.Add (adjustment);
                    }
                }
            }
        }
        this.ecmo = positions.ToArray ();
        this.ecmp = values.ToArray ();
        // InsertSpaces may add characters to the text and shift ecmo before the text is stored.
        this.InsertSpaces (text);
        // Without ffuq the text goes to ffvn through ezqu; otherwise ffyv stores it against ffuq.
        if (this.ffuq == null)
        {
            this.ffvn ().ezqu (text.ToString ());
        }
        else
        {
            this.ffyv (this.ffuq, text.ToString ());
        }
    }

    /// <summary>
    /// Adds a space character to the text at each adjustment wide enough to be a word gap. The
    /// position is recorded as both key and value in ecmq, and ecmo is shifted to match the longer
    /// text.
    /// </summary>
    private void InsertSpaces (System.Text.StringBuilder text)
    {
        System.Collections.Generic.List<int> shifted;
        int i;
        int k;
        int inserted;
        int position;
        // The base threshold is 130 thousandths of the font size, so size 10 gives 1.3 before
        // ffyh.
        double threshold = this.ffyh ((130d * this.ffvq ().cggm () / 1000d));
        double sum;
        int positiveCount;
        double average;
        // Evenly letter-spaced capitals get no inserted spaces: almost all adjustments positive,
        // the text looks like capitals, and about one adjustment per character.
        if (this.GetPositiveRatio () > 0.95 && this.LooksLikeCaps (text.ToString ()) && System.Math.Abs ((text.Length - this.ecmp.Length)) <= 1)
        {
            return;
        }
        // When nearly every character has an adjustment, the average positive spacing is added,
        // scaled by 1.15, so uniform tracking is not taken for word gaps. For example, an average
        // of 0.8 with 80% positive raises 1.3 to 2.22.
        if (text.Length != 0 && (double)this.ecmp.Length / (double)text.Length > 0.9)
        {
            sum = 0d;
            positiveCount = 0;
            for (i = 0; i < this.ecmp.Length; i++)
            {
                sum += this.ecmp[i];
                if (this.ecmp[i] > 0.0001)
                {
                    positiveCount++;
                }
            }
            average = sum / this.ecmp.Length;
            if (average > 0d && (double)positiveCount / (double)this.ecmp.Length > 0.667)
            {
                threshold += average * 1.15;
            }
        }
        inserted = 0;
        shifted = new System.Collections.Generic.List<int>();
        for (k = 0; k < this.ecmp.Length; k++)
        {
            // Earlier insertions push later positions right by one each. For example, ecmo [3, 8]
            // with both gaps gives insertions at 3 and 9.
            position = this.ecmo[k] + inserted;
            shifted.Add (position);
            if (this.IsWordGap (threshold, k))
            {
                this.ecmq.Add (position, position);
                text.Insert (position, StringTable.zlf (-881144948));
                inserted++;
            }
        }
        // With no insertions, ecmo keeps its original positions.
        if (inserted == 0)
        {
            return;
        }
        this.ecmo = shifted.ToArray ();
    }

    /// <summary>
    /// A value is a gap only when it has the same sign as the threshold and is at least as large in
    /// size. With a positive threshold, the sum with the previous adjustment must also reach half
    /// the threshold. For example, threshold 1.3, value 1.5 and previous -1.0 give 0.5 &lt; 0.65,
    /// so it is not a gap.
    /// </summary>
    private bool IsWordGap (double threshold, int index)
    {
        double value = this.ecmp[index];
        if (!(threshold > 0 && value > 0 && value >= threshold) && !(threshold <= 0 && value < 0 && value <= threshold))
        {
            return false;
        }
        if (index > 0 && threshold > 0)
        {
            if ((value + this.ecmp[index - 1]) < (threshold / 2))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Recomputes each text item's x from the previous width plus the kerning before it, then
    /// orders the items by x. The sequence is rebuilt with kerning equal to the distance from one
    /// item's end to the next item's start, and the line moves if its leftmost point changed.
    /// </summary>
    internal override void RealignSegments ()
    { 
        double x = this.ffty;
        double minX = x;
        IContentItem item;
        double nudge = 0d;
        ContentSequence sequence;
        int i;
        System.Collections.Generic.List<IContentItem> items = new System.Collections.Generic.List<IContentItem>();
        sequence = this.ffts.ctbg.fqlh ()[0].zoz () as ContentSequence;
        System.Collections.Generic.SortedDictionary<double, TextItem> byPosition = new System.Collections.Generic.SortedDictionary<double, TextItem>();
        double gap;
        double key;
        TextItem text;
        System.Collections.Generic.Dictionary<TextItem, double> widths = new System.Collections.Generic.Dictionary<TextItem, double>();
        double previousWidth = 0d;
        gap = 0d;
        double width;
        for (i = 0; i < sequence.adxg (); i++)
        {
            item = sequence[i];
            if (item.errm ())
            {
                text = item.dymi ();
                // The state's dcwg value is applied to the item before its width is measured.
                text.apcp (this.ffua.cggk ().dcwg ());
                width = this.ffyd (text, 0, text.dajs () - 1, false);
                x += previousWidth + gap;
                // A repeated x is raised by 0.001 so the sorted map accepts it. The nudge is
                // removed again at the next distinct position.
                if (byPosition.ContainsKey (x))
                {
                    nudge = 0.001;
                    x += nudge;
                }
                else if (nudge != 0d)
                {
                    x -= nudge;
                    nudge = 0d;
                }
                byPosition.Add (x, (TextItem)item);
                widths.Add ((TextItem)item, width);
                if (x < minX)
                {
                    minX = x;
                }
                previousWidth = width;
                gap = 0d;
            }
            else if (item.errr ())
            {
                // Only the last kerning before a text item counts toward its position, because gap
                // is assigned rather than added to.
                gap = this.ToDistance (item.adnk ().acdu ());
            }
        }
        x = minX;
        double lastWidth = 0d;
        TextItem current;
        double distance;
        System.Collections.Generic.List<IContentItem> content;
        foreach (System.Collections.Generic.KeyValuePair<double, TextItem> pair in byPosition)
        {
            key = pair.Key;
            current = pair.Value;
            // The item at minX gets no leading kerning. For example, A at 100 with width 20, then
            // B at 130, gives a distance of 10 before conversion.
            if (System.Math.Abs (key - minX) > 0.001)
            {
                distance = key - x - lastWidth;
                items.Add (fte.bofj (System.Math.Round (this.ToAdjustment (distance), 3)));
            }
            items.Add (current);
            lastWidth = widths[current];
            x = key;
        }
        sequence = fte.bofm ((ayt)this.fftx, items.ToArray ());
        content = new System.Collections.Generic.List<IContentItem>(new IContentItem[]{sequence});
        this.ffts.ctbg.fqlk ();
        this.ffts.ctbg.fqlh ().zut (content);
        // The origin moves only when the leftmost item differs from ffty by more than 0.1.
        if (System.Math.Abs (this.ffty - minX) > 0.1)
        {
            this.ffty = minX;
            this.ffyn ((float)this.ffty, (float)this.fftz, hlr.ffvd);
        }
        this.RebuildText ();
    }

    /// <summary>
    /// True when a kerning item before the last one exceeds limit plus cgga × 1000. A first item
    /// that is not a sequence, or a non-zero cghg, returns false.
    /// </summary>
    internal override bool HasOverflow (double limit)
    { 
        double threshold = limit;
        IContentItem content = (IContentItem)this.ffts.ctbg.fqlh ()[0].zoz ();
        if (!(content is ContentSequence))
        {
            return false;
        }
        if (System.Math.Abs (this.ffvq ().cghg ()) > 0.001)
        {
            return false;
        }
        threshold += (this.ffvq ().cgga () * 1000f);
        for (int i = 0; i < ((ContentSequence)content).adxg () - 1; i++)
        {
            IContentItem item = ((ContentSequence)content)[i];
            if (item.errr () && item.adnk ().acdu () > threshold)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Rebuilds content for characters start through end, capped at the last index, from ecmo and
    /// ecmp. Characters at ecmq positions are skipped. For example, text "ab cd" with ecmq {2},
    /// ecmo [2] gives [ab, kerning, cd], which reverses RebuildText.
    /// </summary>
    protected override System.Collections.Generic.List<IContentItem> GetSegments (int start, int end)
    {
        int adjustmentIndex = System.Int32.MinValue;
        System.Text.StringBuilder builder;
        int i;
        int k;
        for (k = 0; k < this.ecmo.Length; k++)
        {
            if (this.ecmo[k] >= start && adjustmentIndex < 0)
            {
                adjustmentIndex = k;
            }
        }
        // If no adjustment lies at or after start, entry 0 is used. It lies before start, so it
        // never matches.
        if (adjustmentIndex < 0)
        {
            adjustmentIndex = 0;
        }
        System.Collections.Generic.List<IContentItem> items = new System.Collections.Generic.List<IContentItem>();
        builder = new System.Text.StringBuilder();
        double adjustment;
        int last;
        for (last = System.Math.Min (end, (this.ffvn ().ezqs ().Length - 1)), i = start; i <= last; i++)
        {
            if (this.ecmo.Length != 0 && this.ecmo[adjustmentIndex] == i)
            {
                if (builder.Length > 0)
                {
                    items.Add (this.ffya (builder.ToString ()));
                }
                adjustment = this.ToAdjustment (this.ecmp[adjustmentIndex]);
                if (!double.IsNaN(adjustment))
                {
                    items.Add (new KerningItem (adjustment));
                }
                else
                {
                    items.Add (new KerningItem (0d));
                }
                builder = new System.Text.StringBuilder();
                // The index stops at the last entry, so a later character cannot match a value
                // past the array.
                if (adjustmentIndex < (this.ecmo.Length - 1))
                {
                    adjustmentIndex++;
                }
            }
            if (!this.ecmq.ContainsKey (i))
            {
                builder.Append (this.ffvn ().ezqs ()[i]);
            }
        }
        if (builder.Length > 0)
        {
            items.Add (this.ffya (builder.ToString ()));
        }
        ContentSequence sequence = fte.bofm ((ayt)this.fftx, items.ToArray ());
        return new System.Collections.Generic.List<IContentItem>(new IContentItem[]{sequence});
    }

    protected override System.Collections.Generic.List<IContentItem> GetSegments (string text)
    {
        ContentSequence sequence = fte.bofm ((ayt)this.fftx, new IContentItem[]{this.ffya (text)});
        return new System.Collections.Generic.List<IContentItem>(new IContentItem[]{sequence});
    }

    protected override DraneZo.Operator CreateOperator ()
    {
        return DraneZo.Operator.fqll (-1, (ehd)new wcs());
    }

    /// <summary>
    /// Replaces non-zero word spacing with explicit kerning after each space, sets the state's
    /// spacing to 0 and removes the SetWordSpacing operator. It does nothing when the spacing is
    /// under 0.01 or the text has no space.
    /// </summary>
    internal override void ApplyWordSpacing ()
    {
        if (System.Math.Abs (this.ffua.cghg ()) < 0.01)
        {
            return;
        }
        int i;
        char space = ' ';
        if (this.ffvn ().ezqr ().IndexOf (space) < 0)
        {
            return;
        }
        vfv block = this.ffts.ctbg.arwq ()[0].zoz () as vfv;
        if (block == null)
        {
            return;
        }
        System.Collections.Generic.List<IContentItem> items = block.zoz ();
        if (items == null)
        {
            return;
        }
        System.Collections.Generic.List<IContentItem> split = this.SplitAtSpaces (items, space);
        this.ffua.cghh (0f);
        this.fftw.cszf ();
        try
        {
            // Searches backwards from just before this line's operator to fftt's index, and
            // removes only the nearest SetWordSpacing.
            for (i = (this.ffts.ctbj () - 1); i >= this.fftt.ctbj (); i--)
            {
                if (this.fftw.cszm (i) is DraneZo.Operators.SetWordSpacing)
                {
                    this.fftw.cszl (this.fftw.cszn (i));
                    break;
                }
            }
        }
        finally
        {
            // cszg runs even if the search or removal throws, so the cszf/cszg pair always closes.
            this.fftw.cszg ();
        }
        this.SetContent (fte.bofm ((ayt)this.fftx, split.ToArray ()));
        this.ffyl ();
    }

    /// <summary>
    /// Only for lines using one of the given states. Each kerning is reduced by baseWidth plus the
    /// width of the preceding text in adjustment units, then rounded to 2 decimals. A kerning
    /// before any text in a sequence is reduced by baseWidth twice.
    /// </summary>
    internal override void AdjustForFonts (System.Collections.Generic.List<TextState> states)
    {
        double lastWidth;
        TextItem text;
        double adjustment;
        if (!states.Contains (this.ffua.cggk ()))
        {
            return;
        }
        IContentItem item;
        System.Collections.Generic.List<IContentItem> items = new System.Collections.Generic.List<IContentItem>();
        double baseWidth = this.ffua.cggk ().abku ();
        foreach (mez node in this.ffts.ctbg.fqlh ())
        {
            IContentItem content = (IContentItem)((gtw)node).zoz ();
            if (content.dgsv ())
            {
                System.Collections.Generic.IEnumerator<IContentItem> enumerator = content.aykg ().GetEnumerator ();
                lastWidth = baseWidth;
                while (enumerator.MoveNext ())
                {
                    item = enumerator.Current;
                    if (item.errm ())
                    {
                        text = item.dymi ();
                        lastWidth = this.ToAdjustment (this.ffua.cggk ().abks (text, (this.ffua.cggm () * this.ffua.cggy ().dutc ())));
                        items.Add (text);
                    }
                    else if (item.errr ())
                    {
                        adjustment = item.adnk ().acdu () - baseWidth - lastWidth;
                        items.Add (fte.bofj (System.Math.Round (adjustment, 2)));
                    }
                }
            }
        }
        this.SetContent (fte.bofm ((ayt)this.fftx, items.ToArray ()));
    }

    /// <summary>
    /// Splits text items after each separator, keeping the separator at the end of the piece, and
    /// puts a kerning of the word spacing between pieces. Items that are neither mjz nor
    /// KerningItem are not copied. For example, "ab cd" becomes ["ab ", kerning, "cd"].
    /// </summary>
    private System.Collections.Generic.List<IContentItem> SplitAtSpaces (System.Collections.Generic.List<IContentItem> source, char separator)
    { 
        System.Collections.Generic.List<IContentItem> result = new System.Collections.Generic.List<IContentItem>();
        int i;
        string text;
        string rest;
        int k;
        TextItem part;
        double pending = 0d;
        rest = string.Empty;
        for (k = 0; k < source.Count; k++)
        {
            TextItem current = source[k] as mjz;
            NumericItem kerning = source[k] as KerningItem;
            if (current != null)
            {
                text = current.dajo ();
                if (text.IndexOf (separator) < 0)
                {
                    result.Add (current);
                }
                else
                {
                    rest = text;
                    int last = -1;
                    for (i = 0; i < text.Length; i++)
                    {
                        if (text[i] == separator)
                        {
                            // A trailing separator gets no kerning of its own. Its spacing waits
                            // in pending and is added to the next KerningItem from the source, if
                            // one follows.
                            if (i == (text.Length - 1))
                            {
                                part = this.ffya (rest);
                                result.Add (part);
                                pending = this.ffua.cghg () * this.ffua.cggy ().dutc ();
                                rest = string.Empty;
                            }
                            else
                            {
                                part = this.ffya (text.Substring (last + 1, i - last));
                                rest = text.Substring (i + 1);
                                last = i; 
                                result.Add (part);
                                NumericItem spacing = new KerningItem (this.ToAdjustment (this.ffua.cghg () * this.ffua.cggy ().dutc ()));
                                result.Add (spacing);
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty (rest))
                    {
                        part = this.ffya (rest);
                        result.Add (part);
                    }
                }
            }
            else if (kerning != null)
            {
                if (System.Math.Abs (pending) < 0.01)
                {
                    result.Add (kerning);
                }
                else
                {
                    NumericItem merged = new KerningItem (kerning.acdu () + this.ToAdjustment (pending));
                    result.Add (merged);
                    pending = 0d;
                }
            }
        }
        return result;
    }

    internal override bool IsSpaceInserted (int index)
    {
        return this.ecmq.ContainsKey (index);
    }

    /// <summary>
    /// Fills the metrics table from ffye for the range. MinValue and MaxValue mean the first and
    /// last character. Unless cicl reports the range ready, the content is walked: text widths are
    /// measured, each kerning is stored as cicp of the character before it, and inserted spaces are
    /// flagged.
    /// </summary>
    private void PrepareMeasure (int start, int end, bool full, out int first, out int last)
    {
        this.ffye (full).cici (this.ffvn ().ezqr (), this.ffvq ().cggk (), this.ffvq ().cggm ());
        first = start;
        last = end;
        if (first == System.Int32.MinValue)
        {
            first = 0;
        }
        if (last == System.Int32.MaxValue)
        {
            last = this.ffvn ().ezqr ().Length - 1;
        }
        if (!this.ffye (full).cicl (first, last))
        {
            int index;
            IContentItem item;
            bool started = false;
            index = 0;
            foreach (mez node in this.ffts.ctbg.fqlh ())
            {
                IContentItem content = (IContentItem)((gtw)node).zoz ();
                if (content.dgsv ())
                {
                    System.Collections.Generic.IEnumerator<IContentItem> enumerator = content.aykg ().GetEnumerator ();
                    while (enumerator.MoveNext ())
                    {
                        item = enumerator.Current;
                        if (item.errm ())
                        {
                            TextItem text = item.dymi ();
                            text.apcp (this.ffua.cggk ().dcwg ());
                            // index advances past the measured characters. The last argument is
                            // true when full, or for every text item after the first.
                            this.ffyd (text, ref index, first, last, (full == true ? true : started));
                            if (started == false)
                            {
                                started = true;
                            }
                        }
                        else if (item.errr ())
                        {
                            if (((index - 1) >= first || (index == 0 && first == 0)))
                            {
                                if ((index - 1) <= last)
                                {
                                    // A kerning before any character is stored on character 0.
                                    int target = index != 0 ? index - 1 : 0;
                                    iyt.iyu metrics = this.ffye (full).cicj (target);
                                    metrics.cicp = this.ToDistance (item.adnk ());
                                    metrics.cicm = true;
                                    this.ffye (full).cick (target, metrics);
                                }
                            }
                            // An inserted space sits right after the kerning that produced it, so
                            // its slot is flagged with cicm and stepped over.
                            if (this.ecmq.ContainsKey (index))
                            {
                                iyt.iyu spaceMetrics = this.ffye (full).cicj (index);
                                spaceMetrics.cicm = true;
                                this.ffye (full).cick (index, spaceMetrics);
                                index++;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sums the glyph widths, plus cico and cicp spacing for every character except the last unless
    /// full is true. For example, three widths of 5 with spacing 1 each give 17, or 18 when full.
    /// </summary>
    internal override double MeasureRange (int start, int end, bool full)
    { 
        int i;
        double glyphWidth;
        double spacing;
        iyt.iyu metrics;
        int last;
        int first;
        this.PrepareMeasure (start, end, full, out first, out last);
        glyphWidth = 0d;
        spacing = 0d;
        for (i = first; i <= last; i++)
        {
            metrics = this.ffye (full).cicj (i);
            glyphWidth += metrics.cicn;
            if (!(i == last) | full)
            {
                spacing += (metrics.cico + metrics.cicp);
            }
        }
        return glyphWidth + spacing;
    }

    /// <summary>
    /// Same sum as the other overload, also returning both parts. spaceCount counts the characters
    /// whose spacing was included and whose cico is positive.
    /// </summary>
    internal override double MeasureRange (int start, int end, bool full, out double glyphWidth, out double spacing, out int spaceCount)
    { 
        glyphWidth = 0d;
        spacing = 0d;
        spaceCount = 0;
        int i;
        double widthSum;
        double spacingSum;
        iyt.iyu metrics;
        int last;
        int first;
        this.PrepareMeasure (start, end, full, out first, out last);
        widthSum = 0d;
        spacingSum = 0d;
        for (i = first; i <= last; i++)
        {
            metrics = this.ffye (full).cicj (i);
            widthSum += metrics.cicn;
            if (!(i == last) | full)
            {
                spacingSum += (metrics.cico + metrics.cicp);
                if (metrics.cico > 0d)
                {
                    spaceCount = spaceCount + 1;
                }
            }
        }
        double total = widthSum + spacingSum;
        glyphWidth = widthSum;
        spacing = spacingSum;
        return total;
    }

    private double ToDistance (NumericItem item)
    {
        return this.ToDistance (item.adnk ().acdu ());
    }

    /// <summary>
    /// Converts an adjustment to a distance: negate, divide by 1000 and multiply by cggm. For
    /// example, -250 at size 12 gives 3.0, then ffyh is applied.
    /// </summary>
    private double ToDistance (double value)
    {
        return this.ffyh ((-value / 1000d * this.ffua.cggm ()));
    }

    /// <summary>
    /// The inverse of ToDistance, so 3.0 at size 12 gives -250 before ffyi. A cggm of zero makes
    /// this an infinity or NaN, which some callers replace with 0.
    /// </summary>
    private double ToAdjustment (double value)
    {
        return this.ffyi ((-value * 1000d / this.ffua.cggm ()));
    }

    /// <summary>
    /// Caps-like text has about one adjustment per character, no adjustment below half the word-gap
    /// threshold when it is longer than one character, and only uppercase or punctuation
    /// characters. Empty text with at most one adjustment counts as true.
    /// </summary>
    internal override bool LooksLikeCaps (string text)
    { 
        if (System.Math.Abs (text.Length - this.ecmp.Length) >= 2)
        {
            return false;
        }
        int i;
        string chars;
        char symbol;
        if (!string.IsNullOrEmpty (text) && text.Length > 1)
        { 
            double threshold = this.ffyh ((130d * this.ffvq ().cggm () / 1000d)) / 2d;
            foreach (double value in this.ecmp)
            { 
                if (value < threshold)
                {
                    return false;
                }
            }
        }
        for (chars = text, i = 0; i < chars.Length; i++)
        {
            symbol = chars[i];
            if (!char.IsUpper (symbol) && !char.IsPunctuation (symbol))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The share of adjustments above 0.04. An empty ecmp gives 1.
    /// </summary>
    private double GetPositiveRatio ()
    {
        if (this.ecmp.Length == 0)
        {
            return 1d;
        }
        int count = 0;
        foreach (double value in this.ecmp)
        {
            if (value > 0.04)
            {
                count++;
            }
        }
        return (double)count / this.ecmp.Length;
    }

    /// <summary>
    /// Wraps the sequence in a one-item list and sets it with offset 0, the form every rewrite in
    /// this class uses.
    /// </summary>
    private void SetContent (ContentSequence sequence)
    {
        this.ffxy (new System.Collections.Generic.List<IContentItem>(new IContentItem[]{sequence}), 0d);
    }
}
