/*
 * Groups a run of positioned text items with separate superscript and subscript groups, keeps one
 * bounding rectangle over all three, and turns the content into an ordered list of output text
 * segments with computed character and word spacing. Items come in through the constructors,
 * AddElement, AddSuperscript and AddSubscript, and each of these recalculates the bounds.
 * SplitIntoLines collects regular, superscript and subscript lines plus contour markers through
 * GetOrderedSegments and sorts them. Depending on the export options it then hands them to
 * BuildAggregatedSegments or BuildReplacementSegments, or merges them itself. Space widths and
 * space fonts come from GetSpaceMetrics, which memoizes results in a cache held by the current
 * AppContext; CloneSegment, CreateSpaceSegments and FlushKernedText all read that cache. The
 * script-kind classification is computed lazily by GetFont and is cleared to zero whenever content
 * is added through AddElement or a constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Linq;

/// <summary>
/// Text block that holds regular text together with its superscript and subscript parts.
/// </summary>
internal sealed class ScriptTextBlock : TextLineGroup
{
    /// <summary>
    /// Set to true by AddSuperscript and never cleared in this class; it guards every access to the
    /// superscripts group, which stays null until the first AddSuperscript call.
    /// </summary>
    private bool hasSuperscripts;
    /// <summary>
    /// Subscript counterpart of hasSuperscripts; it guards the subscripts group, which stays null
    /// until the first AddSubscript call.
    /// </summary>
    private bool hasSubscripts;
    private TextLineGroup superscripts;
    private TextLineGroup subscripts;
    /// <summary>
    /// Cached union of the base bounds with the top, left and right of each superscript and the
    /// bottom, left and right of each subscript. RecalculateBounds rebuilds it, SetPosition shifts
    /// it and ResetBounds empties it; GetBounds2 returns it as is.
    /// </summary>
    private RectangleF bounds;
    /// <summary>
    /// Cached script classification. Zero means "not computed yet", and GetFont calls DetermineKind
    /// only in that case.
    /// </summary>
    private ElementKind2 kind;

    /************************ Constructors ***************************/

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="obj">Instance for copying.</param>
    internal ScriptTextBlock(TextLineGroup obj)
    {
        // Copies by index through this class's AddElement, so each item is dispatched by type and
        // the bounds are recalculated after each add. Items of unsupported types make AddElement
        // return false and are not stored.
        for (int i = 0; i < obj.GetItemCount(); i++)
        {
            this.AddElement(obj[i]);
        }

        // Clears the classification so the first GetFont call computes it from the copied items.
        this.kind = 0;
    }

    /// <summary>
    /// Overload copy constructor.
    /// Makes collection from an element collection.
    /// </summary>
    /// <param name="col"> The source collection.</param>
    internal ScriptTextBlock(ElementCollection4 col)
    {
        foreach (PositionedItem item in col)
        {
            // The content is read and added before Release is called on its wrapper, so the order
            // of these two calls matters.
            this.AddElement(item.GetContent());
            item.Release();
        }

        this.kind = 0;
    }

    /// <summary>
    /// Initial constructor.
    /// </summary>
    internal ScriptTextBlock(List<LayoutItem3> tlis) : base(tlis)
    {
        // The base constructor fills the items but this class's bounds field starts empty. The
        // bounds must be computed here, and with no script groups yet they match the bounds
        // reported by BoundsTracker.
        this.RecalculateBounds();

        this.kind = 0;
    }

    /// <summary>
    /// Line constructor.
    /// </summary>
    /// <param name="line"></param>
    internal ScriptTextBlock(BlockWrapper line) : base(line)
    {
        // Same as the list constructor: the bounds are set from the base bounds after the base
        // line has been stored.
        this.RecalculateBounds();

        this.kind = 0;
    }

    /************************ Constant *****************************/
    internal static readonly float DominanceThreshold = 0.7f;
    /// <summary>
    /// Shared comparer that orders the mixed list of TextSegment5 and ContourMarker entries in
    /// GetOrderedSegments. The resulting order decides every later pairwise gap computation.
    /// </summary>
    private static readonly IComparer<object> SegmentComparer = TextSegment5.CreateComparer();

    /******************* Public/inside members ***********************/

    /// <summary>
    /// Returns the maximum ascent of the contained lines.
    /// </summary>
    /// <returns>Max ascent value.</returns>
    internal float GetMaxFontSize()
    {
        // Starts at zero, so a block with no BlockWrapper items, or none with a styled font,
        // returns 0. Only the block's own items are visited; superscript and subscript groups are
        // not consulted.
        float max = 0f;

        foreach (PositionedItem item in this)
        {
            BlockWrapper thisTli = item.GetContent() as BlockWrapper;
            if (thisTli != null)
            {
                if (thisTli.GetStyledFont() != null)
                {
                    // The value kept is the font's Ascent(), not its size, so the result is the
                    // largest ascent among the visited lines.
                    max = Math.Max(max, thisTli.GetStyledFont().Ascent());
                }
            }
        }

        return max;
    }

    internal override void Render(ResizableBox textState)
    {
        // The base group renders the regular items first, then the combined bounds are filled
        // light green. Each script group then renders itself and gets its own tinted fill,
        // subscripts before superscripts.
        base.Render(textState);

        ShapePainter.FillRectangle(textState, this.GetBounds2(), ShapePainter.LightGreenColor);

        if (this.hasSubscripts)
        {
            this.subscripts.Render(textState);
            ShapePainter.FillRectangle(textState, this.subscripts.GetBounds2(), ShapePainter.DarkSeaGreenColor);
        }

        if (this.hasSuperscripts)
        {
            this.superscripts.Render(textState);
            ShapePainter.FillRectangle(textState, this.superscripts.GetBounds2(), ShapePainter.LightSeaGreenColor);
        }
    }

    /// <summary>
    /// Adds an item to the block.
    /// </summary>
    /// <param name="item">Item to add.</param>
    /// <returns>True if instance added. False otherwise.</returns>
    internal override bool AddElement(LayoutItem3 item)
    {
        // Dispatches on the runtime type. ScriptTextBlock derives from TextLineGroup, so its
        // branch must come before the TextLineGroup branch; otherwise a nested block would be
        // flattened as a plain group and its script parts would be lost.
        bool state = true;

        if (item is BlockWrapper || item is ContourMarker)
        {
            // BlockWrapper and ContourMarker are the only leaf types stored directly as items of
            // the block.
            base.AddElement(item);
        }
        else if (item is ScriptTextBlock subTs)
        {
            // Merging another block: its regular items are re-added one by one, which flattens
            // them further if needed. Its subscripts and superscripts are then moved into this
            // block's matching groups through AddSubscript and AddSuperscript.
            for (int i = 0; i < subTs.GetItemCount(); i++)
            {
                this.AddElement(subTs[i]);
            }

            if (subTs.hasSubscripts)
            {
                for (int i = 0; i < subTs.subscripts.GetItemCount(); i++)
                {
                    this.AddSubscript(subTs.subscripts[i]);
                }
            }

            if (subTs.hasSuperscripts)
            {
                for (int i = 0; i < subTs.superscripts.GetItemCount(); i++)
                {
                    this.AddSuperscript(subTs.superscripts[i]);
                }
            }
        }
        else if (item is TextLineGroup ts)
        {
            // Plain groups are flattened recursively, so only leaf items end up stored here.
            foreach (PositionedItem entry in ts)
            {
                this.AddElement(entry.GetContent());
            }
        }
        else if (item is ShapeGroup col)
        {
            // Shape groups are flattened the same way, by adding the content of each positioned
            // entry.
            foreach (PositionedItem entry in col)
            {
                this.AddElement(entry.GetContent());
            }
        }
        else
        {
            // Any other type leaves the block unchanged and returns false; the bounds and kind are
            // not touched.
            state = false;
        }

        if (state)
        {
            // After a successful add, the bounds are rebuilt and the kind is cleared so GetFont
            // reclassifies. For group arguments this also runs after every recursive child add.
            this.RecalculateBounds();

            this.kind = 0;
        }

        return state;
    }

    internal override void Invalidate()
    {
        this[0].Invalidate();
    }

    internal void AddSuperscript(LayoutItem3 item)
    {
        // The flag and the group are set up before the type check, so they stay in place even if
        // the call then throws for an unsupported item.
        this.hasSuperscripts = true;

        if (this.superscripts == null)
        {
            this.superscripts = new TextLineGroup();
        }

        if (item is BlockWrapper line)
        {
            // A single line goes straight into the superscript group, with no change of rotation.
            this.superscripts.AddElement(line);
        }
        else if (item is ScriptTextBlock ts)
        {
            // Each regular item of a nested block is first given that block's rotation and then
            // added. Its own subscripts and superscripts are appended to this superscript group as
            // well, so all levels of the nested block collapse into one group.
            for (int i = 0; i < ts.GetItemCount(); i++)
            {
                ts[i].SetRotation(ts.GetRotation());
                this.superscripts.AddElement(ts[i]);
            }

            if (ts.hasSubscripts)
            {
                for (int i = 0; i < ts.subscripts.GetItemCount(); i++)
                {
                    this.superscripts.AddElement(ts.subscripts[i]);
                }
            }

            if (ts.hasSuperscripts)
            {
                for (int i = 0; i < ts.superscripts.GetItemCount(); i++)
                {
                    this.superscripts.AddElement(ts.superscripts[i]);
                }
            }
        }
        else
        {
            // Types other than BlockWrapper and ScriptTextBlock raise InvalidOperationException
            // with a message from the string table.
            throw new InvalidOperationException(StringTable5.Lookup(-844709671));
        }

        // Rebuilds the combined bounds so the new superscript extents count at once.
        this.RecalculateBounds();
    }

    internal void AddSubscript(LayoutItem3 item)
    {
        // Mirrors AddSuperscript but fills the subscript group. A nested block's superscripts also
        // land in this subscript group.
        this.hasSubscripts = true;

        if (this.subscripts == null)
        {
            this.subscripts = new TextLineGroup();
        }

        if (item is BlockWrapper line)
        {
            this.subscripts.AddElement(line);
        }
        else if (item is ScriptTextBlock ts)
        {
            for (int i = 0; i < ts.GetItemCount(); i++)
            {
                // Rotation is copied onto each item before it is moved, as in AddSuperscript.
                ts[i].SetRotation(ts.GetRotation());
                this.subscripts.AddElement(ts[i]);
            }

            if (ts.hasSubscripts)
            {
                for (int i = 0; i < ts.subscripts.GetItemCount(); i++)
                {
                    this.subscripts.AddElement(ts.subscripts[i]);
                }
            }

            if (ts.hasSuperscripts)
            {
                for (int i = 0; i < ts.superscripts.GetItemCount(); i++)
                {
                    this.subscripts.AddElement(ts.superscripts[i]);
                }
            }
        }
        else
        {
            throw new InvalidOperationException(StringTable5.Lookup(-844709671));
        }

        // Rebuilds the combined bounds so the new subscript extents count at once.
        this.RecalculateBounds();
    }

    internal void RecalculateBounds()
    {
        // UpdateBounds refreshes BoundsTracker, which is read next, so these two calls must stay
        // in this order.
        base.UpdateBounds();

        this.bounds = BoundsTracker.GetBounds();

        // Superscripts can only grow the box upward, leftward or rightward, never downward.
        // Example: base {X=10,Y=20,W=50,H=12} with a superscript {X=55,Y=14,W=10,H=8}: Top 20>14
        // gives H=18 and Y=14, and Right 60<65 gives W=55, so the result is {10,14,55,18} with the
        // bottom still at 32.
        if (this.hasSuperscripts)
        {
            for (int i = 0; i < this.superscripts.GetItemCount(); i++)
            {
                RectangleF temp = this.superscripts[i].GetBounds2();
                if (this.bounds.Top > temp.Top)
                {
                    // Height grows by the difference before Y moves, which keeps the bottom edge
                    // fixed. Moving Y alone would shift the whole rectangle.
                    this.bounds.Height += this.bounds.Top - temp.Top;
                    this.bounds.Y = temp.Y;
                }

                if (this.bounds.Left > temp.Left)
                {
                    // Same technique for the left edge: Width grows first so the right edge stays
                    // where it was.
                    this.bounds.Width += this.bounds.Left - temp.Left;
                    this.bounds.X = temp.X;
                }

                if (this.bounds.Right < temp.Right)
                {
                    this.bounds.Width += temp.Right - this.bounds.Right;
                }
            }
        }

        // Subscripts can only grow the box downward or sideways, never upward.
        if (this.hasSubscripts)
        {
            for (int i = 0; i < this.subscripts.GetItemCount(); i++)
            {
                RectangleF temp = this.subscripts[i].GetBounds2();
                if (this.bounds.Bottom < temp.Bottom)
                {
                    // A lower bottom only needs more Height, because Y and the top stay put.
                    this.bounds.Height += temp.Bottom - this.bounds.Bottom;
                }

                if (this.bounds.Left > temp.Left)
                {
                    this.bounds.Width += this.bounds.Left - temp.Left;
                    this.bounds.X = temp.X;
                }

                if (this.bounds.Right < temp.Right)
                {
                    this.bounds.Width += temp.Right - this.bounds.Right;
                }
            }
        }
    }

    /// <summary>
    /// Sums label characters per category; an item whose flags carry several categories counts
    /// toward each of them. Each share is divided by the total character count, and any share
    /// strictly above DominanceThreshold (0.7) is ORed into kind. Example: 8 Latin and 2 Asian
    /// characters give 0.8 and 0.2, so the result is Latin. With 7 and 3 the result is Mixed,
    /// because 0.7 is not above the threshold.
    /// </summary>
    private void DetermineKind()
    {
        float[] cof = new float[3];
        int total = 0;
        for (int i = 0; i < this.GetItemCount(); i++)
        {
            // Uses the child's label length as its weight, so longer runs of text count more.
            int count = this[i].GetLabel().Length;
            ElementKind2 sig = this[i].GetFont();
            if ((sig & ElementKind2.Latin) == ElementKind2.Latin)
            {
                cof[0] += count;
            }

            if ((sig & ElementKind2.RightToLeft) == ElementKind2.RightToLeft)
            {
                cof[1] += count;
            }

            if ((sig & ElementKind2.Asian) == ElementKind2.Asian)
            {
                cof[2] += count;
            }

            total += count;
        }

        for (int i = 0; i < 3; i++)
        {
            cof[i] /= total;
        }

        bool state = false;
        for (int i = 0; i < 3; i++)
        {
            // Shares can overlap when items carry several flags, so more than one category may
            // pass, and each one that passes is ORed in.
            if (cof[i] > DominanceThreshold)
            {
                switch (i)
                {
                    case 0:
                        this.kind |= ElementKind2.Latin;
                        state = true;
                        break;

                    case 1:
                        this.kind |= ElementKind2.RightToLeft;
                        state = true;
                        break;

                    case 2:
                        this.kind |= ElementKind2.Asian;
                        state = true;
                        break;
                }
            }
        }

        if (!state)
        {
            // No category dominates, so kind becomes Mixed instead of staying zero; this keeps
            // GetFont from recomputing every time.
            this.kind = ElementKind2.Mixed;
        }
    }

    internal override RectangleF GetBounds2()
    {
        // Returns the cached rectangle. It reflects script parts only after RecalculateBounds has
        // run.
        return this.bounds;
    }

    internal void ResetBounds()
    {
        // Empties the cached rectangle and the tracker but leaves items and script flags alone.
        // GetBounds2 returns an empty rectangle until bounds are recalculated.
        this.bounds = RectangleF.Empty;
        if (BoundsTracker != null)
        {
            BoundsTracker.Reset();
        }
    }

    /// <summary>
    /// Scans regular items from the end and takes the first BlockWrapper whose left edge lies
    /// before currentPos. A script line replaces it only if its left edge is strictly closer to
    /// currentPos, and the first such line wins. Example: currentPos=50 and a regular candidate
    /// with Left=30; superscripts with Left 20 and 40 are checked in order, 20 is skipped, 40 wins
    /// and mode becomes Superscript.
    /// </summary>
    internal BlockWrapper FindCharBefore(float currentPos, ScriptLevel normalMode, out ScriptLevel mode)
    {
        BlockWrapper pretendent;
        mode = ScriptLevel.Regular;
        BlockWrapper res = null;
        for (int i = this.CountElements() - 1; i >= 0; i--)
        {
            pretendent = this[i] as BlockWrapper;
            if (pretendent != null && pretendent.GetBounds2().Left < currentPos)
            {
                res = pretendent;
                break;
            }
        }

        // Superscripts are searched only when normalMode is Superscript.
        if (this.HasSuperscripts() && normalMode == ScriptLevel.Superscript)
        {
            for (int i = 0; i < this.superscripts.CountElements(); i++)
            {
                BlockWrapper line = this.superscripts[i] as BlockWrapper;
                if (line != null)
                {
                    if (line.GetBounds2().Left < currentPos)
                    {
                        if (res != null)
                        {
                            if (!(line.GetBounds2().Left > res.GetBounds2().Left))
                            {
                                continue;
                            }
                        }

                        res = line;
                        mode = ScriptLevel.Superscript;
                        break;
                    }
                }
            }
        }

        // Subscripts are searched only when normalMode is Regular, so at most one of these two
        // script searches runs in a call.
        if (this.HasSubscripts() && normalMode == ScriptLevel.Regular)
        {
            for (int i = 0; i < this.subscripts.CountElements(); i++)
            {
                BlockWrapper line = this.subscripts[i] as BlockWrapper;
                if (line != null)
                {
                    if (line.GetBounds2().Left < currentPos)
                    {
                        if (res != null)
                        {
                            if (!(line.GetBounds2().Left > res.GetBounds2().Left))
                            {
                                continue;
                            }
                        }

                        res = line;
                        mode = ScriptLevel.Subscript;
                        break;
                    }
                }
            }
        }

        // Null when no candidate lies left of currentPos; mode then stays Regular.
        return res;
    }

    internal BlockWrapper FindCharAfter(float currentPos, ScriptLevel normalMode, out ScriptLevel mode)
    {
        // Only the block's own items are searched, in index order, and mode always comes back as
        // Regular. The first BlockWrapper whose left edge is past currentPos is returned, or null
        // if there is none.
        mode = ScriptLevel.Regular;
        for (int i = 0; i < this.CountElements(); i++)
        {
            BlockWrapper line = this[i] as BlockWrapper;
            if (line != null && line.GetBounds2().Left > currentPos)
            {
                return line;
            }
        }

        return null;
    }

    /// <summary>
    /// Clones a segment with new text.
    /// </summary>
    /// <param name="ch">Text of the new segment.</param>
    /// <param name="tli">Basis for cloning.</param>
    /// <param name="faux">Whether a regular style font is used.</param>
    /// <returns>The new segment.</returns>
    private static TextSegment5 CloneSegment(string ch, TextSegment5 tli, bool faux)
    {
        // Builds a new one-element segment with the given text and copies transform, extra data,
        // script level, baseline, leading, rise, horizontal scale, group id, region and start
        // offset from the template. Only the font and the measured width are chosen anew, by one
        // of the three branches below.
        StyledFont fnt = tli.GetStyledFont();

        TextSegment5 res;
        float width;
        BlockWrapper line;

        ExportOptions2 mi = AppContext.GetCurrent().GetExportOptions();
        // Symbol-replacement branch: when the text equals the table string and the template font
        // has no glyph for ' ', a regular-style default font of the template's size is used and
        // the width is measured with it.
        if (mi.GetReplacementMode() == AppContext.ReplacementMode.Symbol &&
            (ch == StringTable5.Lookup(-844756260)) &&
            (fnt.Font().GetGlyphs()[' '] == null))
        {     // a symbol replacement
            var fnt_cou = AppContext.GetDefaultFont();

            fnt = new StyledFont(tli.GetStyledFont().Size(), FontStyle.Regular, fnt_cou.Font());
            width = fnt.MeasureString(ch);
        }
        else if ((ch == StringTable5.Lookup(-844756260)) && mi.IsAggregateSpaces())
        {
            // Fix the width
            fnt = GetPlainFont(tli.GetStyledFont());

            // With aggregated spaces, the plain space font from GetSpaceMetrics takes the
            // template's weight and the cached space width. When faux is set, both are replaced by
            // a font with the template's own size, style and face, measured directly.
            fnt.SetWeight(tli.GetStyledFont().GetWeight());

            width = GetSpaceWidth(tli.GetStyledFont());

            if (faux)
            {
                fnt = new StyledFont(tli.GetStyledFont().Size(), tli.GetStyledFont().Style(), tli.GetStyledFont().Font());
                width = fnt.MeasureString(ch);
            }
        }
        else
        {
            // General case: faux only switches the style to Regular while keeping face and size;
            // the width is always measured on the final font.
            if (faux)
            {
                fnt = new StyledFont(tli.GetStyledFont().Size(), FontStyle.Regular, tli.GetStyledFont().Font());
            }

            width = fnt.MeasureString(ch);
        }

        // The element sits at the origin with height 1; its real placement comes from the
        // transform copied just after. The tag is the template's Id as a string.
        TextElement element = new TextElement(fnt, tli.GetColor(), tli.GetColor(), new PointF(0, 0), ch,
                                              new SizeF(width, 1), 0);
        element.SetTag(tli.Id.ToString());
        line = new BlockWrapper(element);

        line.SetTransform(tli.GetTransform());
        line.SetExtraData(tli.GetExtraData());

        // The clone keeps the template's script level, so a superscript clone stays a superscript.
        res = new TextSegment5(line, tli.GetScriptLevel());
        res.SetBaseline(tli.GetBaseline());
        res.SetLeading(tli.GetLeading());
        res.SetRise(tli.GetRise());
        res.SetHorizontalScale(tli.GetHorizontalScale());

        res.SetGroupId(tli.GetGroupId());
        res.SetRegion(tli.GetRegion());

        res.SetStartOffset(tli.GetStartOffset());

        return res;
    }

    /// <summary>
    /// Splits a gap of the given width into up to three gap segments, templated on the neighbouring
    /// segments. The parallel lists hold the template, a short weight or style value, and that
    /// piece's share of the gap. Throws when both neighbours are null.
    /// </summary>
    private static IList<TextSegment5> CreateSpaceSegments(TextSegment5 lineForBefore, TextSegment5 lineAfter, float width, float width2)
    {
        if ((lineForBefore == null) && (lineAfter == null))
        {
            throw new Exception(StringTable5.Lookup(-844709705));
        }

        IList<TextSegment5> mres = new List<TextSegment5>();
        IList<short> sNegative = new List<short>();
        IList<float> dispAcc = new List<float>();
        TextSegment5 tmpTli;
        TextSegment5 baseTli = lineForBefore ?? lineAfter;
        float temp = width;

        if (lineAfter != null)
        {
            if (lineForBefore != null)
            {
                // tabWidth is how far any layout block of the left segment reaches past that
                // segment's own right edge, clamped at 0. Fallback blocks are consulted only when
                // the primary blocks give 0.
                float tabWidth = 0;

                foreach (PageLayout2.LayoutBlock rect in lineForBefore.GetBlocks())
                {
                    tabWidth = Math.Max(Math.Max(tabWidth, rect.GetBounds3().Right -
                                                           lineForBefore.GetRect().Right), 0);
                }

                if (tabWidth.Equals(0))
                {
                    foreach (PageLayout2.LayoutBlock rect in lineForBefore.GetFallbackBlocks())
                    {
                        tabWidth = Math.Max(Math.Max(tabWidth, rect.GetBounds3().Right -
                                                               lineForBefore.GetRect().Right), 0);
                    }
                }

                // The threshold is 20% of the font size. Example: with size 10 the threshold is 2,
                // so tabWidth 3 with a gap of 8 gives the left segment a piece of 3 and leaves
                // temp at 5.
                if (tabWidth > 2 * lineForBefore.GetStyledFont().Size() / 10)
                {
                    mres.Add(lineForBefore);
                    sNegative.Add(lineForBefore.GetStyledFont().GetWeight());
                    dispAcc.Add(Math.Min(tabWidth, temp));
                    temp -= Math.Min(tabWidth, temp);
                }
            }

            if (temp > 0)
            {
                // otherSpace is how far the right segment's blocks reach left of its own left
                // edge, clamped at 0, with the same fallback rule.
                float otherSpace = 0;
                foreach (PageLayout2.LayoutBlock rect in lineAfter.GetBlocks())
                {
                    otherSpace = Math.Max(Math.Max(otherSpace, lineAfter.GetRect().Left - rect.GetBounds3().Left), 0);
                }

                if (otherSpace.Equals(0))
                {
                    foreach (PageLayout2.LayoutBlock rect in lineAfter.GetFallbackBlocks())
                    {
                        otherSpace = Math.Max(Math.Max(otherSpace, lineAfter.GetRect().Left - rect.GetBounds3().Left), 0);
                    }
                }

                // Continuing the example, temp 5 and otherSpace 2: the right segment gets 5-2=3
                // and the base segment gets min(2,5)=2, so the pieces 3+3+2 add up to the original
                // 8.
                if (otherSpace > 2 * lineAfter.GetStyledFont().Size() / 10)
                {
                    if (temp - otherSpace > 0)
                    {
                        mres.Add(lineAfter);
                        sNegative.Add((short)lineAfter.GetStyledFont().Style());
                        dispAcc.Add(temp - otherSpace);
                    }

                    mres.Add(baseTli);
                    sNegative.Add(baseTli.GetStyledFont().GetWeight());
                    dispAcc.Add(Math.Min(otherSpace, temp));
                }
                else
                {
                    // Without a significant overhang on the right segment, the whole remainder
                    // becomes one piece on the base segment.
                    mres.Add(baseTli);
                    sNegative.Add((short)baseTli.GetStyledFont().Style());
                    dispAcc.Add(temp);
                }
            }
        }

        List<TextSegment5> res = new List<TextSegment5>();

        // The lists are empty only when there is no right segment or no positive gap was left; a
        // gap of exactly 0 then produces no segments.
        if ((sNegative.Count == 0) && temp.Equals(0))
        {
            return res;
        }

        if (sNegative.Count == 0)
        {
            // Fallback of a single piece carrying the whole remaining width, templated on the
            // right segment if present, else the left. AppendEndMarker reaches this with a width
            // of 1.
            baseTli = lineAfter ?? lineForBefore;

            mres.Add(baseTli);
            sNegative.Add(baseTli.GetStyledFont().GetWeight());
            dispAcc.Add(temp);
        }

        {
            ExportOptions2 mi = AppContext.GetCurrent().GetExportOptions();

            for (int i = 0; i < sNegative.Count; i++)
            {
                tmpTli = mres[i];

                StyledFont fnt = tmpTli.GetStyledFont();
                StyledFont fnt_cou = null;

                // Font choice per piece. In Symbol mode, a font lacking a ' ' glyph is replaced by
                // a regular default font. Otherwise the segment's own font is used when spaces are
                // not aggregated and it has a space glyph, else the plain space font. If the
                // weight differs from the recorded value, a new font is built with that weight.
                if (mi.GetReplacementMode() == AppContext.ReplacementMode.Symbol)
                {      // a symbol replacement
                    if (fnt.Font().GetGlyphs()[' '] == null)
                    {
                        var fnt_wuq = AppContext.GetDefaultFont();

                        fnt_cou = new StyledFont(fnt.Size(), FontStyle.Regular, fnt_wuq.Font());
                        fnt_cou.SetWeight(sNegative[i]);
                    }
                }

                if (fnt_cou == null)
                {
                    if (!mi.IsAggregateSpaces() && HasOwnSpaceGlyph(fnt))
                    {
                        fnt_cou = fnt;
                    }
                    else
                    {
                        fnt_cou = GetPlainFont(fnt);
                        fnt_cou.SetWeight(sNegative[i]);
                    }

                    if (fnt.GetWeight() != sNegative[i])
                    {
                        fnt_cou = new StyledFont(fnt.Size(), fnt.Style(), fnt_cou.Font());
                        fnt_cou.SetWeight(sNegative[i]);
                    }
                }

                TextElement element = new TextElement(fnt_cou, tmpTli.GetColor(), tmpTli.GetColor(), new PointF(0, 0), StringTable5.Lookup(-844756260),
                                                      new SizeF(GetSpaceWidth(tmpTli), 1), 0);
                element.SetTag(tmpTli.Id.ToString());
                BlockWrapper line = new BlockWrapper(element);

                line.SetTransform(tmpTli.GetTransform());
                // Extra data is copied only when there is no following segment or it is the last
                // one.
                if (lineAfter == null || lineAfter.IsLast())
                {
                    line.SetExtraData(tmpTli.GetExtraData());
                }

                TextSegment5 spaceTli = new TextSegment5(line, tmpTli.GetScriptLevel());
                spaceTli.SetBaseline(tmpTli.GetBaseline());
                spaceTli.SetLeading(tmpTli.GetLeading());
                spaceTli.SetHorizontalScale(tmpTli.GetHorizontalScale());

                spaceTli.SetGroupId(tmpTli.GetGroupId());
                spaceTli.SetRegion(tmpTli.GetRegion());

                // The spacing is the piece's share minus one space width minus an equal part of
                // width2. Example: share 3, space width 2.5, width2 1 over two pieces gives
                // 3-2.5-0.5=0. Symbol mode stores it as char spacing, otherwise as word spacing.
                if (mi.GetReplacementMode() == AppContext.ReplacementMode.Symbol)
                {
                    spaceTli.SetCharSpacing(dispAcc[i] - GetSpaceWidth(tmpTli) - width2 / sNegative.Count);
                }
                else
                {
                    spaceTli.SetWordSpacing(dispAcc[i] - GetSpaceWidth(tmpTli) - width2 / sNegative.Count);
                }

                res.Add(spaceTli);
            }
        }

        return res;
    }

    internal List<object> SplitIntoLines(BooleanFlag convSet, float agregateSuperT, float agregateSubsT)
    {
        // An empty layout yields an empty list without sorting or touching options.
        if (this.IsEmptyLayout())
        {
            return new List<object>();
        }

        List<object> ln = this.GetOrderedSegments();

        // Aggregation applies only with two or more segments; a single segment falls through to
        // the checks below.
        if (ln.Count > 1)
        {
            if (AppContext.GetCurrent().GetExportOptions().IsAggregateSpaces())
            {
                return this.BuildAggregatedSegments(ln);
            }
        }

        if (AppContext.GetCurrent().GetExportOptions().GetReplacementMode() == AppContext.ReplacementMode.Symbol)
        {    // in case when the feature symbolic replacement is used
            // The Symbol path uses agregateSuperT as the starting position for the gap before the
            // first segment.
            return this.BuildReplacementSegments(ln, agregateSuperT);
        }

        List<object> res = new List<object>();
        // kub collects text of consecutive segments of one group; the text is written into the
        // last segment of that group when the group is flushed. totalKern gathers the kerning
        // arrays that GetSpacingText reports along the way.
        StringBuilder kub = new StringBuilder(this.GetItemCount());
        List<float[]> totalKern = new List<float[]>();
        TextSegment5 prevTli = null;
        TextSegment5 lastTli = null;
        float accumulatedShift = 0;
        string str;

        for (int i = 0; i < ln.Count; i++)
        {
            TextSegment5 cureTli = ln[i] as TextSegment5;

            if (cureTli != null)
            {
                // The first segment gets any leading spacing text prepended, computed from
                // agregateSuperT as its position.
                if (i == 0)
                {
                    string lead = cureTli.GetSpacingText(agregateSuperT, agregateSubsT, ref accumulatedShift, totalKern,
                                                         agregateSuperT, convSet);
                    if (lead.Length > 0)
                    {
                        cureTli.SetText(lead + cureTli.GetText());
                    }
                }

                if (prevTli != null)
                {
                    kub.Append(prevTli.GetText());

                    // The spacing text is computed for the distance from the previous segment's
                    // right end (start X plus width) to the current segment.
                    str = cureTli.GetSpacingText(prevTli.GetStartX() + prevTli.GetSize().Width, agregateSubsT, ref accumulatedShift, totalKern,
                                                 agregateSuperT, convSet);

                    TextSegment5 replTli = null;

                    if (str.Length > 0)
                    {
                        // The replacement is used only when the symbol can't be displayed at all
                        if (((str == StringTable5.Lookup(-844753803)) || (prevTli.GetStyledFont() == null) ||
                             ((prevTli.GetStyledFont().Style() != FontStyle.Underline) &&
                              (prevTli.GetStyledFont().Style() != FontStyle.Strikeout) &&
                              (prevTli.GetStyledFont().GetWeight() == 0) || (prevTli.GetBlock() != null &&
                                                                             ReferenceEquals(prevTli.GetBlock(), cureTli.GetBlock())))) &&
                            (AppContext.GetCurrent().GetExportOptions().GetReplacementMode() != AppContext.ReplacementMode.Symbol || prevTli.GetStyledFont() == null || prevTli.GetStyledFont().Font().GetGlyphs()[str[0]] != null))
                        {
                            kub.Append(str);
                        }
                        else
                        {
                            replTli = CloneSegment(str, prevTli, false);
                        }
                    }

                    // A group change or a separate replacement ends the run. The previous segment
                    // takes all buffered text and kerning, and script-level segments copy the
                    // current segment's script offset. The replacement, if any, is added right
                    // after it.
                    if (!cureTli.IsSameGroup(prevTli) || replTli != null)
                    {
                        prevTli.SetText(kub.ToString());
                        prevTli.GetKerning().AddRange(totalKern);
                        kub.Length = 0;

                        if (prevTli.GetScriptLevel() != ScriptLevel.Regular)
                        {
                            prevTli.SetScriptOffset(cureTli.GetScriptOffset());
                        }

                        totalKern.Clear();
                        res.Add(prevTli);

                        if (replTli != null)
                        {
                            res.Add(replTli);
                        }
                    }
                }
            }
            else
            {
                // A contour marker closes the current run: the previous segment is flushed, the
                // marker is added, and the run state is reset so the next segment starts fresh.
                ContourMarker marker = ln[i] as ContourMarker;
                if (marker != null)
                {
                    if (prevTli != null)
                    {
                        kub.Append(prevTli.GetText());

                        if (convSet == BooleanFlag.None)
                        {
                            StringBuilder tabAcc = new StringBuilder();
                            RectangleF ccord;
                            float osrtAcc;

                            ccord = marker.GetBounds2();

                            // The padding count is the gap up to the marker's right edge divided
                            // by the space unit. Example: gap 25 and unit 10 give 2.5, which is 2
                            // spaces because 0.5 is not above 0.6; 2.7 gives 3 spaces, and
                            // anything up to 0.6 gives none.
                            osrtAcc = ccord.Right - prevTli.GetRect().Right;
                            float propWidth = prevTli.GetSpaceUnit();

                            double count = osrtAcc / propWidth;

                            int num;

                            if (count > 0.6f)
                            {
                                num = (int)Math.Floor(count);
                                for (int j = 0; j < (count - num > 0.6f ? num + 1 : num); j++)
                                {
                                    tabAcc.Append(' ');
                                }
                            }

                            kub.Append(tabAcc.ToString());
                        }

                        prevTli.SetText(kub.ToString());
                        prevTli.GetKerning().AddRange(totalKern);

                        if (prevTli.GetScriptLevel() != ScriptLevel.Regular && cureTli != null)
                        {
                            prevTli.SetScriptOffset(cureTli.GetScriptOffset());
                        }

                        totalKern.Clear();
                        res.Add(prevTli);
                    }

                    lastTli = null;
                    prevTli = null;
                    res.Add(marker);

                    kub.Length = 0;
                }
            }

            if (prevTli != null)
            {
                // lastTli trails prevTli by one segment and is used by the final flush below.
                lastTli = prevTli;
            }

            // prevTli takes the current entry even when it is a marker, which clears it to null
            // after a marker.
            prevTli = cureTli;
        }

        if (prevTli != null)
        {
            if ((kub.Length != 0) && (lastTli != null))
            {
                // The final segment receives the buffered text, the spacing text between lastTli
                // and its own end, and its own text, in that order.
                str = lastTli.GetSpacingText(prevTli.GetStartX() + prevTli.GetSize().Width, agregateSubsT, ref accumulatedShift, totalKern,
                                             agregateSuperT, convSet);

                prevTli.SetText(kub.ToString() + str + prevTli.GetText());
                prevTli.GetKerning().AddRange(totalKern);
            }

            totalKern.Clear();
            res.Add(prevTli);
        }

        return res;
    }

    private List<object> BuildAggregatedSegments(List<object> lst)
    {
        // Works in two passes over adjacent pairs: the first classifies each gap, and the second
        // rebuilds text runs with averaged spacing and inserts separate gap segments for word
        // gaps. Every entry is used as a TextSegment5.
        List<object> result = new List<object>();

        TextSegment5 prevTli, curTli;
        int i, j;
        StringBuilder strTmp = new StringBuilder();

        /*
         Every [prevTli[i], curTli[i]] pair are analyzed: space between the current character
         and the next one depends on the both characters. 
        */
        List<float> spacing = new List<float>();
        // These maps are keyed by the gap index, where gap j lies between entries j and j+1.
        Dictionary<int, float> dynSpace = new Dictionary<int, float>();    // spacing wide enough to be a word gap
        Dictionary<int, float> curDynSpace = new Dictionary<int, float>(); // word gaps that differ from the running average
        Dictionary<int, float> swidthPair = new Dictionary<int, float>();  // space width of the left symbol of the pair
        Dictionary<int, float> tempSpacing = new Dictionary<int, float>(); // overlapping (negative) spacing
        Dictionary<int, float> dsdLine = new Dictionary<int, float>();     // narrow spacing that differs from its running average

        curTli = null;
        int nwUnknown = 0;
        int nwTotal = 0;
        float asWidth = 0;
        float vsUnknown = 0;
        float vsTotal = 0;
        float avSWidth = 0;
        float dSpace;
        float wSpace;

        for (j = 0; j < lst.Count - 1; j++)
        {
            float prevStrechFactor, strechFactor, spaceWidth;

            /*
            -------------------------------- a single pair analysis ---------------------------
            */
            prevStrechFactor = 0.6f;

            prevTli = lst[j] as TextSegment5;
            curTli = lst[j + 1] as TextSegment5;

            // The measured width of the previous text sets the threshold for overlap detection.
            strechFactor = prevTli.GetStyledFont().MeasureString(prevTli.GetText());

            // dSpace is the visible gap between the two rectangles; wSpace below measures it from
            // the end of the previous segment's advance and stays 0 when the advance is 0.
            dSpace = curTli.GetRect().Left - prevTli.GetRect().Right;

            spaceWidth = GetSpaceWidth(prevTli);

            if (prevTli.GetText().Length == 1 && prevTli.GetText().Equals(StringTable5.Lookup(-844757322)) &&
                !curTli.GetText().StartsWith(StringTable5.Lookup(-844757322)) ||
                prevTli.GetText().Equals(StringTable5.Lookup(-844753871)))
            {
                // For the two table strings tested above, the word-gap fraction drops to 0.55 of a
                // space width.
                prevStrechFactor = 0.55f;
            }

            wSpace = 0;

            if (!prevTli.GetAdvance().Equals(0))
            {
                wSpace = curTli.GetRect().Left - (prevTli.GetRect().Left + prevTli.GetAdvance());
            }

            spacing.Add(dSpace);

            // Example: space width 2.5 and fraction 0.6 give a threshold of 1.5, so a gap of 2 is
            // a word gap. The gap is not counted when the previous text starts with the table
            // string and its font has its own space glyph.
            if ((dSpace >= spaceWidth * prevStrechFactor || wSpace >= spaceWidth * prevStrechFactor) &&
                !(prevTli.GetText().StartsWith(StringTable5.Lookup(-844756260)) &&      //  ' '
                  HasOwnSpaceGlyph(prevTli.GetStyledFont())))
            {
                dynSpace.Add(spacing.Count - 1, dSpace);
                swidthPair.Add(spacing.Count - 1, spaceWidth);

                // asWidth is a running average of word gaps. A gap farther from it than the
                // threshold is stored in curDynSpace as an outlier and restarts the average
                // without being added. Example: average 2, threshold 1.5, new gap 4 gives |4-2|=2,
                // so it is an outlier.
                if (asWidth > 0 && Math.Abs(dSpace - asWidth) > spaceWidth * prevStrechFactor)
                {
                    curDynSpace[spacing.Count - 1] = dSpace;

                    asWidth = avSWidth = nwTotal = 0;
                }
                else
                {
                    avSWidth += dSpace;
                    nwTotal++;
                    asWidth = avSWidth / (float)nwTotal;
                }
            }
            else if (-dSpace >= prevStrechFactor * strechFactor)
            {
                // A negative gap at least the fraction times the previous text's measured width
                // counts as an overlap.
                tempSpacing.Add(spacing.Count - 1, dSpace);
            }
            else
            {
                // Process the 'unusually big' spacing separately
                if ((j > 0) && (Math.Abs(dSpace - vsUnknown) > prevTli.GetStyledFont().Size() / 11))
                {
                    // Narrow gaps farther than font size/11 from their running average are stored
                    // in dsdLine, and the average restarts. Unlike word-gap outliers, this gap is
                    // then added to the new average.
                    dsdLine[spacing.Count - 1] = dSpace;
                    vsTotal = nwUnknown = 0;
                }

                vsTotal += dSpace;
                nwUnknown++;
                vsUnknown = vsTotal / (float)nwUnknown;
            }

            // End of fragment has reached: count new average space.
            if (!curTli.IsSameGroup(prevTli))
            {
                // A group boundary restarts both running averages, so spacing never averages
                // across groups.
                vsUnknown = vsTotal = nwUnknown = 0;
                asWidth = avSWidth = nwTotal = 0;
            }

            /*
            -------------------------------- the end of  a single pair analysis ---------------------------
            */
        }

        // The counters are reused in the second pass as per-run sums and must start from zero.
        nwUnknown = 0;
        nwTotal = 0;
        vsTotal = avSWidth = vsUnknown = asWidth = 0;

        if (lst.Count > 0)
        {
            prevTli = lst[0] as TextSegment5;

            if (BidiUtil.ContainsRtl(prevTli.GetText()))
            {
                // A first segment containing right-to-left text is emitted at once with zero
                // spacing; other text starts the run buffer.
                AddTextSegment(prevTli, prevTli.GetText(), 0, 0, result);
            }
            else
            {
                strTmp.Append(prevTli.GetText());
            }
        }

        for (i = 0; i < lst.Count - 1; i++)
        {
            if (dynSpace.ContainsKey(i))
            {
                // Word gaps add their excess over the space width to avSWidth, other gaps add
                // their raw size to vsTotal. The averages computed next already include gap i.
                avSWidth += dynSpace[i] - swidthPair[i];
                nwTotal++;
            }
            else
            {
                vsTotal += spacing[i];
                nwUnknown++;
            }

            prevTli = lst[i] as TextSegment5;
            curTli = lst[i + 1] as TextSegment5;
            vsUnknown = (nwUnknown == 0) ? 0 : vsTotal / (float)nwUnknown;
            asWidth = (nwTotal == 0) ? 0 : avSWidth / (float)nwTotal;
            // cnrd marks gap i as a word-gap outlier. dsdF is true when gap i or gap i+1 is a
            // non-word gap that is a narrow outlier or an overlap, which ends the run.
            bool cnrd = curDynSpace.ContainsKey(i);
            bool dsdF = ((!dynSpace.ContainsKey(i + 1) && (dsdLine.ContainsKey(i + 1) || tempSpacing.ContainsKey(i + 1))) || (!dynSpace.ContainsKey(i) && (dsdLine.ContainsKey(i) || tempSpacing.ContainsKey(i))));

            // mFraction holds when the previous segment has nonzero weight and a block, and the
            // current one starts within 1 unit of that block's right edge. It is passed as the
            // faux flag to CloneSegment for inserted gaps.
            bool mFraction = (prevTli.GetStyledFont().GetWeight() != 0) && (prevTli.GetBlock() != null) && (curTli.GetRect().Left - prevTli.GetBlock().GetBounds3().Right <= 1);

            /** Case of arbitrary dynamic spacing before and after a particular symbol **/
            if (BidiUtil.ContainsRtl(prevTli.GetText()) && BidiUtil.ContainsRtl(curTli.GetText()))
            {
                if (!curTli.IsSameGroup(prevTli))  // the end of a group
                {
                    if (dynSpace.ContainsKey(i))
                    {
                        // The run is flushed with the average narrow gap as char spacing and no
                        // word spacing. Every flush resets the sums so the next run averages only
                        // its own gaps.
                        AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, 0, result);
                        vsTotal = nwUnknown = 0;
                        avSWidth = nwTotal = 0;
                        strTmp.Length = 0;

                        TextSegment5 dynTab = CloneSegment(StringTable5.Lookup(-844756260), prevTli, mFraction);

                        dynTab.SetCharSpacing(0);
                        // The gap segment's word spacing is the gap minus a space width minus the
                        // average narrow gap. Example: gap 4, space width 2.5, average 0.3 gives
                        // 1.2.
                        dynTab.SetWordSpacing(dynSpace[i] - swidthPair[i] - vsUnknown);

                        result.Add(dynTab);
                    }
                    else
                    {
                        AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, 0, result);
                        vsTotal = nwUnknown = 0;
                        avSWidth = nwTotal = 0;
                        strTmp.Length = 0;
                    }
                }
                else if (dynSpace.ContainsKey(i) && !cnrd)
                {
                    AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, 0, result);
                    vsTotal = nwUnknown = 0;
                    avSWidth = nwTotal = 0;
                    strTmp.Length = 0;

                    TextSegment5 dynTab = CloneSegment(StringTable5.Lookup(-844756260), prevTli, mFraction);

                    dynTab.SetCharSpacing(0);
                    dynTab.SetWordSpacing(dynSpace[i] - swidthPair[i] - vsUnknown);
                    result.Add(dynTab);
                }

                if (cnrd && strTmp.Length > 0)
                {
                    AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, 0, result);
                    vsTotal = nwUnknown = 0;
                    avSWidth = nwTotal = 0;
                    strTmp.Length = 0;

                    TextSegment5 tab3 = CloneSegment(StringTable5.Lookup(-844756260), prevTli, mFraction);

                    tab3.SetCharSpacing(0);
                    tab3.SetWordSpacing(dynSpace[i] - swidthPair[i] - vsUnknown);  // another one case of a non common dynamic spacing
                    result.Add(tab3);
                }
                else if (dsdF && strTmp.Length > 0)
                {
                    AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, 0, result);
                    vsTotal = 0;
                    nwUnknown = 0;
                    avSWidth = nwTotal = 0;
                    strTmp.Length = 0;
                }
                // The current text is always appended after these decisions, so it either
                // continues the run or starts the next one.
                strTmp.Append(curTli.GetText());
            }

            /** Case of a constant dynamic spacing **/
            else if (!BidiUtil.ContainsRtl(prevTli.GetText()) && !BidiUtil.ContainsRtl(curTli.GetText()))
            {
                if (!curTli.IsSameGroup(prevTli))              // the end of a group
                {
                    if (dynSpace.ContainsKey(i))
                    {
                        // Important: asWidth here contains a maximum possible sum of the 
                        // width (dynSpace[i] - swidthPair[i]) of a "specified" symbol
                        // to distribute a constant spacing.
                        if (HasOwnSpaceGlyph(prevTli.GetStyledFont()) && !mFraction && !cnrd)
                        {
                            // When the font has its own space glyph and the gap is neither an
                            // outlier nor a faux case, the run ends with the table string inside
                            // the same segment. Word spacing is the average excess minus twice the
                            // average narrow gap.
                            asWidth -= ((nwTotal == 0) ? 0 : 2 * vsUnknown);
                            AddTextSegment(prevTli, strTmp.ToString() + StringTable5.Lookup(-844756260), vsUnknown, asWidth, result);
                            vsTotal = nwUnknown = 0;
                            avSWidth = nwTotal = 0;
                            strTmp.Length = 0;
                        }
                        else
                        {
                            // The flushed run's word spacing averages the excess of the other word
                            // gaps, leaving out gap i, then subtracts twice the average narrow
                            // gap. Example: total excess 3 over 3 gaps with gap i's excess 1 gives
                            // (3-1)/2=1, and an average narrow gap of 0.2 gives 0.6; with a single
                            // word gap the value is 0.
                            asWidth = (nwTotal == 1) ? 0 : (avSWidth - dynSpace[i] + swidthPair[i]) / (float)(nwTotal - 1) - ((nwTotal == 0) ? 0 : 2 * vsUnknown);
                            AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, asWidth, result);
                            vsTotal = nwUnknown = 0;
                            avSWidth = nwTotal = 0;
                            strTmp.Length = 0;

                            TextSegment5 tab2 = CloneSegment(StringTable5.Lookup(-844756260), prevTli, mFraction);
                            tab2.SetCharSpacing(0);
                            tab2.SetWordSpacing(dynSpace[i] - swidthPair[i] - vsUnknown);
                            result.Add(tab2);
                        }
                    }
                    else
                    {
                        // A group end without a word gap flushes with the running average excess
                        // minus twice the average narrow gap.
                        asWidth -= ((nwTotal == 0) ? 0 : 2 * vsUnknown);
                        AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, asWidth, result);
                        vsTotal = nwUnknown = 0;
                        avSWidth = nwTotal = 0;
                        strTmp.Length = 0;
                    }
                }
                else if (dynSpace.ContainsKey(i) && !cnrd)
                {
                    if (HasOwnSpaceGlyph(prevTli.GetStyledFont()) && !mFraction)
                    {
                        // Inside a group, a regular word gap in a font with its own space glyph
                        // becomes a literal ' ' inside the run instead of a separate segment.
                        strTmp.Append(' ');
                    }
                    else
                    {
                        // Otherwise the run is flushed and the gap becomes its own segment, with
                        // the same exclusion formula as at a group end.
                        asWidth = (nwTotal == 1) ? 0 : (avSWidth - dynSpace[i] + swidthPair[i]) / (float)(nwTotal - 1) - ((nwTotal == 0) ? 0 : 2 * vsUnknown);
                        AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, asWidth, result);
                        vsTotal = nwUnknown = 0;
                        avSWidth = nwTotal = 0;
                        strTmp.Length = 0;

                        TextSegment5 sp1 = CloneSegment(StringTable5.Lookup(-844756260), prevTli, mFraction);
                        sp1.SetCharSpacing(0);
                        sp1.SetWordSpacing(dynSpace[i] - swidthPair[i] - vsUnknown);
                        result.Add(sp1);
                    }
                }

                if (cnrd && strTmp.Length > 0)
                {
                    // An outlier word gap always splits the run, even when no group change
                    // occurred, and gets its own gap segment.
                    asWidth = (nwTotal == 1) ? 0 : (avSWidth - dynSpace[i] + swidthPair[i]) / (float)(nwTotal - 1) - ((nwTotal == 0) ? 0 : 2 * vsUnknown);

                    AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, asWidth, result);
                    vsTotal = nwUnknown = 0;
                    avSWidth = nwTotal = 0;
                    strTmp.Length = 0;

                    TextSegment5 tab2 = CloneSegment(StringTable5.Lookup(-844756260), prevTli, mFraction);         // another one case of a non common dynamic spacing

                    tab2.SetCharSpacing(0);
                    tab2.SetWordSpacing(dynSpace[i] - swidthPair[i] - vsUnknown);
                    result.Add(tab2);
                }
                else if (dsdF && strTmp.Length > 0)
                {
                    // A nearby narrow outlier or overlap ends the run without inserting a gap
                    // segment.
                    asWidth -= ((nwTotal == 0) ? 0 : 2 * vsUnknown);

                    AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, asWidth, result);
                    vsTotal = 0;
                    nwUnknown = 0;
                    avSWidth = nwTotal = 0;
                    strTmp.Length = 0;
                }
                strTmp.Append(curTli.GetText());
            }

            // unsupported pair
            else
            {
                if (dynSpace.ContainsKey(i))
                {
                    // A mixed-direction pair always ends the run. For a word gap the exclusion
                    // formula is used without subtracting the narrow average, which is subtracted
                    // once below for every case.
                    asWidth = (nwTotal == 1) ? 0 : (avSWidth - dynSpace[i] + swidthPair[i]) / (float)(nwTotal - 1);
                }

                asWidth -= ((nwTotal == 0) ? 0 : 2 * vsUnknown);

                AddTextSegment(prevTli, strTmp.ToString(), vsUnknown, asWidth, result);
                vsTotal = nwUnknown = 0;
                avSWidth = nwTotal = 0;
                strTmp.Length = 0;

                if (dynSpace.ContainsKey(i))
                {
                    TextSegment5 spLine = CloneSegment(StringTable5.Lookup(-844756260), prevTli, mFraction);
                    spLine.SetCharSpacing(0);
                    // The gap segment subtracts the average narrow gap only when the previous text
                    // is not right-to-left.
                    spLine.SetWordSpacing(dynSpace[i] - swidthPair[i] - (BidiUtil.ContainsRtl(prevTli.GetText()) ? 0 : vsUnknown));
                    result.Add(spLine);
                    strTmp.Length = 0;
                }

                strTmp.Append(curTli.GetText());
            }
        }

        {
            if (strTmp.Length > 0)
            {
                // SplitIntoLines calls this only with at least two entries, so curTli holds the
                // last segment here and templates the trailing run.
                AddTextSegment(curTli, strTmp.ToString(), vsUnknown, asWidth - ((nwTotal == 0) ? 0 : 2 * vsUnknown), result);
            }

            AppendEndMarker(result);
            return result;
        }
    }

    /// <summary>
    /// Appends the end-of-line marker to the last segment.
    /// </summary>
    /// <param name="res"></param>
    internal static void AppendEndMarker(List<object> res)
    {
        TextSegment5 lastTli;

        // Nothing happens for an empty list or when the export options say to skip the end marker.
        if (res.Count == 0 || AppContext.GetCurrent().GetExportOptions().IsSkipEndMarker())
        {
            return;
        }

        lastTli = res[res.Count - 1] as TextSegment5;

        // With its own space glyph, the last segment simply gets the marker string appended to its
        // text.
        if (HasOwnSpaceGlyph(lastTli.GetStyledFont()))
        {
            lastTli.SetText(lastTli.GetText() + StringTable5.Lookup(-844753817));
        }
        else
        {
            // With no right neighbour and a width of 1, CreateSpaceSegments takes its fallback
            // path and returns exactly one piece templated on the last segment.
            IList<TextSegment5> tmpRes = CreateSpaceSegments(lastTli, null, 1, 0);

            foreach (TextSegment5 tmTli in tmpRes)
            {
                res.Add(tmTli);
            }

            lastTli = res[res.Count - 1] as TextSegment5;

            // The new piece's text is replaced by the marker string, so the marker travels in a
            // separate segment carrying the gap spacing.
            lastTli.SetText(StringTable5.Lookup(-844753817));
        }
    }

    private static IList<TextSegment5> FlushKernedText(StringBuilder txt, TextSegment5 lastTli, List<float> kerns, List<object> newUnits)
    {
        // Each kern is the gap before the character at the next index, so a text of n characters
        // comes with n-1 kerns. The mean and population standard deviation use values rounded to 5
        // decimals.
        IList<TextSegment5> presRes = new List<TextSegment5>();
        double avKrn = 0;
        double avKsq = 0;

        foreach (float val in kerns)
        {
            float currKern = (float)val;

            double delta = avKrn + Math.Round((double)currKern, 5);
            avKsq += Math.Round((double)currKern, 5) * Math.Round((double)currKern, 5);
            avKrn = delta;
        }

        avKrn /= kerns.Count;
        avKsq /= kerns.Count;

        double sQKrn = Math.Sqrt(avKsq - avKrn * avKrn);

        // High variance splits the text at every kern that exceeds the mean by more than one
        // standard deviation. Example: kerns [0,0,0,3] give mean 0.75 and deviation about 1.30, so
        // only the kern of 3 splits. A 5-character text becomes a 4-character piece with spacing
        // 0, a gap segment with char spacing 3 minus a space width, and a 1-character piece.
        if (sQKrn > 0.5)
        {
            StringBuilder tlStr = new StringBuilder();
            float totAcc = 0;
            int offAcc = 0;
            TextSegment5 normTli;

            for (int i = 0; i < txt.Length; i++)
            {
                if (i > 0 && Math.Round((double)kerns[i - 1], 5) - avKrn > sQKrn)
                {
                    // save buffer
                    normTli = CloneSegment(tlStr.ToString(), lastTli, false);
                    // The piece's char spacing is the sum of kerns inside it divided by its
                    // character count, not by its kern count.
                    normTli.SetCharSpacing(totAcc / offAcc);
                    tlStr.Length = 0;
                    newUnits.Add(normTli);
                    presRes.Add(normTli);

                    // save a tab
                    normTli = CloneSegment(StringTable5.Lookup(-844756260), lastTli, false);
                    // The gap segment carries the large kern minus one space width, because its
                    // text already occupies one space width.
                    normTli.SetCharSpacing((float)Math.Round((double)kerns[i - 1], 5) - GetSpaceWidth(lastTli));
                    newUnits.Add(normTli);
                    presRes.Add(normTli);

                    totAcc = 0;
                    offAcc = 0;
                }

                tlStr.Append(txt[i]);
                if (offAcc > 0)
                {
                    totAcc += (float)Math.Round((double)kerns[i - 1], 5);
                }

                offAcc++;
            }

            if (tlStr.Length > 0)
            {
                normTli = CloneSegment(tlStr.ToString(), lastTli, false);
                normTli.SetCharSpacing(totAcc / offAcc);

                tlStr.Length = 0;

                newUnits.Add(normTli);
                presRes.Add(normTli);
            }
        }
        else
        {
            // Low variance keeps the text as one segment whose char spacing is the mean kern.
            TextSegment5 normTli = CloneSegment(txt.ToString(), lastTli, false);
            normTli.SetCharSpacing((float)avKrn);
            newUnits.Add(normTli);
            presRes.Add(normTli);
        }
        // Both buffers are cleared, so callers can start the next run right away; the created
        // segments go both to newUnits and to the returned list.
        kerns.Clear();
        txt.Length = 0;

        return presRes;
    }

    private List<object> BuildReplacementSegments(List<object> lst, float currentPos)
    {
        TextSegment5 prevTli, curTli;
        List<object> result = new List<object>();
        TextSegment5 firstSpTli = null;

        /* Space before the first segment */
        if (lst.Count > 0)
        {
            curTli = lst[0] as TextSegment5;
            // A nonzero distance from currentPos to the first rectangle becomes leading gap
            // segments templated on the first segment.
            float spaceL = curTli.GetRect().Left - currentPos;
            if (!spaceL.Equals(0))
            {
                IList<TextSegment5> resT = CreateSpaceSegments(null, curTli, spaceL, 0);
                foreach (var ls in resT)
                {
                    result.Add(ls);
                }
            }
        }

        int j;
        float width = 0;
        List<float> butches = new List<float>();
        StringBuilder txt = new StringBuilder();

        //-------------------------------- a single pair analysis ---------------------------
        for (j = 0; j < lst.Count - 1; j++)
        {
            prevTli = lst[j] as TextSegment5;
            curTli = lst[j + 1] as TextSegment5;

            // The gap is measured from the previous segment's left edge plus its measured text
            // width, not from its rectangle's right edge.
            float dSpace = curTli.GetRect().Left - (prevTli.GetRect().Left + prevTli.GetStyledFont().MeasureString(prevTli.GetText()));
            float spaceWidth = GetSpaceWidth(prevTli);

            // Set the width of the first element
            if (j == 0)
            {
                // On the first pair, when the distance from currentPos to the start X in space
                // units passes WithinTolerance against 7.1 with 0.05, it is kept and later set as
                // the start offset of the first result.
                float sdft = currentPos - prevTli.GetStartX();
                float scalingFactor = prevTli.GetSpaceUnit();

                if (TextBlockGeometry.WithinTolerance(Math.Abs(sdft / scalingFactor), 7.1, 0.05))
                {
                    width = sdft;
                }
            }

            // A single symbol that is at least twice as wide as its advance
            // is placed in a separate segment
            if (j < lst.Count - 2 && curTli.GetText().Length == 1 &&
                !(curTli.GetStyledFont().GetCharWidth(curTli.GetText()[0]) / curTli.GetAdvance() < 2f))
            {
                if (firstSpTli != null)
                {
                    FlushKernedText(txt, firstSpTli, butches, result);
                    firstSpTli = null;
                }
                else
                {
                    result.Add(prevTli);
                }
                // Creates a new element
                TextSegment5 newTli = CloneSegment(curTli.GetText(), curTli, false);
                newTli.SetCharSpacing(curTli.GetAdvance() - curTli.GetStyledFont().GetCharWidth(curTli.GetText()[0]));
                result.Add(newTli);

                j++;
            }
            else
            {
                // A gap of at least 0.6 space widths ends the run. The pending text is flushed, or
                // the previous segment is emitted as is, and gap segments follow. The last flushed
                // piece's char spacing is passed on as width2.
                if (dSpace >= spaceWidth * 0.6f)
                {
                    if (!(curTli.GetText().StartsWith(StringTable5.Lookup(-844756260)) &&      //  ' '
                          HasOwnSpaceGlyph(prevTli.GetStyledFont())))
                    {
                        float agSpace = 0;

                        if (firstSpTli != null)
                        {
                            IList<TextSegment5> sptake1 = FlushKernedText(txt, firstSpTli, butches, result);
                            if (width != 0)
                            {
                                (result[0] as TextSegment5).SetStartOffset(width);
                                width = 0;
                            }

                            firstSpTli = null;
                            agSpace = sptake1[sptake1.Count - 1].GetCharSpacing();
                        }
                        else
                        {
                            result.Add(prevTli);
                        }

                        IList<TextSegment5> sptake = CreateSpaceSegments(prevTli, curTli, dSpace, agSpace);

                        foreach (var ls in sptake)
                        {
                            result.Add(ls);
                        }
                        continue;
                    }
                }

                if (curTli.GetText().Length == 1)
                {
                    if (!((curTli.GetText() == StringTable5.Lookup(-844756260)) && HasOwnSpaceGlyph(prevTli.GetStyledFont())))
                    {
                        // Single characters of the same group accumulate into one run. The
                        // previous text joins only when the run starts, zeros fill the kerns
                        // inside it, and firstSpTli tracks the newest segment as the clone
                        // template.
                        if (curTli.IsSameGroup(prevTli))
                        {
                            if (firstSpTli == null)
                            {
                                txt.Append(prevTli.GetText());
                            }

                            txt.Append(curTli.GetText());
                            butches.AddRange(new float[prevTli.GetText().Length - 1]);
                            butches.Add(dSpace);
                            firstSpTli = curTli;
                            continue;
                        }
                    }
                }

                if (firstSpTli != null)
                {
                    butches.Add(dSpace);
                    FlushKernedText(txt, firstSpTli, butches, result);
                    firstSpTli = null;
                }
                else
                {
                    // A lone segment takes the measured gap as its char spacing and is emitted as
                    // is.
                    prevTli.SetCharSpacing(dSpace);
                    result.Add(prevTli);
                }
            }
        }

        {
            if (firstSpTli != null)
            {
                // A pending run is flushed at the end; otherwise the last entry is added
                // unchanged.
                FlushKernedText(txt, firstSpTli, butches, result);
            }
            else
            {
                result.Add(lst[lst.Count - 1]);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the font used for a space.
    /// </summary>
    /// <param name="fnt">A base font.</param>
    /// <returns>New font.</returns>
    internal static StyledFont GetPlainFont(StyledFont fnt)
    {
        // The font half of the cached space metrics; it may be the given font itself or the
        // default font.
        return GetSpaceMetrics(fnt).Key;
    }

    internal static float GetSpaceWidth(TextSegment5 tabTli)
    {
        TextSegment5 tmpTli = tabTli;
        return GetSpaceWidth(tmpTli.GetStyledFont());
    }

    /// <summary>
    /// Width of a space for a current font.
    /// </summary>
    /// <param name="fnt"></param>
    /// <returns></returns>
    internal static float GetSpaceWidth(StyledFont fnt)
    {
        return GetSpaceMetrics(fnt).Value;
    }

    /// <summary>
    /// Extracts the scaled space width and a suitable font for a space.
    /// </summary>
    /// <param name="fnt">A base font.</param>
    /// <returns>A suitable font-width pair.</returns>
    internal static KeyValuePair<StyledFont, float> GetSpaceMetrics(StyledFont fnt)
    {
        // Results are cached per font in the current AppContext and entries are never replaced
        // here, so later option changes do not alter fonts already cached. Without a ' ' glyph and
        // with aggregation, the font is kept but the width comes from the default font scaled to
        // its size. A font with its own glyph keeps its own width, and any other font gets the
        // default font and width.
        var res = AppContext.GetCurrent().GetSpaceCache();
        KeyValuePair<StyledFont, float> res2;

        if (res.TryGetValue(fnt, out res2))
        {
            return res2;
        }

        if ((fnt.Font().GetGlyphs()[' '] == null) && AppContext.GetCurrent().GetExportOptions().IsAggregateSpaces())
        {
            res2 = new KeyValuePair<StyledFont, float>(fnt, AppContext.GetDefaultFont().Font().GetScaledCharWidth(' ', fnt.Size()));
        }
        else if (HasOwnSpaceGlyph(fnt))
        {
            res2 = new KeyValuePair<StyledFont, float>(fnt, fnt.GetCharWidth(' '));
        }
        else
        {
            res2 = new KeyValuePair<StyledFont, float>(AppContext.GetDefaultFont(), AppContext.GetDefaultFont().Font().GetScaledCharWidth(' ', fnt.Size()));
        }

        // TryGetValue above guarantees the key is new, so Add does not meet a duplicate.
        AppContext.GetCurrent().GetSpaceCache().Add(fnt, res2);

        return res2;
    }

    internal static bool HasOwnSpaceGlyph(StyledFont fnt)
    {
        KeyValuePair<StyledFont, float> dummy;

        if (AppContext.GetCurrent().GetSpaceCache().TryGetValue(fnt, out dummy))
        {
            // A cached font counts as having its own space glyph exactly when its cached key is
            // the font itself. The aggregation branch of GetSpaceMetrics also stores the font
            // itself, so fonts cached through it report true here.
            return dummy.Key.Equals(fnt);
        }

        GlyphInfo glf = fnt.Font().GetGlyphs()[' '];

        // Uncached fonts need a ' ' glyph of Simple kind.
        return (glf != null && glf.GetKind() == GlyphKind.Simple);
    }

    private static void AddTextSegment(TextSegment5 temp, string txt, float charSpace, float width, List<object> res)
    {
        // Wraps the run text in a clone of the template and sets char spacing and word spacing on
        // it.
        TextSegment5 rcf = CloneSegment(txt, temp, false);
        rcf.SetCharSpacing(charSpace);
        rcf.SetWordSpacing(width);
        res.Add(rcf);
    }

    /// <summary>
    /// Makes ordered list of segments.
    /// </summary>
    /// <returns></returns>
    private List<object> GetOrderedSegments()
    {
        List<object> res = new List<object>();

        // Superscript and subscript lines are wrapped with their levels first and regular lines
        // after, but the final order comes only from SegmentComparer.
        if (this.hasSuperscripts)
        {
            for (int l = 0; l < this.superscripts.GetItemCount(); l++)
            {
                BlockWrapper thisTli = this.superscripts[l] as BlockWrapper;
                if (thisTli != null)
                {
                    res.Add(new TextSegment5(thisTli, ScriptLevel.Superscript));
                }
            }
        }

        if (this.hasSubscripts)
        {
            for (int l = 0; l < this.subscripts.GetItemCount(); l++)
            {
                BlockWrapper thisTli = this.subscripts[l] as BlockWrapper;
                if (thisTli != null)
                {
                    res.Add(new TextSegment5(thisTli, ScriptLevel.Subscript));
                }
            }
        }

        // Only BlockWrapper and ContourMarker items are kept; any other item type is left out of
        // the list.
        for (int l = 0; l < this.GetItemCount(); l++)
        {
            {
                BlockWrapper thisTli = this[l] as BlockWrapper;
                if (thisTli != null)
                {
                    res.Add(new TextSegment5(thisTli, ScriptLevel.Regular));
                    continue;
                }
            }

            {
                ContourMarker atyThisTli = this[l] as ContourMarker;
                if (atyThisTli != null)
                {
                    res.Add(atyThisTli);
                    continue;
                }
            }
        }

        res.Sort(SegmentComparer);
        return res;
    }

    internal StyledFont GetLastFont()
    {
        // Returns the font of the first BlockWrapper in iteration order, or null when the block
        // has none.
        foreach (PositionedItem item in this)
        {
            BlockWrapper line = item.GetContent() as BlockWrapper;
            if (line != null)
            {
                return line.GetStyledFont();
            }
        }

        return null;
    }

    /// <summary>
    /// Checks whether the last superscript ends at the right edge of the block
    /// and does not end at the given bottom mark.
    /// </summary>
    /// <param name="bottom">Lowest mark.</param>
    /// <returns></returns>
    internal bool EndsWithSuperscriptAt(float bottom)
    {
        // Uses the last superscript by index and compares with exact float equality, both for the
        // right edge and for the bottom.
        if (this.superscripts == null || this.superscripts.CountElements() == 0)
        {
            return false;
        }

        RectangleF rect = this.superscripts[this.superscripts.CountElements() - 1].GetBounds2();

        if (!rect.Right.Equals(this.GetBounds2().Right))
        {
            return false;
        }

        return !this.superscripts[this.superscripts.CountElements() - 1].GetBounds2().Bottom.Equals(bottom);
    }

    internal ElementCollection4 ToElementCollection()
    {
        // Only items from the script groups are collected, subscripts first; the block's regular
        // items are not included.
        ElementCollection4 res = new ElementCollection4();

        if (this.hasSubscripts)
        {
            foreach (PositionedItem tl in this.subscripts)
            {
                res.AddItem(tl);
            }
        }

        if (this.hasSuperscripts)
        {
            foreach (PositionedItem tl in this.superscripts)
            {
                res.AddItem(tl);
            }
        }

        return res;
    }

    internal override string GetLabel()
    {
        // Without script parts, the base label is returned unchanged.
        if (!(this.hasSubscripts | this.hasSuperscripts))
        {
            return base.GetLabel();
        }

        List<LayoutItem3> checkOrder = new List<LayoutItem3>();

        for (int n = 0; n < this.GetItemCount(); n++)
        {
            checkOrder.Add(this[n]);
        }

        if (this.hasSubscripts)
        {
            for (int n = 0; n < this.subscripts.GetItemCount(); n++)
            {
                checkOrder.Add(this.subscripts[n]);
            }
        }

        if (this.hasSuperscripts)
        {
            for (int n = 0; n < this.superscripts.GetItemCount(); n++)
            {
                checkOrder.Add(this.superscripts[n]);
            }
        }

        // All three groups are merged and sorted by X, so the label follows horizontal position
        // instead of group order; a newline is added at the end.
        PointSorter.SortByX(checkOrder);

        StringBuilder kbhnl = new StringBuilder();

        for (int n = 0; n < checkOrder.Count; n++)
        {
            kbhnl.Append(checkOrder[n].GetLabel());
        }

        kbhnl.Append('\n');

        return kbhnl.ToString();
    }

    internal override ElementKind2 GetFont()
    {
        // Computed lazily. Since DetermineKind ORs into kind, it relies on kind being zero at this
        // point.
        if (this.kind == 0)
        {
            this.DetermineKind();
        }

        return this.kind;
    }

    internal override PointF GetPosition()
    {
        if (this.GetItemCount() == 0)
        {
            // With no regular items, the first subscript gives the position, then the first
            // superscript; a block with nothing at all throws.
            if (this.hasSubscripts)
            {// it's a subscript case
                return this.subscripts[0].GetPosition();
            }
            else if (this.hasSuperscripts)
            {// it's a superscript case
                return this.superscripts[0].GetPosition();
            }
            else
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844709545));
            }
        }

        // Leading regular items that also belong to a script group are skipped, and the first
        // other item gives the location.
        int offD = 0;
        while (true)
        {
            if (HasSubscripts() && this.subscripts.ContainsItem(this[offD]))
            {
                offD++;
            }
            else if (HasSuperscripts() && this.superscripts.ContainsItem(this[offD]))
            {
                offD++;
            }
            else
            {
                break;
            }
        }

        return this[offD].GetLocation();
    }

    internal override void SetPosition(PointF value)
    {
        PointF oldP = base.GetPosition();
        // The delta comes from the base position. Example: base (10,20) moved to (15,18) gives
        // (5,-2), applied to all three groups and to the cached bounds without recalculating them.
        var loc = new PointF(value.X - oldP.X, value.Y - base.GetPosition().Y);
        this.OffsetAll(loc);

        if (this.hasSubscripts)
        {
            this.subscripts.OffsetAll(loc);
        }

        if (this.hasSuperscripts)
        {
            this.superscripts.OffsetAll(loc);
        }

        bounds.X += loc.X;
        bounds.Y += loc.Y;
    }

    internal bool HasSubscripts()
    {
        return this.hasSubscripts;
    }

    internal bool HasSuperscripts()
    {
        return this.hasSuperscripts;
    }

    internal string GetSubscriptText()
    {
        // Null when the group was never created, which is different from an empty label.
        return (this.subscripts != null ? this.subscripts.GetLabel() : null);
    }

    internal string GetSuperscriptText()
    {
        return (this.superscripts != null ? this.superscripts.GetLabel() : null);
    }

    public override ScriptTextBlock GetStyleInfo()
    {
        // The block serves as its own style info.
        return this;
    }
}
