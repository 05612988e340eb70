/// <summary>
/// Holds one line of laid-out glyph nodes together with separate superscript and subscript lists,
/// plus a cached rectangle that grows to cover those scripts. Nodes come in through the
/// constructors, AddElement, AddSuperscript and AddSubscript, which flatten nested atoms, lists and
/// text lines; each successful add recomputes the bounds and clears the lazily computed context
/// flags. BuildSegments gathers base, superscript and subscript shapes into TextSegment4 pieces
/// sorted by one shared comparer. It then merges them into text runs and inserts space pieces,
/// using one of three strategies chosen from the layout engine of TextMeasureContext.GetCurrent().
/// The static helpers pick a font and width for space pieces through a size cache that belongs to
/// the current measure context, so results hold only within that context.
/// </summary>
internal sealed class ScriptedAtom : PathSegmentList
{
    /// <summary>
    /// Set by AddSuperscript and never cleared; every read of the superscripts list is gated on
    /// this flag rather than on a null check.
    /// </summary>
    private bool hasSuperscripts;

    private bool hasSubscripts;

    /// <summary>
    /// Created on the first AddSuperscript call; nested atoms passed in are flattened into it, so
    /// it holds only their elements, not atoms.
    /// </summary>
    private PathSegmentList superscripts;

    private PathSegmentList subscripts;

    /// <summary>
    /// Cached union of the base element bounds and all script bounds, returned as-is by GetBounds2.
    /// It is refreshed only by RecalculateBounds, shifted by SetLocation and emptied by
    /// ClearBounds.
    /// </summary>
    private System.Drawing.RectangleF bounds;

    /// <summary>
    /// Zero means "not yet computed": GetContext fills it on demand through ComputeContext, and
    /// every successful add resets it to zero so the next read recomputes it.
    /// </summary>
    private ElementFlags2 context;
    /// <summary>
    /// Each source element goes through AddElement one at a time, so nested atoms and lists are
    /// flattened and the bounds are recomputed after every element.
    /// </summary>
    internal ScriptedAtom(PathSegmentList source)
    {
        for (int index = 0; index < source.GetCount(); index++) AddElement(source[index]);
        context = (ElementFlags2)0;
    }

    /// <summary>
    /// Each cursor's node is read and added before ClearCurrent runs on that cursor; the reverse
    /// order would hand AddElement whatever the cleared cursor returns.
    /// </summary>
    internal ScriptedAtom(SortedItems items)
    {
        foreach (GridCursor cursor in items)
        {
            AddElement(cursor.GetCurrent());
            cursor.ClearCurrent();
        }
        context = (ElementFlags2)0;
    }

    /// <summary>
    /// The base constructor takes the nodes directly without the flattening in AddElement, so the
    /// cached bounds must be computed here or GetBounds2 would return an empty rectangle.
    /// </summary>
    internal ScriptedAtom(System.Collections.Generic.List<PathNode2> nodes) : base(nodes)
    {
        RecalculateBounds();
        context = (ElementFlags2)0;
    }

    /// <summary>
    /// Wraps a single shape; as in the list constructor, the bounds are computed explicitly after
    /// the base setup.
    /// </summary>
    internal ScriptedAtom(ShapeElement3 shape) : base((PathNode2)shape)
    {
        RecalculateBounds();
        context = (ElementFlags2)0;
    }
    /// <summary>
    /// Share of label characters that a context bit must exceed in ComputeContext. For example, 8
    /// of 10 characters gives 0.8, which exceeds 0.7, so that bit is set.
    /// </summary>
    internal static readonly float ScriptRatioThreshold = 0.7f;
    /// <summary>
    /// Built once and shared by every instance; CollectSegments sorts with it, so the order in
    /// which the three node lists are gathered does not affect the result.
    /// </summary>
    private static readonly System.Collections.Generic.IComparer<object> SegmentComparer = TextSegment4.CreateComparer();
    /// <summary>
    /// Returns the largest ascent of the styles of the base shapes, not a font size; script shapes
    /// are not examined, and the result is 0 when no base shape has a style.
    /// </summary>
    internal float GetMaxFontSize()
    {
        float maxAscent = 0f;
        foreach (GridCursor cursor in this)
        {
            ShapeElement3 shape = cursor.GetCurrent() as ShapeElement3;
            if (shape != null && shape.GetStyle() != null) maxAscent = System.Math.Max(maxAscent, shape.GetStyle().GetAscent());
        }
        return maxAscent;
    }

    /// <summary>
    /// The base styling runs first, then the whole atom's bounds are passed with one marker,
    /// followed by each script list's own styling and bounds with its own marker, subscripts before
    /// superscripts.
    /// </summary>
    internal override void ApplyStyle(SizedItem item)
    {
        base.ApplyStyle(item);
        RenderHelper.cory(item, GetBounds2(), RenderHelper.cors);
        if (hasSubscripts)
        {
            subscripts.ApplyStyle(item);
            RenderHelper.cory(item, subscripts.GetBounds2(), RenderHelper.cort);
        }
        if (hasSuperscripts)
        {
            superscripts.ApplyStyle(item);
            RenderHelper.cory(item, superscripts.GetBounds2(), RenderHelper.coru);
        }
    }

    /// <summary>
    /// Shapes and shape sequences are stored directly. A nested atom contributes its base elements
    /// and moves its scripts into this atom's script lists. Other lists and text lines are
    /// flattened element by element. Any other node is rejected with false and changes no state, so
    /// the bounds and context stay as they were.
    /// </summary>
    internal override bool AddElement(PathNode2 node)
    {
        ScriptedAtom atom;
        int index;
        bool added = true;
        if (node is ShapeElement3 || node is ShapeSequence) base.AddElement(node);
        else if ((atom = node as ScriptedAtom) != null)
        {
            // This recursive call lets atoms nested several levels deep flatten completely; each
            // call also recomputes the bounds.
            for (index = 0; index < atom.GetCount(); index++) AddElement(atom[index]);
            if (atom.hasSubscripts)
            {
                int subIndex;
                // The nested atom's subscripts keep their role here, unlike in AddSuperscript and
                // AddSubscript, where all of them land in one list.
                for (subIndex = 0; subIndex < atom.subscripts.GetCount(); subIndex++) AddSubscript(atom.subscripts[subIndex]);
            }
            if (atom.hasSuperscripts)
            {
                int superIndex;
                for (superIndex = 0; superIndex < atom.superscripts.GetCount(); superIndex++) AddSuperscript(atom.superscripts[superIndex]);
            }
        }
        else
        {
            PathSegmentList list = node as PathSegmentList;
            if (list != null)
            {
                // Each child goes back through AddElement, so a list holding atoms or further
                // lists is flattened recursively.
                foreach (GridCursor cursor in list) AddElement(cursor.GetCurrent());
            }
            else
            {
                TextLineLayout3 line = node as TextLineLayout3;
                if (line != null)
                {
                    foreach (GridCursor cursor in line) AddElement(cursor.GetCurrent());
                }
                else
                {
                    added = false;
                }
            }
        }
        // The bounds are recomputed only on success, since a rejected node leaves the element list
        // unchanged.
        if (added)
        {
            RecalculateBounds();
            context = (ElementFlags2)0;
        }
        return added;
    }

    /// <summary>
    /// Only the first base element is refreshed; scripts and later elements are not touched.
    /// </summary>
    internal override void OnRefresh()
    {
        this[0].OnRefresh();
    }

    /// <summary>
    /// Accepts only a shape or an atom and throws InvalidOperationException for any other node. A
    /// shape is appended as it is. An atom is dissolved: its base elements, its subscripts and its
    /// superscripts are all appended to this superscript list, so a script's own script level is
    /// not kept.
    /// </summary>
    internal void AddSuperscript(PathNode2 node)
    {
        ScriptedAtom atom;
        hasSuperscripts = true;
        if (superscripts == null) superscripts = new PathSegmentList();
        if (node is ShapeElement3) superscripts.AddElement(node);
        else if ((atom = node as ScriptedAtom) != null)
        {
            int index;
            for (index = 0; index < atom.GetCount(); index++)
            {
                // Each base element of the incoming atom takes the atom's radius before it moves,
                // so it keeps the atom's value once it is detached from the atom; the atom's
                // script elements are appended without this step.
                atom[index].SetRadius(atom.GetRadius());
                superscripts.AddElement(atom[index]);
            }
            if (atom.hasSubscripts)
            {
                int subIndex;
                for (subIndex = 0; subIndex < atom.subscripts.GetCount(); subIndex++) superscripts.AddElement(atom.subscripts[subIndex]);
            }
            if (atom.hasSuperscripts)
            {
                int superIndex;
                for (superIndex = 0; superIndex < atom.superscripts.GetCount(); superIndex++) superscripts.AddElement(atom.superscripts[superIndex]);
            }
        }
        else throw new System.InvalidOperationException(StringDecoder2.GetString(1580690858));
        // The cached rectangle is widened to cover the new superscript; without this call
        // GetBounds2 would still report the old extent.
        RecalculateBounds();
    }

    /// <summary>
    /// Mirrors AddSuperscript for the subscript list: shapes are appended directly, atoms are
    /// dissolved with all their base and script elements going into this list, and any other node
    /// throws.
    /// </summary>
    internal void AddSubscript(PathNode2 node)
    {
        ScriptedAtom atom;
        hasSubscripts = true;
        if (subscripts == null) subscripts = new PathSegmentList();
        if (node is ShapeElement3) subscripts.AddElement(node);
        else if ((atom = node as ScriptedAtom) != null)
        {
            int index;
            for (index = 0; index < atom.GetCount(); index++)
            {
                // Same radius copy as in AddSuperscript, applied only to the incoming atom's base
                // elements.
                atom[index].SetRadius(atom.GetRadius());
                subscripts.AddElement(atom[index]);
            }
            if (atom.hasSubscripts)
            {
                int subIndex;
                for (subIndex = 0; subIndex < atom.subscripts.GetCount(); subIndex++) subscripts.AddElement(atom.subscripts[subIndex]);
            }
            if (atom.hasSuperscripts)
            {
                int superIndex;
                for (superIndex = 0; superIndex < atom.superscripts.GetCount(); superIndex++) subscripts.AddElement(atom.superscripts[superIndex]);
            }
        }
        else throw new System.InvalidOperationException(StringDecoder2.GetString(1580690858));
        // Keeps the cached rectangle in step with the new subscript, as in AddSuperscript.
        RecalculateBounds();
    }

    /// <summary>
    /// Starts from the bounds of the base elements, then widens them for scripts. Superscripts may
    /// raise the top and widen left or right; subscripts may lower the bottom and widen left or
    /// right. For example, base {X=10,Y=20,W=30,H=10} with a superscript {X=35,Y=15,W=10,H=5}: Top
    /// 20&gt;15 gives H=15 and Y=15, Right 40&lt;45 gives W=35, so the result is {10,15,35,15}.
    /// </summary>
    internal void RecalculateBounds()
    {
        base.ReleaseChain();
        bounds = elements.gtis();
        if (hasSuperscripts)
        {
            int superIndex;
            for (superIndex = 0; superIndex < superscripts.GetCount(); superIndex++)
            {
                System.Drawing.RectangleF superBounds = superscripts[superIndex].GetBounds2();
                if (bounds.Top > superBounds.Top)
                {
                    // The height grows before Y moves because Top is read from Y; if Y were moved
                    // first, the difference would be zero and the bottom edge would shift up.
                    bounds.Height += bounds.Top-superBounds.Top;
                    bounds.Y = superBounds.Y;
                }
                if (bounds.Left > superBounds.Left)
                {
                    // Same order as for the top edge: the width grows while Left still holds the
                    // old X, keeping the right edge in place.
                    bounds.Width += bounds.Left- superBounds.Left;
                    bounds.X = superBounds.X;
                }
                if (bounds.Right < superBounds.Right) bounds.Width += superBounds.Right- bounds.Right;
            }
        }
        if (hasSubscripts)
        {
            int subIndex;
            for (subIndex = 0; subIndex < subscripts.GetCount(); subIndex++)
            {
                System.Drawing.RectangleF subBounds = subscripts[subIndex].GetBounds2();
                // Subscripts only ever extend the bottom; a subscript above the base top does not
                // raise the rectangle.
                if (bounds.Bottom < subBounds.Bottom) bounds.Height+= subBounds.Bottom- bounds.Bottom;
                if (bounds.Left > subBounds.Left)
                {
                    bounds.Width += bounds.Left- subBounds.Left;
                    bounds.X = subBounds.X;
                }
                if (bounds.Right < subBounds.Right) bounds.Width += subBounds.Right- bounds.Right;
            }
        }
    }

    /// <summary>
    /// Weighs each base element by the length of its label and finds the share of characters whose
    /// context has bit 1, 2 or 4. Every share above ScriptRatioThreshold ORs that bit into context;
    /// if none qualifies, context becomes 8. Script lists are not counted. For example, labels of 8
    /// characters with bit 1 and 2 with bit 2 give shares 0.8, 0.2 and 0, so only bit 1 is set.
    /// </summary>
    private void ComputeContext()
    {
        float[] ratios = new float[3];
        int index, kind, length, ratioIndex;
        bool flagged = false;
        int total=0;
        for (index = 0; index < GetCount(); index++)
        {
            length = this[index].GetLabel().Length;
            ElementFlags2 flags = this[index].GetContext();
            if ((flags & (ElementFlags2)1) == (ElementFlags2)1) ratios[0]+=length;
            if ((flags & (ElementFlags2)2) == (ElementFlags2)2) ratios[1]+=length;
            if ((flags & (ElementFlags2)4) == (ElementFlags2)4) ratios[2]+=length;
            total+=length;
        }
        // With no characters at all, total is 0 and each share becomes 0/0, which is NaN; NaN
        // fails every comparison below, so context ends up as 8.
        for (ratioIndex = 0; ratioIndex < 3; ratioIndex++) ratios[ratioIndex]/=total;
        for (kind = 0; kind < 3; kind++)
        {
            // Written as a negated comparison, so NaN shares are also skipped.
            if (!(ratios[kind] > ScriptRatioThreshold)) continue;
            switch (kind)
            {
                case 0:
                    {
                        context|=(ElementFlags2)1;
                        flagged = true;
                        continue;
                    }

                case 1:
                    {
                        context|=(ElementFlags2)2;
                        flagged = true;
                        continue;
                    }

                case 2:
                    {
                        context|=(ElementFlags2)4;
                        flagged = true;
                        continue;
                    }
            }
        }
        // Either a qualifying bit or 8 is always stored, so context is nonzero afterwards and
        // GetContext does not recompute it until an add resets it.
        if (!flagged) context = (ElementFlags2)8;
    }

    /// <summary>
    /// Returns the cached rectangle without recomputing it, so it is current only as of the last
    /// add, SetLocation or ClearBounds.
    /// </summary>
    internal override System.Drawing.RectangleF GetBounds2()
    {
        return bounds;
    }

    internal void ClearBounds()
    {
        bounds = System.Drawing.RectangleF.Empty;
        if (elements != null) elements.gtit();
    }

    /// <summary>
    /// Finds the shape to attach a script to at horizontal position x. It first takes the rightmost
    /// base shape, by index, whose left edge is before x. For example, with lefts 0, 10 and 20 and
    /// x=15, the shape at 10 is chosen. A script shape may then replace it, but only if it also
    /// starts before x and starts further right than the base choice. found tells which list the
    /// result came from; the result is null when nothing starts before x.
    /// </summary>
    internal ShapeElement3 FindScriptTarget(float x, TextPosition position, out TextPosition found)
    {
        ShapeElement3 candidate;
        found = TextPosition.Regular;
        ShapeElement3 result = null;
        System.Drawing.RectangleF rect;
        int index;
        // The scan runs from the end of the list, so the first hit is the last qualifying base
        // shape in element order.
        for (index = CountElements() - 1; index >= 0; index--)
        {
            candidate = this[index] as ShapeElement3;
            if (candidate != null)
            {
                rect = candidate.GetBounds2();
                if (!(rect.Left < x)) continue;
                result = candidate;
                break;
            }
        }
        // Superscripts are searched in list order and the first qualifying one wins. For example,
        // a superscript at left 12 beats the base shape at 10 for x=15, and found becomes
        // Superscript.
        if (HasSuperscripts() && position == TextPosition.Superscript)
        {
            int superIndex;
            for (superIndex = 0; superIndex < superscripts.CountElements(); superIndex++)
            {
                ShapeElement3 superShape = superscripts[superIndex] as ShapeElement3;
                if (superShape != null)
                {
                    rect = superShape.GetBounds2();
                    if (rect.Left < x)
                    {
                        if (result != null)
                        {
                            rect = superShape.GetBounds2();
                            float superLeft = rect.Left;
                            rect = result.GetBounds2();
                            // A superscript that does not start right of the current result is
                            // skipped and the search goes on to the next one.
                            if (!(superLeft > rect.Left)) continue;
                        }
                        result = superShape;
                        found = TextPosition.Superscript;
                        break;
                    }
                }
            }
        }
        // Subscripts are tried only when the underlying value of position is 0; the rule is the
        // same as for superscripts, and found becomes Subscript on a hit.
        if (HasSubscripts() && (int)position == 0)
        {
            int subIndex;
            for (subIndex = 0; subIndex < subscripts.CountElements(); subIndex++)
            {
                ShapeElement3 subShape = subscripts[subIndex] as ShapeElement3;
                if (subShape != null)
                {
                    rect = subShape.GetBounds2();
                    if (rect.Left < x)
                    {
                        if (result != null)
                        {
                            rect = subShape.GetBounds2();
                            float subLeft = rect.Left;
                            rect = result.GetBounds2();
                            if (!(subLeft > rect.Left)) continue;
                        }
                        result = subShape;
                        found = TextPosition.Subscript;
                        break;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first base shape, in element order, whose left edge lies strictly right of x, or
    /// null if there is none. Script lists are not searched, and found is always Regular.
    /// </summary>
    internal ShapeElement3 FindPrecedingAtom(float x, TextPosition position, out TextPosition found)
    {
        ShapeElement3 shape;
        found = TextPosition.Regular;
        int index;
        for (index = 0; index < CountElements(); index++)
        {
            shape = this[index] as ShapeElement3;
            if (shape != null)
            {
                if (!(shape.GetBounds2().Left > x)) continue;
                return shape;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a new piece holding the given text, with a font chosen by the rules below, and copies
    /// the selection state, fill, owner, offset, format, margins, height, scale, hidden flag and
    /// opacity from source. A plain text piece keeps the source font, or the same family in Regular
    /// style when resetStyle is set, and its width is measured from the text itself.
    /// </summary>
    private static TextSegment4 CreateSegment(string text, TextSegment4 source, bool resetStyle)
    {
        TextFont font = source.GetFont();
        TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        TextFont defaultFont;
        float width;
        // Under alignment 0, if the text is the StringDecoder2 text that CreateSpaceSegments puts
        // in its pieces and the source font has no ' ' entry in its fuyw() table, the piece uses
        // the context's default font family in Regular style at the source size.
        if ((int)settings.GetAlignment() == 0 && text == StringDecoder2.GetString(1580706615) && font.GetFont().fuyw()[' '] == null)
        {
            defaultFont = TextMeasureContext.GetDefaultFont();
            font = new TextFont(source.GetFont().GetSize(), System.Drawing.FontStyle.Regular, defaultFont.GetFont());
            width = font.GetTextWidth(text);
        }
        else if (text == StringDecoder2.GetString(1580706615) && settings.IsPrimaryAligned())
        {
            // Under primary alignment, the same text uses the cached fallback font with the source
            // flags, and its width is the cached space width rather than a measurement. resetStyle
            // instead rebuilds the source font with its own size, style and family and measures
            // the text.
            font = GetFallbackFont(source.GetFont());
            font.SetFlags(source.GetFont().GetFlags());
            width = GetSegmentWidth(source.GetFont());
            if (resetStyle)
            {
                font = new TextFont(source.GetFont().GetSize(), source.GetFont().GetStyle(), source.GetFont().GetFont());
                width = font.GetTextWidth(text);
            }
        }
        else
        {
            if (resetStyle) font = new TextFont(source.GetFont().GetSize(), System.Drawing.FontStyle.Regular, source.GetFont().GetFont());
            width = font.GetTextWidth(text);
        }
        // The block height is fixed at 1 and only the width matters here. The block's name is the
        // source index, so the new piece can be traced back to the piece it was copied from.
        TextBlock2 block = new TextBlock2(font, source.GetForeground(), source.GetForeground(), new System.Drawing.PointF(0f, 0f), text, new System.Drawing.SizeF(width, 1f), 0f);
        block.SetName(source.Index.ToString());
        ShapeElement3 shape = new ShapeElement3(block);
        shape.SetSelected(source.GetExpanded());
        shape.SetFillStyle(source.GetShadow());
        TextSegment4 segment = new TextSegment4(shape, source.GetOwner());
        segment.SetOffset(source.GetOffset());
        segment.SetFormat(source.GetFormat());
        segment.SetMargins(source.GetMargins());
        segment.SetHeight(source.GetHeight());
        segment.SetScale(source.GetScale());
        segment.SetHidden(source.GetHidden());
        segment.SetOpacity(source.GetOpacity());
        return segment;
    }

    /// <summary>
    /// Splits a horizontal gap next to before and/or after into one or more pieces, each carrying
    /// the StringDecoder2 space text. The pieces hand the part of the gap covered by a neighbour's
    /// overhang to that neighbour's font. Each piece stores its width beyond the standard space
    /// width, minus an equal share of shift. At least one neighbour must be given; otherwise the
    /// method throws. It returns an empty list when no piece was assigned and nothing of the gap
    /// remains.
    /// </summary>
    private static System.Collections.Generic.IList<TextSegment4> CreateSpaceSegments(TextSegment4 before, TextSegment4 after, float gap, float shift)
    {
        System.Drawing.RectangleF rect;
        if (before == null && after == null) throw new System.Exception(StringDecoder2.GetString(1580690548));
        TextSegment4 source;
        System.Collections.Generic.IList<short> flags;
        float remaining;
        int index;
        TextFont font, baseFont;
        float leftOverhang;
        System.Collections.Generic.IList<TextSegment4> sources = new System.Collections.Generic.List<TextSegment4>();
        flags = new System.Collections.Generic.List<short>();
        TextSegment4 segment;
        System.Collections.Generic.IList<float> widths;
        widths = new System.Collections.Generic.List<float>();
        TextSegment4 primary;
        float rightOverhang;
        // The primary source is before when it is present; it takes the part of the gap left after
        // the overhangs.
        primary = before ?? after;
        remaining = gap;
        if (after != null)
        {
            if (before != null)
            {
                rightOverhang = 0f;
                // The overhang of before is how far its leading item groups reach past its right
                // edge, clamped at 0; the trailing groups are used only when the leading ones give
                // nothing.
                foreach (RegionLayout.LayoutGroup group in before.GetLeadingItems())
                {
                    float current = rightOverhang;
                    rect = group.Bounds();
                    float groupRight = rect.Right;
                    rect = before.GetBounds();
                    rightOverhang=System.Math.Max(System.Math.Max(current, groupRight-rect.Right), 0f);
                }
                if (rightOverhang.Equals(0f))
                {
                    foreach (RegionLayout.LayoutGroup group in before.GetTrailingItems())
                    {
                        float current = rightOverhang;
                        rect = group.Bounds();
                        float groupRight = rect.Right;
                        rect = before.GetBounds();
                        rightOverhang=System.Math.Max(System.Math.Max(current, groupRight- rect.Right), 0f);
                    }
                }
                // An overhang counts only above 20% of the font size. For example, at size 10 the
                // limit is 2, so an overhang of 3 against a gap of 5 becomes a first piece of
                // width 3 and leaves 2.
                if (rightOverhang > 2f * before.GetFont().GetSize() / 10f)
                {
                    sources.Add(before);
                    flags.Add(before.GetFont().GetFlags());
                    widths.Add(System.Math.Min(rightOverhang, remaining));
                    remaining-=System.Math.Min(rightOverhang, remaining);
                }
            }
            if (remaining > 0f)
            {
                leftOverhang = 0f;
                // The overhang of after is how far its groups reach left of its own left edge,
                // again trying the leading groups first and the trailing groups only as a
                // fallback.
                foreach (RegionLayout.LayoutGroup group in after.GetLeadingItems())
                {
                    float current = leftOverhang;
                    rect = after.GetBounds();
                    float segmentLeft = rect.Left;
                    rect = group.Bounds();
                    leftOverhang=System.Math.Max(System.Math.Max(current, segmentLeft- rect.Left), 0f);
                }
                if (leftOverhang.Equals(0f))
                {
                    foreach (RegionLayout.LayoutGroup group in after.GetTrailingItems())
                    {
                        float current = leftOverhang;
                        rect = after.GetBounds();
                        float segmentLeft = rect.Left;
                        rect = group.Bounds();
                        leftOverhang=System.Math.Max(System.Math.Max(current, segmentLeft- rect.Left), 0f);
                    }
                }
                if (leftOverhang > 2f * after.GetFont().GetSize() / 10f)
                {
                    // When after overhangs, any part of the gap before the overhang becomes its
                    // own piece from after, and the overlapped part, at most what remains, goes to
                    // the primary source.
                    if (remaining-leftOverhang > 0f)
                    {
                        sources.Add(after);
                        flags.Add((short)(int)after.GetFont().GetStyle());
                        widths.Add(remaining- leftOverhang);
                    }
                    sources.Add(primary);
                    flags.Add(primary.GetFont().GetFlags());
                    widths.Add(System.Math.Min(leftOverhang, remaining));
                }
                else
                {
                    sources.Add(primary);
                    flags.Add((short)(int)primary.GetFont().GetStyle());
                    widths.Add(remaining);
                }
            }
        }
        System.Collections.Generic.List<TextSegment4> result = new System.Collections.Generic.List<TextSegment4>();
        if (flags.Count == 0 && remaining.Equals(0f)) return result;
        // Reached when after is null, or when after is present but nothing was assigned; the whole
        // remaining gap becomes one piece from after, or from before when after is missing.
        if (flags.Count == 0)
        {
            primary = after ?? before;
            sources.Add(primary);
            flags.Add(primary.GetFont().GetFlags());
            widths.Add(remaining);
        }
        TextLayoutSettings settings;
        settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        for (index = 0; index < flags.Count; index++)
        {
            source = sources[index];
            baseFont = source.GetFont();
            font = null;
            TextFont defaultFont;
            // Font choice per piece: under alignment 0, a font with no ' ' entry falls back to the
            // default family in Regular style. Otherwise the cached fallback font is used under
            // primary alignment or when the font lacks an empty space glyph, and the base font in
            // all other cases. A flags mismatch rebuilds the font with the base size and style.
            if ((int)settings.GetAlignment() == 0 && baseFont.GetFont().fuyw()[' '] == null)
            {
                defaultFont = TextMeasureContext.GetDefaultFont();
                font = new TextFont(baseFont.GetSize(), System.Drawing.FontStyle.Regular, defaultFont.GetFont());
                font.SetFlags(flags[index]);
            }
            if (font == null)
            {
                if (settings.IsPrimaryAligned() || !HasEmptySpaceGlyph(baseFont))
                {
                    font = GetFallbackFont(baseFont);
                    font.SetFlags(flags[index]);
                }
                else font = baseFont;
                if (baseFont.GetFlags() != flags[index])
                {
                    font = new TextFont(baseFont.GetSize(), baseFont.GetStyle(), font.GetFont());
                    font.SetFlags(flags[index]);
                }
            }
            TextBlock2 block = new TextBlock2(font, source.GetForeground(), source.GetForeground(), new System.Drawing.PointF(0f, 0f), StringDecoder2.GetString(1580706615), new System.Drawing.SizeF(GetSegmentWidth(source), 1f), 0f);
            block.SetName(source.Index.ToString());
            ShapeElement3 shape = new ShapeElement3(block);
            shape.SetSelected(source.GetExpanded());
            // The fill is copied only when there is no following piece or the following piece
            // allows a break.
            if (after == null || after.GetAllowsBreak()) shape.SetFillStyle(source.GetShadow());
            segment = new TextSegment4(shape, source.GetOwner());
            segment.SetOffset(source.GetOffset());
            segment.SetFormat(source.GetFormat());
            segment.SetHeight(source.GetHeight());
            segment.SetScale(source.GetScale());
            segment.SetHidden(source.GetHidden());
            // The stored value is the piece width minus the standard space width minus an equal
            // share of shift. For example, widths 3 and 2 with a space width of 1.5, a shift of 1
            // and two pieces give 1.0 and 0. It goes to the baseline under alignment 0 and to the
            // indent otherwise.
            if ((int)settings.GetAlignment() == 0) segment.SetBaseline(widths[index]- GetSegmentWidth(source)- shift / flags.Count);
            else segment.SetIndent(widths[index]- GetSegmentWidth(source)- shift / flags.Count);
            result.Add(segment);
        }
        return result;
    }

    /// <summary>
    /// Rebuilds this line as an ordered list of text pieces and shape sequences. Lines with several
    /// items and no shape sequence under primary alignment, and all lines under alignment 0, use
    /// their own builders.
    /// Otherwise neighbouring pieces are merged while they match, and inferred spaces are inserted
    /// as text or as separate space pieces.
    /// </summary>
    internal System.Collections.Generic.List<object> BuildSegments(AlignMode2 mode, float left, float limit)
    {
        TextSegment4 previous;
        System.Text.StringBuilder text;
        TextSegment4 current;
        System.Collections.Generic.List<float[]> breakpoints;
        System.Text.StringBuilder padding;
        // An empty group produces no pieces, so neither collection nor sorting takes place.
        if (IsEmptyGroup()) return new System.Collections.Generic.List<object>();
        System.Collections.Generic.List<object> items = CollectSegments();
        if (items.Count > 1)
        {
            // The spaced builder is used only for more than one piece with no shape sequence; a
            // single piece falls through to the checks below.
            if (TextMeasureContext.GetCurrent().GetLayoutEngine().IsPrimaryAligned() && !items.Exists(item => item is ShapeSequence)) return BuildSpacedSegments(items);
        }
        // Under alignment 0 every line goes to the aligned builder; code below this point
        // therefore never runs with alignment 0.
        if ((int)TextMeasureContext.GetCurrent().GetLayoutEngine().GetAlignment() == 0) return BuildAlignedSegments(items, left);
        System.Collections.Generic.List<object> result = new System.Collections.Generic.List<object>();
        text = new System.Text.StringBuilder(GetCount());
        breakpoints = new System.Collections.Generic.List<float[]>();
        previous = null;
        int index;
        string leading, trailing;
        TextSegment4 earlier = null;
        float offset = 0f;
        ShapeSequence sequence;
        TextSegment4 spaceSegment;
        double spaceCount;
        int whole, spaceIndex;
        string prefix;
        // text accumulates the texts of a run of matching pieces and the spaces inferred between
        // them. The run is written into its last piece when a break occurs, so the texts of
        // earlier pieces in the run end up inside that piece.
        for (index = 0; index < items.Count; index++)
        {
            current = items[index] as TextSegment4;
            if (current != null)
            {
                if (index == 0)
                {
                    // Spaces between the left margin and the first text piece are prepended to
                    // that piece's own text, not to the accumulated run.
                    prefix = current.BuildLeadingSpaces(left, limit, ref offset, breakpoints, left, mode);
                    if (prefix.Length > 0) current.SetText(prefix + current.GetText());
                }
                if (previous != null)
                {
                    text.Append(previous.GetText());
                    float previousLeft = previous.GetLeft();
                    System.Drawing.SizeF size = previous.GetSize();
                    // The spaces are inferred from where the previous piece ends (its left plus
                    // its width) to where the current piece starts; breakpoints collects positions
                    // that are later attached to the piece that receives the text.
                    leading = current.BuildLeadingSpaces(previousLeft + size.Width, limit, ref offset, breakpoints, left, mode);
                    spaceSegment = null;
                    if (leading.Length > 0)
                    {
                        // Inferred spaces stay inline in the run when the spaces equal one fixed
                        // StringDecoder2 text, the previous piece has no font, its font is neither
                        // underlined nor struck out and has zero flags, or both pieces share the
                        // same style object. The second condition also requires alignment other
                        // than 0, no font, or a fuyw() entry for the first space character.
                        // Otherwise the spaces become a separate piece styled from the previous
                        // piece.
                        if ((leading == StringDecoder2.GetString(1580709212) || previous.GetFont() == null || (previous.GetFont().GetStyle() != System.Drawing.FontStyle.Underline && previous.GetFont().GetStyle() != System.Drawing.FontStyle.Strikeout && previous.GetFont().GetFlags() == 0 || previous.GetStyle() != null && (object)previous.GetStyle() == (object)current.GetStyle()))
                            && ((int)TextMeasureContext.GetCurrent().GetLayoutEngine().GetAlignment() != 0 || previous.GetFont() == null || previous.GetFont().GetFont().fuyw()[leading[0]] != null))
                        {
                            text.Append(leading);
                        }
                        else spaceSegment = CreateSegment(leading, previous, false);
                    }
                    // A change of piece style or a separate space piece closes the run. The
                    // previous piece takes the accumulated text and breakpoints, and a script
                    // piece takes the current piece's font size. A space piece goes right after
                    // it.
                    if (!current.IsSameAs(previous) || spaceSegment != null)
                    {
                        previous.SetText(text.ToString());
                        previous.GetBreakpoints().AddRange(breakpoints);
                        text.Length = 0;
                        if (previous.GetOwner() != TextPosition.Regular) previous.SetFontSize(current.GetFontSize());
                        breakpoints.Clear();
                        result.Add(previous);
                        if (spaceSegment != null) result.Add(spaceSegment);
                    }
                }
            }
            else
            {
                sequence = items[index] as ShapeSequence;
                if (sequence != null)
                {
                    if (previous != null)
                    {
                        text.Append(previous.GetText());
                        // Under mode 0, the distance from the previous piece's right edge to the
                        // sequence's right edge is converted into a count of space-widths; if that
                        // count is 0.6 or less, nothing is added.
                        if ((int)mode == 0)
                        {
                            padding = new System.Text.StringBuilder();
                            System.Drawing.RectangleF rect = sequence.GetBounds2();
                            float sequenceRight = rect.Right;
                            rect = previous.GetBounds();
                            float gapWidth = sequenceRight-rect.Right;
                            float spaceWidth = previous.MeasureSpaceWidth();
                            spaceCount = gapWidth / spaceWidth;
                            if (spaceCount > 0.6000000238418579)
                            {
                                // The count is rounded up only when its fraction exceeds 0.6. For
                                // example, 10/4 = 2.5 gives 2 spaces, while 11/4 = 2.75 gives 3.
                                whole = (int)System.Math.Floor(spaceCount);
                                int count;
                                for (count = spaceCount-whole > 0.6000000238418579 ? whole + 1 : whole, spaceIndex = 0; spaceIndex < count; spaceIndex++) padding.Append(' ');
                            }
                            text.Append(padding.ToString());
                        }
                        previous.SetText(text.ToString());
                        previous.GetBreakpoints().AddRange(breakpoints);
                        if (current != null && previous.GetOwner() != TextPosition.Regular) previous.SetFontSize(current.GetFontSize());
                        breakpoints.Clear();
                        result.Add(previous);
                    }
                    // A shape sequence breaks the run completely, so nothing before it is merged
                    // into the text pieces that follow it.
                    earlier = null;
                    previous = null;
                    result.Add(sequence);
                    text.Length = 0;
                }
            }
            // earlier keeps the piece before previous; the final block uses it to infer the spaces
            // that lead into the last piece.
            if (previous != null) earlier = previous;
            previous = current;
        }
        // The last piece is always emitted. If a run is still open, it receives the accumulated
        // text, then spaces inferred from earlier's position, then its own text.
        if (previous != null)
        {
            if (text.Length != 0 && earlier != null)
            {
                float previousLeft = previous.GetLeft();
                System.Drawing.SizeF size = previous.GetSize();
                trailing = earlier.BuildLeadingSpaces(previousLeft + size.Width, limit, ref offset, breakpoints, left, mode);
                previous.SetText(text.ToString()+ trailing+ previous.GetText());
                previous.GetBreakpoints().AddRange(breakpoints);
            }
            breakpoints.Clear();
            result.Add(previous);
        }
        return result;
    }

    /// <summary>
    /// Works in two passes. The first classifies each gap between neighbouring pieces as wide,
    /// irregular wide, overlap, narrow or narrow jump, keeping running averages that restart
    /// whenever the piece style changes. The second merges texts into runs and emits each run with
    /// the mean narrow gap as its baseline and a mean wide gap as its indent. A wide gap becomes
    /// either an inline ' ' or a separate space piece, and text direction changes always split a
    /// run.
    /// </summary>
    private System.Collections.Generic.List<object> BuildSpacedSegments(System.Collections.Generic.List<object> items)
    {
        TextSegment4 segment;
        int index, wideCount;
        System.Text.StringBuilder text;
        float narrowAverage, wideAverage, wideSum;
        System.Collections.Generic.List<object> result = new System.Collections.Generic.List<object>();
        text = new System.Text.StringBuilder();
        System.Collections.Generic.List<float> gaps = new System.Collections.Generic.List<float>();
        System.Collections.Generic.Dictionary<int, float> wideGaps;
        wideGaps = new System.Collections.Generic.Dictionary<int, float>();
        System.Collections.Generic.Dictionary<int, float> spaceWidths;
        spaceWidths = new System.Collections.Generic.Dictionary<int, float>();
        TextSegment4 next = null;
        int narrowCount, position;
        float narrowSum;
        System.Drawing.RectangleF rect;
        float gap;
        bool touchesStyle, isIrregular;
        float factor, spaceWidth;
        System.Collections.Generic.Dictionary<int, float> overlaps = new System.Collections.Generic.Dictionary<int, float>();
        System.Collections.Generic.Dictionary<int, float> jumps = new System.Collections.Generic.Dictionary<int, float>();
        TextSegment4 rtlBreakSpace, rtlGapSpace, rtlIrregularSpace, breakSpace, gapSpace, irregularSpace, mixedSpace;
        System.Collections.Generic.Dictionary<int, float> irregular = new System.Collections.Generic.Dictionary<int, float>();
        narrowCount = 0;
        wideCount = 0;
        narrowSum = 0f;
        wideSum = 0f;
        narrowAverage = 0f;
        wideAverage = 0f;
        float minWidthGap;
        bool nearJump;
        // Every item here is a TextSegment4; BuildSegments does not send lines with a shape
        // sequence here.
        for (position = 0; position < items.Count - 1; position++)
        {
            // A gap is wide when it reaches factor times the cached space width; factor drops to
            // 0.55 when the piece's text equals one of two fixed StringDecoder2 texts (the first
            // only when next does not start with it).
            factor = 0.6f;
            segment = items[position] as TextSegment4;
            next = items[position + 1] as TextSegment4;
            float textWidth = segment.GetFont().GetTextWidth(segment.GetText());
            rect = next.GetBounds();
            float nextLeft = rect.Left;
            rect = segment.GetBounds();
            gap = nextLeft- rect.Right;
            spaceWidth = GetSegmentWidth(segment);
            if (segment.GetText().Length == 1 && segment.GetText().Equals(StringDecoder2.GetString(1580704052)) && !next.GetText().StartsWith(StringDecoder2.GetString(1580704052)) || segment.GetText().Equals(StringDecoder2.GetString(1580709144))) factor = 0.55f;
            minWidthGap = 0f;
            // With a minimum width set, the gap is also measured from the piece's left edge plus
            // that width, so a piece drawn narrower than its minimum can still count as followed
            // by a wide gap.
            if (!segment.GetMinWidth().Equals(0f))
            {
                rect = next.GetBounds();
                float followingLeft = rect.Left;
                rect = segment.GetBounds();
                minWidthGap=followingLeft-(rect.Left+ segment.GetMinWidth());
            }
            gaps.Add(gap);
            bool isWide = false;
            if (gap >= spaceWidth*factor || minWidthGap >= spaceWidth*factor)
            {
                // A piece that starts with the space-piece text in a font with an empty space
                // glyph does not record a wide gap, even if the gap is large.
                if (!segment.GetText().StartsWith(StringDecoder2.GetString(1580706615)) || !HasEmptySpaceGlyph(segment.GetFont()))
                {
                    isWide = true;
                    wideGaps.Add(gaps.Count - 1, gap);
                    spaceWidths.Add(gaps.Count - 1, spaceWidth);
                    // A wide gap that differs from the running wide average by more than factor
                    // times the space width is marked irregular and restarts the average instead
                    // of joining it.
                    if (wideAverage > 0f && System.Math.Abs(gap-wideAverage) > spaceWidth*factor)
                    {
                        irregular[gaps.Count-1]=gap;
                        wideAverage = wideSum = wideCount = 0;
                    }
                    else
                    {
                        wideSum+=gap;
                        wideCount+=1;
                        wideAverage=wideSum/wideCount;
                    }
                }
            }
            if (!isWide)
            {
                // A gap that goes negative by at least factor times the piece's own text width
                // counts as an overlap and is kept out of the narrow average.
                if (-gap >= factor*textWidth) overlaps.Add(gaps.Count-1, gap);
                else
                {
                    // After the first pair, a narrow gap that differs from the running average by
                    // more than the font size divided by 11 is a jump; the average then restarts
                    // from this gap. For example, at size 11 the limit is 1.
                    if (position > 0 && System.Math.Abs(gap-narrowAverage) > segment.GetFont().GetSize() / 11f)
                    {
                        jumps[gaps.Count-1]=gap;
                        narrowSum=narrowCount=0;
                    }
                    narrowSum+=gap;
                    narrowCount+=1;
                    narrowAverage=narrowSum/narrowCount;
                }
            }
            // The running averages describe one style only; a change of style between the two
            // pieces discards them.
            if (!next.IsSameAs(segment))
            {
                narrowAverage=narrowSum=narrowCount=0;
                wideAverage=wideSum=wideCount=0;
            }
        }
        // The second pass rebuilds the averages from zero; the wide sum now collects each wide gap
        // minus its space width, which is the width beyond a single space.
        narrowCount=wideCount=0;
        narrowSum=wideSum=0f;
        narrowAverage=wideAverage=0f;
        if (items.Count > 0)
        {
            segment = items[0] as TextSegment4;
            // A first piece containing right-to-left text is emitted on its own with zero spacing;
            // any other first piece starts the run text.
            if (BidiText.ContainsRtl(segment.GetText())) AddSegment(segment, segment.GetText(), 0f, 0f, result);
            else text.Append(segment.GetText());
        }
        for (index = 0; index < items.Count - 1; index++)
        {
            if (wideGaps.ContainsKey(index))
            {
                wideSum+=wideGaps[index]-spaceWidths[index];
                wideCount+=1;
            }
            else
            {
                narrowSum+=gaps[index];
                narrowCount+=1;
            }
            segment = items[index] as TextSegment4;
            next = items[index + 1] as TextSegment4;
            narrowAverage = narrowCount == 0 ? 0f : narrowSum/narrowCount;
            wideAverage = wideCount == 0 ? 0f : wideSum/wideCount;
            isIrregular = irregular.ContainsKey(index);
            // True when this gap or the next one is a jump or an overlap that is not also wide;
            // such a gap splits the run without a space piece.
            nearJump = (!wideGaps.ContainsKey(index + 1) && (jumps.ContainsKey(index + 1) || overlaps.ContainsKey(index + 1))) || (!wideGaps.ContainsKey(index) && (jumps.ContainsKey(index) || overlaps.ContainsKey(index)));
            // True when the piece has font flags and a style whose right edge ends no more than 1
            // unit beyond the next piece's left edge; the space pieces built here rebuild their
            // font from the source when it is true.
            touchesStyle = segment.GetFont().GetFlags() != 0 && segment.GetStyle() != null && segment.GetStyle().Bounds().Right - next.GetBounds().Left <= 1f;
            // Both pieces contain right-to-left text: runs are emitted with a zero indent, and
            // wide gaps become space pieces whose indent is the extra width minus the narrow
            // average.
            if (BidiText.ContainsRtl(segment.GetText()) && BidiText.ContainsRtl(next.GetText()))
            {
                if (!next.IsSameAs(segment))
                {
                    if (wideGaps.ContainsKey(index))
                    {
                        AddSegment(segment, text.ToString(), narrowAverage, 0f, result);
                        narrowSum=narrowCount=0;
                        wideSum=wideCount=0;
                        text.Length = 0;
                        rtlBreakSpace = CreateSegment(StringDecoder2.GetString(1580706615), segment, touchesStyle);
                        rtlBreakSpace.SetBaseline(0f);
                        rtlBreakSpace.SetIndent(wideGaps[index]-spaceWidths[index]- narrowAverage);
                        result.Add(rtlBreakSpace);
                    }
                    else
                    {
                        AddSegment(segment, text.ToString(), narrowAverage, 0f, result);
                        narrowSum=narrowCount=0;
                        wideSum=wideCount=0;
                        text.Length = 0;
                    }
                }
                else if (wideGaps.ContainsKey(index) && !isIrregular)
                {
                    AddSegment(segment, text.ToString(), narrowAverage, 0f, result);
                    narrowSum=narrowCount=0;
                    wideSum=wideCount=0;
                    text.Length = 0;
                    rtlGapSpace = CreateSegment(StringDecoder2.GetString(1580706615), segment, touchesStyle);
                    rtlGapSpace.SetBaseline(0f);
                    rtlGapSpace.SetIndent(wideGaps[index]-spaceWidths[index]- narrowAverage);
                    result.Add(rtlGapSpace);
                }
                if (isIrregular && text.Length > 0)
                {
                    AddSegment(segment, text.ToString(), narrowAverage, 0f, result);
                    narrowSum=narrowCount=0;
                    wideSum=wideCount=0;
                    text.Length = 0;
                    rtlIrregularSpace = CreateSegment(StringDecoder2.GetString(1580706615), segment, touchesStyle);
                    rtlIrregularSpace.SetBaseline(0f);
                    rtlIrregularSpace.SetIndent(wideGaps[index]-spaceWidths[index]- narrowAverage);
                    result.Add(rtlIrregularSpace);
                }
                else if (nearJump && text.Length > 0)
                {
                    AddSegment(segment, text.ToString(), narrowAverage, 0f, result);
                    narrowSum = 0f;
                    narrowCount=0;
                    wideSum=wideCount=0;
                    text.Length = 0;
                }
                text.Append(next.GetText());
            }
            else if (!BidiText.ContainsRtl(segment.GetText()) && !BidiText.ContainsRtl(next.GetText()))
            {
                if (!next.IsSameAs(segment))
                {
                    if (wideGaps.ContainsKey(index))
                    {
                        if (HasEmptySpaceGlyph(segment.GetFont()) && !touchesStyle && !isIrregular)
                        {
                            // When wide gaps were counted, twice the narrow average is subtracted
                            // from the run's wide average before it is used as the indent.
                            wideAverage-=wideCount == 0 ? 0f : 2f* narrowAverage;
                            AddSegment(segment, text.ToString()+ StringDecoder2.GetString(1580706615), narrowAverage, wideAverage, result);
                            narrowSum=narrowCount=0;
                            wideSum=wideCount=0;
                            text.Length = 0;
                        }
                        else
                        {
                            // The average extra wide width excludes the current gap, which becomes
                            // its own space piece. For example, extras of 2 and 3 (sum 5, count 2)
                            // with the current extra of 3 give (5-3)/1 = 2, minus 2×0.1 narrow
                            // average = 1.8; a count of 1 gives 0.
                            wideAverage=wideCount == 1 ? 0f : (wideSum- wideGaps[index]+ spaceWidths[index]) / (wideCount - 1)-(wideCount == 0 ? 0f : 2f* narrowAverage);
                            AddSegment(segment, text.ToString(), narrowAverage, wideAverage, result);
                            narrowSum=narrowCount=0;
                            wideSum=wideCount=0;
                            text.Length = 0;
                            breakSpace = CreateSegment(StringDecoder2.GetString(1580706615), segment, touchesStyle);
                            breakSpace.SetBaseline(0f);
                            breakSpace.SetIndent(wideGaps[index]-spaceWidths[index]- narrowAverage);
                            result.Add(breakSpace);
                        }
                    }
                    else
                    {
                        wideAverage-=wideCount == 0 ? 0f : 2f* narrowAverage;
                        AddSegment(segment, text.ToString(), narrowAverage, wideAverage, result);
                        narrowSum=narrowCount=0;
                        wideSum=wideCount=0;
                        text.Length = 0;
                    }
                }
                else if (wideGaps.ContainsKey(index) && !isIrregular)
                {
                    // Same style and a regular wide gap: a literal ' ' is placed inside the text,
                    // so no separate piece is needed.
                    if (HasEmptySpaceGlyph(segment.GetFont()) && !touchesStyle) text.Append(' ');
                    else
                    {
                        wideAverage=wideCount == 1 ? 0f : (wideSum- wideGaps[index]+ spaceWidths[index]) / (wideCount - 1)-(wideCount == 0 ? 0f : 2f* narrowAverage);
                        AddSegment(segment, text.ToString(), narrowAverage, wideAverage, result);
                        narrowSum=narrowCount=0;
                        wideSum=wideCount=0;
                        text.Length = 0;
                        gapSpace = CreateSegment(StringDecoder2.GetString(1580706615), segment, touchesStyle);
                        gapSpace.SetBaseline(0f);
                        gapSpace.SetIndent(wideGaps[index]-spaceWidths[index]- narrowAverage);
                        result.Add(gapSpace);
                    }
                }
                if (isIrregular && text.Length > 0)
                {
                    wideAverage=wideCount == 1 ? 0f : (wideSum- wideGaps[index]+ spaceWidths[index]) / (wideCount - 1)-(wideCount == 0 ? 0f : 2f* narrowAverage);
                    AddSegment(segment, text.ToString(), narrowAverage, wideAverage, result);
                    narrowSum=narrowCount=0;
                    wideSum=wideCount=0;
                    text.Length = 0;
                    irregularSpace = CreateSegment(StringDecoder2.GetString(1580706615), segment, touchesStyle);
                    irregularSpace.SetBaseline(0f);
                    irregularSpace.SetIndent(wideGaps[index]-spaceWidths[index]- narrowAverage);
                    result.Add(irregularSpace);
                }
                else if (nearJump && text.Length > 0)
                {
                    wideAverage-=wideCount == 0 ? 0f : 2f* narrowAverage;
                    AddSegment(segment, text.ToString(), narrowAverage, wideAverage, result);
                    narrowSum = 0f;
                    narrowCount=0;
                    wideSum=wideCount=0;
                    text.Length = 0;
                }
                text.Append(next.GetText());
            }
            else
            {
                if (wideGaps.ContainsKey(index)) wideAverage=wideCount == 1 ? 0f : (wideSum- wideGaps[index]+ spaceWidths[index]) / (wideCount - 1);
                wideAverage-=wideCount == 0 ? 0f : 2f* narrowAverage;
                AddSegment(segment, text.ToString(), narrowAverage, wideAverage, result);
                narrowSum=narrowCount=0;
                wideSum=wideCount=0;
                text.Length = 0;
                if (wideGaps.ContainsKey(index))
                {
                    mixedSpace = CreateSegment(StringDecoder2.GetString(1580706615), segment, touchesStyle);
                    mixedSpace.SetBaseline(0f);
                    mixedSpace.SetIndent(wideGaps[index]-spaceWidths[index]-(!BidiText.ContainsRtl(segment.GetText()) ? narrowAverage : 0f));
                    result.Add(mixedSpace);
                    text.Length = 0;
                }
                text.Append(next.GetText());
            }
        }
        // The caller passes more than one piece, so the loop ran and next is the last piece; any
        // leftover run text is emitted with its style.
        if (text.Length > 0) AddSegment(next, text.ToString(), narrowAverage, wideAverage-(wideCount == 0 ? 0f : 2f* narrowAverage), result);
        // The trailing mark is added after all runs, so it follows the final piece.
        AppendTrailingMark(result);
        return result;
    }

    /// <summary>
    /// Used under alignment 0. An indent before the first piece becomes space pieces. Consecutive
    /// single characters of the same style are merged into runs whose uneven spacing FlushRun
    /// resolves. Wide gaps become space pieces from CreateSpaceSegments, and any other piece keeps
    /// its trailing gap as its baseline.
    /// </summary>
    private System.Collections.Generic.List<object> BuildAlignedSegments(System.Collections.Generic.List<object> items, float left)
    {
        System.Collections.Generic.List<object> result = new System.Collections.Generic.List<object>();
        if (items.Count > 0)
        {
            TextSegment4 first = items[0] as TextSegment4;
            System.Drawing.RectangleF firstBounds;
            firstBounds = first.GetBounds();
            float indent=firstBounds.Left-left;
            if (!indent.Equals(0f))
            {
                foreach (TextSegment4 space in CreateSpaceSegments(null, first, indent, 0f))
                {
                    result.Add(space);
                }
            }
        }
        TextSegment4 current, next;
        float startOffset = 0f;
        TextSegment4 runEnd;
        System.Collections.Generic.List<float> runGaps = new System.Collections.Generic.List<float>();
        int index;
        System.Text.StringBuilder run = new System.Text.StringBuilder();
        float gap;
        runEnd = null;
        System.Drawing.RectangleF rect;
        float offset;
        TextSegment4 single;
        for (index = 0; index < items.Count - 1; index++)
        {
            current = items[index] as TextSegment4;
            next = items[index + 1] as TextSegment4;
            rect = next.GetBounds();
            float nextLeft=rect.Left;
            rect = current.GetBounds();
            // Here the gap is measured from the measured end of the current text, not from its
            // bounds, so a piece drawn wider or narrower than its text still yields the visual
            // gap.
            gap=nextLeft-(rect.Left+current.GetFont().GetTextWidth(current.GetText()));
            float spaceWidth;
            spaceWidth = GetSegmentWidth(current);
            if (index == 0)
            {
                offset = left - current.GetLeft();
                float measuredSpace = current.MeasureSpaceWidth();
                // The offset from the left margin to the first piece is kept only when its ratio
                // to the measured space width passes the tolerance check against 7.1 with 0.05; it
                // is later applied to the first emitted piece.
                if (LayoutMath.WithinTolerance((double)System.Math.Abs(offset / measuredSpace), 7.1, 0.05)) startOffset=offset;
            }
            float baseline;
            // A single character in a following piece that is not the last, whose drawn width is
            // at least twice its minimum width, is emitted on its own with baseline equal to the
            // minimum width minus the character width. For example, 4 - 9 = -5. The index then
            // skips past it.
            if (index < items.Count - 2 && next.GetText().Length == 1 && !(next.GetFont().GetCharWidth(next.GetText()[0]) / next.GetMinWidth() < 2f))
            {
                if (runEnd != null)
                {
                    FlushRun(run, runEnd, runGaps, result);
                    runEnd = null;
                }
                else result.Add(current);
                single = CreateSegment(next.GetText(), next, false);
                single.SetBaseline(next.GetMinWidth()-next.GetFont().GetCharWidth(next.GetText()[0]));
                result.Add(single);
                index+=1;
            }
            else
            {
                // A wide gap needs at least 0.6 space widths; any open run is flushed first, and
                // its last piece's baseline becomes the shift that CreateSpaceSegments divides
                // among its pieces.
                if (gap >= spaceWidth * 0.6f)
                {
                    if (!next.GetText().StartsWith(StringDecoder2.GetString(1580706615)) || !HasEmptySpaceGlyph(current.GetFont()))
                    {
                        baseline = 0f;
                        if (runEnd != null)
                        {
                            System.Collections.Generic.IList<TextSegment4> flushed = FlushRun(run, runEnd, runGaps, result);
                            if (startOffset != 0f)
                            {
                                (result[0] as TextSegment4).SetOpacity(startOffset);
                                startOffset = 0f;
                            }
                            runEnd = null;
                            baseline = flushed[flushed.Count - 1].GetBaseline();
                        }
                        else result.Add(current);
                        System.Collections.Generic.IList<TextSegment4> spaces = CreateSpaceSegments(current, next, gap, baseline);
                        foreach (TextSegment4 space in spaces)
                        {
                            result.Add(space);
                        }
                        continue;
                    }
                }
                // A single-character piece of the same style joins the run; zeros are added for
                // the current piece's inner characters, then the real gap, so gaps[i-1] stays the
                // gap before run[i]. For example, "ab" followed by "c" gives run "abc" and gaps
                // [0, g].
                if (next.GetText().Length == 1)
                {
                    if (!(next.GetText() == StringDecoder2.GetString(1580706615)) || !HasEmptySpaceGlyph(current.GetFont()))
                    {
                        if (next.IsSameAs(current))
                        {
                            if (runEnd == null) run.Append(current.GetText());
                            run.Append(next.GetText());
                            runGaps.AddRange(new float[current.GetText().Length - 1]);
                            runGaps.Add(gap);
                            runEnd = next;
                            continue;
                        }
                    }
                }
                // Otherwise the run ends with this gap and is flushed; a piece that is not in a
                // run keeps the gap as its baseline.
                if (runEnd != null)
                {
                    runGaps.Add(gap);
                    FlushRun(run, runEnd, runGaps, result);
                    runEnd = null;
                }
                else
                {
                    current.SetBaseline(gap);
                    result.Add(current);
                }
            }
        }
        // The last piece is never handled as current inside the loop, so it is added here, either
        // as the end of an open run or on its own.
        if (runEnd != null) FlushRun(run, runEnd, runGaps, result);
        else result.Add(items[items.Count - 1]);
        return result;
    }

    /// <summary>
    /// Does nothing for an empty list or when the layout engine is read-only. If the last piece's
    /// font has an empty space glyph, a StringDecoder2 mark is appended to its text. Otherwise a
    /// one-unit space piece is added after it and its text is replaced by the mark. The list must
    /// end with a text piece.
    /// </summary>
    internal static void AppendTrailingMark(System.Collections.Generic.List<object> segments)
    {
        if (segments.Count == 0 || TextMeasureContext.GetCurrent().GetLayoutEngine().GetReadOnly()) return;
        TextSegment4 last = segments[segments.Count - 1] as TextSegment4;
        if (HasEmptySpaceGlyph(last.GetFont()))
        {
            last.SetText(last.GetText() + StringDecoder2.GetString(1580706482));
            return;
        }
        foreach (TextSegment4 space in CreateSpaceSegments(last, null, 1f, 0f))
        {
            segments.Add(space);
        }
        last = segments[segments.Count - 1] as TextSegment4;
        last.SetText(StringDecoder2.GetString(1580706482));
    }

    /// <summary>
    /// Takes the population mean and deviation of the run's gaps, rounded to 5 decimals. Up to a
    /// deviation of 0.5 the run stays one piece with the mean as its baseline. Above that, the run
    /// splits before each character whose preceding gap exceeds the mean by more than the
    /// deviation, with a space piece at each split. The run and gap list are cleared for reuse, and
    /// only the new pieces are returned.
    /// </summary>
    private static System.Collections.Generic.IList<TextSegment4> FlushRun(System.Text.StringBuilder run, TextSegment4 source, System.Collections.Generic.List<float> gaps, System.Collections.Generic.List<object> output)
    {
        double mean;
        int index;
        TextSegment4 piece;
        System.Collections.Generic.IList<TextSegment4> created = new System.Collections.Generic.List<TextSegment4>();
        mean = 0d;
        double squares = 0d;
        foreach (float gap in gaps)
        {
            mean+=System.Math.Round((double)gap, 5);
            squares+=System.Math.Round((double)gap, 5)*System.Math.Round((double)gap, 5);
        }
        mean/=gaps.Count;
        squares/=gaps.Count;
        double deviation=System.Math.Sqrt(squares-mean*mean);
        if (deviation > 0.5)
        {
            System.Text.StringBuilder part = new System.Text.StringBuilder();
            float sum = 0f;
            TextSegment4 tail;
            int count = 0;
            for (index = 0; index < run.Length; index++)
            {
                // Example: run "abcd" with gaps [0.2, 0.2, 2.0, 0.2] gives mean 0.65 and deviation
                // about 0.78. The 2.0 before "d" splits the run into "abc" with baseline 0.4/3 ≈
                // 0.13, a space piece with baseline 2.0 minus the space width, and "d" with
                // baseline 0.
                if (index > 0 && System.Math.Round((double)gaps[index-1], 5)-mean > deviation)
                {
                    piece = CreateSegment(part.ToString(), source, false);
                    piece.SetBaseline(sum / count);
                    part.Length = 0;
                    output.Add(piece);
                    created.Add(piece);
                    piece = CreateSegment(StringDecoder2.GetString(1580706615), source, false);
                    piece.SetBaseline((float)System.Math.Round((double)gaps[index-1], 5)-GetSegmentWidth(source));
                    output.Add(piece);
                    created.Add(piece);
                    sum = 0f;
                    count = 0;
                }
                part.Append(run[index]);
                // Only gaps inside the current part are averaged; the gap before a part's first
                // character is left out, so a part of one character has baseline 0.
                if (count > 0) sum+=(float)System.Math.Round((double)gaps[index-1], 5);
                count+=1;
            }
            if (part.Length > 0)
            {
                tail = CreateSegment(part.ToString(), source, false);
                tail.SetBaseline(sum / count);
                part.Length = 0;
                output.Add(tail);
                created.Add(tail);
            }
        }
        else
        {
            TextSegment4 whole;
            whole = CreateSegment(run.ToString(), source, false);
            whole.SetBaseline((float)mean);
            output.Add(whole);
            created.Add(whole);
        }
        gaps.Clear();
        run.Length = 0;
        return created;
    }

    /// <summary>
    /// The font that space pieces should use for the given font, taken from the per-context cache
    /// that GetFontMetrics fills.
    /// </summary>
    internal static TextFont GetFallbackFont(TextFont font)
    {
        return GetFontMetrics(font).Key;
    }

    internal static float GetSegmentWidth(TextSegment4 segment)
    {
        return GetSegmentWidth(segment.GetFont());
    }

    /// <summary>
    /// The width of one space for this font, from the same cache entry as GetFallbackFont.
    /// </summary>
    internal static float GetSegmentWidth(TextFont font)
    {
        return GetFontMetrics(font).Value;
    }

    /// <summary>
    /// Computes the entry once per font and context. Under primary alignment, a font with no ' '
    /// entry keeps itself as the font but takes its width from the default font at its size. A font
    /// without an empty space glyph uses the default font for both. Otherwise the font and its own
    /// ' ' width are used.
    /// </summary>
    internal static System.Collections.Generic.KeyValuePair<TextFont, float> GetFontMetrics(TextFont font)
    {
        System.Collections.Generic.Dictionary<TextFont, System.Collections.Generic.KeyValuePair<TextFont, float>> cache = TextMeasureContext.GetCurrent().GetSizeCache();
        System.Collections.Generic.KeyValuePair<TextFont, float> metrics;
        if (cache.TryGetValue(font, out metrics)) return metrics;
        TextFont lookup = font;
        if (lookup.GetFont().fuyw()[' '] == null && TextMeasureContext.GetCurrent().GetLayoutEngine().IsPrimaryAligned()) metrics = new System.Collections.Generic.KeyValuePair<TextFont, float>(font, TextMeasureContext.GetDefaultFont().GetFont().fvak(' ', font.GetSize()));
        else if (!HasEmptySpaceGlyph(font)) metrics = new System.Collections.Generic.KeyValuePair<TextFont, float>(TextMeasureContext.GetDefaultFont(), TextMeasureContext.GetDefaultFont().GetFont().fvak(' ', font.GetSize()));
        else metrics = new System.Collections.Generic.KeyValuePair<TextFont, float>(font, font.GetCharWidth(' '));
        TextMeasureContext.GetCurrent().GetSizeCache().Add(font, metrics);
        return metrics;
    }

    internal static bool HasEmptySpaceGlyph(TextFont font)
    {
        System.Collections.Generic.KeyValuePair<TextFont, float> cached;
        // Once a font is cached, the answer follows the cache: a font that lacked ' ' but was
        // cached as its own fallback under primary alignment then returns true here, even though
        // the table check below would return false.
        if (TextMeasureContext.GetCurrent().GetSizeCache().TryGetValue(font, out cached)) return cached.Key.Equals(font);
        CodeRange range = font.GetFont().fuyw()[' '];
        return range != null && range.GetPriority() == 0;
    }

    /// <summary>
    /// Wraps CreateSegment without restyling and sets both spacing values before adding the new
    /// piece to the output.
    /// </summary>
    private static void AddSegment(TextSegment4 source, string text, float baseline, float indent, System.Collections.Generic.List<object> output)
    {
        TextSegment4 segment = CreateSegment(text, source, false);
        segment.SetBaseline(baseline);
        segment.SetIndent(indent);
        output.Add(segment);
    }

    /// <summary>
    /// Wraps superscript shapes, subscript shapes and base shapes as pieces tagged with their
    /// position, and keeps base shape sequences as they are; other node kinds are dropped. The
    /// final sort fixes the order.
    /// </summary>
    private System.Collections.Generic.List<object> CollectSegments()
    {
        System.Collections.Generic.List<object> segments = new System.Collections.Generic.List<object>();
        if (hasSuperscripts)
        {
            foreach (GridCursor cursor in superscripts)
            {
                ShapeElement3 superShape = cursor.GetCurrent() as ShapeElement3;
                if (superShape != null) segments.Add(new TextSegment4(superShape, TextPosition.Superscript));
            }
        }
        if (hasSubscripts)
        {
            foreach (GridCursor cursor in subscripts)
            {
                ShapeElement3 subShape = cursor.GetCurrent() as ShapeElement3;
                if (subShape != null) segments.Add(new TextSegment4(subShape, TextPosition.Subscript));
            }
        }
        foreach (GridCursor cursor in this)
        {
            ShapeElement3 shape = cursor.GetCurrent() as ShapeElement3;
            if (shape != null) segments.Add(new TextSegment4(shape, TextPosition.Regular));
            else
            {
                ShapeSequence sequence = cursor.GetCurrent() as ShapeSequence;
                if (sequence != null) segments.Add(sequence);
            }
        }
        segments.Sort(SegmentComparer);
        return segments;
    }

    /// <summary>
    /// Returns the style of the first base shape in iteration order, or null when there is no base
    /// shape.
    /// </summary>
    internal TextFont GetLastFont()
    {
        foreach (GridCursor cursor in this)
        {
            ShapeElement3 shape = cursor.GetCurrent() as ShapeElement3;
            if (shape != null)
            {
                TextFont font = shape.GetStyle();
                return font;
            }
        }
        return null;
    }

    /// <summary>
    /// True only when the last superscript ends exactly at the atom's right edge and its bottom
    /// differs from the given value; the edges are compared with exact float equality.
    /// </summary>
    internal bool IsSuperscriptBottomAt(float bottom)
    {
        if (superscripts == null || superscripts.CountElements() == 0) return false;
        System.Drawing.RectangleF last = superscripts[superscripts.CountElements() - 1].GetBounds2();
        float edge = last.Right;
        System.Drawing.RectangleF own = GetBounds2();
        if (!edge.Equals(own.Right)) return false;
        last = superscripts[superscripts.CountElements() - 1].GetBounds2();
        edge = last.Bottom;
        return !edge.Equals(bottom);
    }

    /// <summary>
    /// Collects subscript cursors, then superscript cursors; base elements are not included.
    /// </summary>
    internal SortedItems ToAtomCollection()
    {
        SortedItems items = new SortedItems();
        if (hasSubscripts)
        {
            foreach (GridCursor cursor in subscripts)
            {
                items.Append(cursor);
            }
        }
        if (hasSuperscripts)
        {
            foreach (GridCursor cursor in superscripts)
            {
                items.Append(cursor);
            }
        }
        return items;
    }

    internal override string GetLabel()
    {
        // Without scripts the base label is used as it is; the combined form below, ending in a
        // newline, appears only when scripts are present.
        if (!(hasSubscripts | hasSuperscripts)) return base.GetLabel();
        System.Collections.Generic.List<PathNode2> nodes = new System.Collections.Generic.List<PathNode2>();
        int index;
        for (index = 0; index < GetCount(); index++) nodes.Add(this[index]);
        int subIndex;
        if (hasSubscripts)
        {
            for (subIndex = 0; subIndex < subscripts.GetCount(); subIndex++) nodes.Add(subscripts[subIndex]);
        }
        int superIndex;
        if (hasSuperscripts)
        {
            for (superIndex = 0; superIndex < superscripts.GetCount(); superIndex++) nodes.Add(superscripts[superIndex]);
        }
        // Base and script nodes are sorted together by x, so script text appears at its horizontal
        // place within the label.
        PointSorter.SortByX(nodes);
        System.Text.StringBuilder label = new System.Text.StringBuilder();
        int labelIndex;
        for (labelIndex = 0; labelIndex < nodes.Count; labelIndex++) label.Append(nodes[labelIndex].GetLabel());
        label.Append('\n');
        return label.ToString();
    }

    /// <summary>
    /// Writes the letters and digits of the label into one formatted console line, followed by a
    /// second fixed line.
    /// </summary>
    internal override void Refresh()
    {
        System.Text.StringBuilder letters = new System.Text.StringBuilder();
        string label = GetLabel();
        int index;
        for (index = 0; index < label.Length; index++)
        {
            char character = label[index];
            if (char.IsLetter(character) || char.IsDigit(character)) letters.Append(character);
        }
        System.Console.Out.WriteLine(string.Format(StringDecoder2.GetString(1580690452), letters.ToString()));
        System.Console.Out.WriteLine(StringDecoder2.GetString(1580690488));
    }

    internal override ElementFlags2 GetContext()
    {
        // Zero is the "stale" marker that adds set, so the flags are recomputed only after the
        // element list has changed.
        if ((int)context == 0) ComputeContext();
        return context;
    }

    /// <summary>
    /// With no base elements, the first subscript's location is used, then the first superscript's;
    /// with no elements at all, the method throws. Otherwise base elements that also appear in a
    /// script list are skipped.
    /// </summary>
    internal override System.Drawing.PointF GetLocation()
    {
        if (GetCount() == 0)
        {
            if (hasSubscripts) return subscripts[0].GetLocation();
            if (hasSuperscripts) return superscripts[0].GetLocation();
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580690634));
        }
        int index = 0;
        while (true)
        {
            if (HasSubscripts() && subscripts.ContainsItem(this[index])) index++;
            else if (HasSuperscripts() && superscripts.ContainsItem(this[index])) index++;
            else break;
        }
        return this[index].GetPosition();
    }

    /// <summary>
    /// Both reads of the base location return the same point, so delta is target minus current.
    /// Base elements, both script lists and the cached rectangle all move by delta, which keeps the
    /// bounds valid without a RecalculateBounds call.
    /// </summary>
    internal override void SetLocation(System.Drawing.PointF location)
    {
        System.Drawing.PointF current = base.GetLocation();
        float deltaX=location.X-current.X;
        float targetY=location.Y;
        System.Drawing.PointF again = base.GetLocation();
        System.Drawing.PointF delta = new System.Drawing.PointF(deltaX, targetY-again.Y);
        Translate(delta);
        if (hasSubscripts) subscripts.Translate(delta);
        if (hasSuperscripts) superscripts.Translate(delta);
        bounds.X+=delta.X;
        bounds.Y+=delta.Y;
    }

    internal bool HasSubscripts()
    {
        return hasSubscripts;
    }

    internal bool HasSuperscripts()
    {
        return hasSuperscripts;
    }

    internal string GetSubscriptText()
    {
        // Null until the first AddSubscript call creates the list; after that it returns the
        // list's label even if the list is empty.
        if (subscripts != null) return subscripts.GetLabel();
        return null;
    }

    internal string GetSuperscriptText()
    {
        // Null until the first AddSuperscript call creates the list.
        if (superscripts != null) return superscripts.GetLabel();
        return null;
    }

    /// <summary>
    /// An atom serves as its own container, so callers looking for the enclosing atom stop here.
    /// </summary>
    public override ScriptedAtom GetParentContainer()
    {
        return this;
    }
}
