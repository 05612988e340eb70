/*
 * Lays out a container element that holds child layout elements, measures itself from frame
 * metrics and content size, splits into a head and tail pair at a vertical position, and draws
 * itself and its children onto a canvas. The constructor reads sizing flags, margins and
 * page-break settings from the source. Split walks the children, recursing into child containers,
 * to settle a cut line, then distributes the children between two new elements built through
 * ComponentRegistry. Draw places the owner, pushes a translated group, applies alignment and
 * recurses into the children. Split results carry sizeLocked, so MeasureSize returns the size
 * Split assigned to them.
 */
using System.Drawing;
using System;
using System.Collections.Generic;

internal abstract class LayoutElement2 : LayoutElement3
{
    /// <summary>
    /// Read once from the source. It decides the initial pageScope in the constructor and is
    /// returned by GetAreaKind.
    /// </summary>
    private readonly ValueParser.LayoutDirection direction;

    /// <summary>
    /// Set when the frame's GetBottom is 0. In MeasureSize it selects how the height is computed.
    /// </summary>
    protected bool AutoWidth;

    /// <summary>
    /// Set when the frame's GetLeft is 0. In MeasureSize it selects how the width is computed.
    /// </summary>
    protected bool AutoHeight;

    protected MarginSet Margins;

    /// <summary>
    /// Content extents grow through AccumulateMargins and derived classes. MeasureSize uses them
    /// only on auto-sized axes.
    /// </summary>
    internal float ContentWidth;

    internal float ContentHeight;

    protected IStyleMetrics Frame;

    /// <summary>
    /// Set only on the head and tail built by Split, so MeasureSize returns the size Split assigned
    /// instead of recomputing it.
    /// </summary>
    private bool sizeLocked;

    private UserPreferences pageInfo;

    /// <summary>
    /// Copied to both halves by Split. Unset makes IsContainer report true.
    /// </summary>
    private ValueParser.PageScope pageScope;

    /// <summary>
    /// When ContentArea, Split forces this element whole into the tail once and then sets it to
    /// None. The tail half inherits the value.
    /// </summary>
    private ValueParser.PageScope breakScope;

    internal abstract void Prepare();

    /// <summary>
    /// Order matters: Split and IsOverflowing compare each child with its neighbour by index.
    /// </summary>
    internal List<LayoutElement3> Children = new List<LayoutElement3>();

    /// <summary>
    /// Registers itself with the source first and requires the source to expose IStyleMetrics,
    /// throwing ArgumentException otherwise. A source that is not an ElementModel stops after the
    /// sizing setup, leaving pageScope, breakScope and pageInfo at their defaults.
    /// </summary>
    internal LayoutElement2(LayoutSource source) : base((IPlacementLayout)source)
    {
        source.Owner(this);
        Frame = source as IStyleMetrics;
        if (Frame == null)
        {
            throw new ArgumentException();
        }
        AutoWidth = Frame.GetBottom() == 0f;
        AutoHeight = Frame.GetLeft() == 0f;
        Margins = Frame.GetOrigin();
        direction = source.GetPositionKind();
        ElementModel model = source as ElementModel;
        if (model == null)
        {
            return;
        }
        // Default and Row directions start in ContentArea scope. An EntryLookup attribute further
        // down can still override this.
        if (direction == ValueParser.LayoutDirection.Default || direction == ValueParser.LayoutDirection.Row)
        {
            pageScope = ValueParser.PageScope.ContentArea;
        }
        pageInfo = model.GetAttribute(UserPreferences.SectionName()) as UserPreferences;
        // A matching style child takes precedence over the attribute read just above, replacing
        // pageInfo with one built from its three items. The unboxing casts throw if an item holds
        // another type.
        EmptyStyleElement style = model.GetChildNodes().FindByName(StringTable5.Lookup(-844423190)) as EmptyStyleElement;
        if (style != null)
        {
            pageInfo = new UserPreferences();
            pageInfo.SetBuzOption((ValueParser.PageAreaMode)style.FindItem(StringTable5.Lookup(-844423220)).GetValue());
            pageInfo.SetSecondaryString((string)style.FindItem(StringTable5.Lookup(-845013281)).GetValue());
            pageInfo.SetFlag((bool)style.FindItem(StringTable5.Lookup(-844423365)).GetValue());
        }
        EntryLookup entry = model.GetAttribute(EntryLookup.TypeKey()) as EntryLookup;
        if (entry != null)
        {
            pageScope = entry.PrimaryEntry();
            breakScope = entry.SecondaryEntry();
        }
    }

    /// <summary>
    /// Adds the left and right margins to the width but only the bottom margin to the height.
    /// Calling it twice adds them twice.
    /// </summary>
    protected virtual void AccumulateMargins()
    {
        if (Margins != null)
        {
            ContentWidth += Margins.GetLeft() + Margins.GetRight();
            ContentHeight += Margins.GetBottom();
        }
    }

    /// <summary>
    /// Example: with AutoHeight false, GetLeft 200 and left and right margins of 10 each, the
    /// result is 180. When AutoHeight is set, GetSkew is used instead, or the large constant if
    /// GetSkew is 0.
    /// </summary>
    protected float GetAvailableHeight()
    {
        float num = Margins.GetLeft() + Margins.GetRight();
        return (AutoHeight ? ((Frame.GetSkew() == 0f) ? 4.2949673E+09f : Frame.GetSkew()) : Frame.GetLeft()) - num;
    }

    /// <summary>
    /// Mirrors GetAvailableHeight, using the top and bottom margins, GetScaleY as the auto limit
    /// and GetBottom as the fixed size.
    /// </summary>
    protected float GetAvailableWidth()
    {
        float num = Margins.GetTop() + Margins.GetBottom();
        return (AutoWidth ? ((Frame.GetScaleY() == 0f) ? 4.2949673E+09f : Frame.GetScaleY()) : Frame.GetBottom()) - num;
    }

    /// <summary>
    /// Height is the fixed GetBottom unless AutoWidth is set; then it is ContentHeight when
    /// positive, otherwise 0 for an ElementModel owner or GetScaleX for any other owner. Width is
    /// the fixed GetLeft unless AutoHeight is set; then it is ContentWidth for an Element3 owner,
    /// otherwise the larger of GetRotation and ContentWidth.
    /// </summary>
    protected override SizeF MeasureSize()
    {
        if (sizeLocked)
        {
            return base.MeasureSize();
        }
        float y = ((!AutoWidth) ? Frame.GetBottom() : ((!(GetOwner() is ElementModel)) ? ((ContentHeight > 0f) ? ContentHeight : Frame.GetScaleX()) : ((ContentHeight > 0f) ? ContentHeight : 0f)));
        float width = ((!AutoHeight) ? Frame.GetLeft() : ((!(GetOwner() is Element3)) ? Math.Max(Frame.GetRotation(), ContentWidth) : ContentWidth));
        return new SizeF(width, y);
    }

    internal void AddChild(LayoutElement3 child)
    {
        Children.Add(child);
    }

    internal ValueParser.LayoutDirection GetAreaKind()
    {
        return direction;
    }

    internal UserPreferences GetPageInfo()
    {
        return pageInfo;
    }

    internal void SetPageInfo(UserPreferences value)
    {
        pageInfo = value;
    }

    /// <summary>
    /// True when a later TextNode8 child, whose page info has PageArea mode and its flag set, sits
    /// at the same top and height (within 0.01) as the previous TextNode8. This requires at least
    /// two children and a first TextNode8 without page info. Non-TextNode8 children are skipped
    /// without updating the previous rectangle.
    /// </summary>
    internal bool IsOverflowing()
    {
        if (Children.Count < 2)
        {
            return false;
        }
        TextNode8 node = Children[0] as TextNode8;
        if (node == null || node.GetPageInfo() != null)
        {
            return false;
        }
        RectangleF previous = new RectangleF(node.GetPosition(), node.GetSize());
        for (int i = 1; i < Children.Count; i++)
        {
            node = Children[i] as TextNode8;
            if (node == null)
            {
                continue;
            }
            RectangleF current = new RectangleF(node.GetPosition(), node.GetSize());
            if (node.GetPageInfo() != null && node.GetPageInfo().GetBuzOption() == ValueParser.PageAreaMode.PageArea && node.GetPageInfo().GetFlag() && Math.Abs(current.Top - previous.Top) < 0.01f && Math.Abs(current.Height - previous.Height) < 0.01f)
            {
                return true;
            }
            previous = current;
        }
        return false;
    }

    /// <summary>
    /// Top-level entry point. It starts at depth 0, which lets the distribution pass force a child
    /// into an otherwise empty head.
    /// </summary>
    internal override LayoutElement3[] Split(float position, DescriptorProvider widowRule)
    {
        return Split(position, widowRule, 0);
    }

    /// <summary>
    /// Splits at position, measured within this element, into a head holding what fits above the
    /// cut and a tail holding the rest shifted up. The first phase settles the cut line and the
    /// second distributes the children.
    /// </summary>
    internal override LayoutElement3[] Split(float position, DescriptorProvider widowRule, int depth)
    {
        bool overflowing = IsOverflowing();
        SizeF size = GetSize();
        // Returns null when less than 0.01 remains below position and no overflow is found.
        // Example: height 300 and position 299.995 leave 0.005, so nothing is split.
        if (size.Height - position <= 0.01f && !overflowing)
        {
            return null;
        }
        float cut = position;
        UserPreferences breakInfo = null;
        bool settled = false;
        // Maps a child index to the parts chosen for that child. An entry of {null, item} means
        // the child moves whole to the tail.
        Dictionary<int, LayoutElement3[]> splits = new Dictionary<int, LayoutElement3[]>();
        // Each pass either accepts the cut or lowers it and rescans. The loop also stops once cut
        // reaches 0.
        while (cut > 0f && !settled)
        {
            settled = true;
            for (int i = 0; i < Children.Count; i++)
            {
                LayoutElement3 item = Children[i];
                if (item.IsHidden())
                {
                    continue;
                }
                RectangleF bounds = new RectangleF(item.GetPosition(), item.GetSize());
                LayoutElement2 child = item as LayoutElement2;
                // A child above the cut whose page info is not yet enabled can request a break at
                // its top. Enabling that page info stops the same child from breaking again on a
                // later split.
                if (bounds.Top < cut && child != null && child.GetPageInfo() != null && !child.GetPageInfo().GetEnabled())
                {
                    if (!string.IsNullOrEmpty(child.GetPageInfo().GetSecondaryString()) && child.GetPageInfo().GetBuzOption() == ValueParser.PageAreaMode.PageArea && child.GetPageInfo().GetFlag())
                    {
                        // When the break names something other than widowRule, with or without the
                        // looked-up prefix, the flag is kept. When it matches, control falls to
                        // the next test, which breaks but clears the flag.
                        if (child.GetPageInfo().GetSecondaryString() != StringTable5.Lookup(-844751025) + widowRule.GetName() && child.GetPageInfo().GetSecondaryString() != widowRule.GetName())
                        {
                            // When the element is overflowing, the cut stays where it is and only
                            // the break info is recorded.
                            if (!overflowing)
                            {
                                cut = bounds.Top;
                            }
                            breakInfo = child.GetPageInfo();
                            child.GetPageInfo().SetEnabled(true);
                            // Leaves the for loop with settled still true, so the while loop ends
                            // with this cut.
                            break;
                        }
                    }
                    if (child.GetPageInfo().GetBuzOption() == ValueParser.PageAreaMode.PageArea && child.GetPageInfo().GetFlag())
                    {
                        if (!overflowing)
                        {
                            cut = bounds.Top;
                        }
                        breakInfo = child.GetPageInfo();
                        breakInfo.SetFlag(false);
                        child.GetPageInfo().SetEnabled(true);
                        break;
                    }
                }
                // This check uses the original position, not cut. A child is forced into the tail
                // only if it or the next child straddles position, or if it is the last child.
                if (child != null && child.breakScope == ValueParser.PageScope.ContentArea)
                {
                    if (i + 1 < Children.Count)
                    {
                        if (!(bounds.Top < position) || !(bounds.Bottom > position + 0.01f))
                        {
                            RectangleF next = new RectangleF(Children[i + 1].GetPosition(), Children[i + 1].GetSize());
                            if (!(next.Top < position) || !(next.Bottom > position + 0.01f))
                            {
                                continue;
                            }
                        }
                    }
                    // Setting cut to 0 ends the while loop after this pass. Resetting breakScope
                    // makes the forcing happen only once.
                    splits[i] = new LayoutElement3[2] { null, item };
                    cut = 0f;
                    child.breakScope = ValueParser.PageScope.None;
                }
                else if (bounds.Top < cut && bounds.Bottom > cut + 0.01f)
                {
                    // A child crossing the cut is split recursively if it is a container, with the
                    // cut converted to the child's own coordinates; cut then moves to the bottom
                    // of the returned head part. Example: a child at y 400 with cut 500 and a head
                    // part 80 high gives cut 480.
                    if (item.IsContainer())
                    {
                        LayoutElement3[] parts = item.Split(cut - item.GetPosition().Y, widowRule, depth + 1);
                        if (parts != null)
                        {
                            splits[i] = parts;
                            cut = item.GetPosition().Y + parts[0].GetSize().Height;
                            continue;
                        }
                    }
                    // For a child that cannot be split, the cut drops to its top and the children
                    // are rescanned, because a lower cut can make earlier children straddle it.
                    // Example: cut 500 and a child spanning 450 to 550 give cut 450.
                    cut = bounds.Top;
                    settled = false;
                    break;
                }
            }
        }
        // Both halves are fresh engines for the same owner. Only the tail keeps breakScope, so a
        // forced break can still apply to its next split.
        LayoutElement2 head = ComponentRegistry.GetInstance().CreateLayoutEngine((LayoutSource)GetOwner());
        head.pageScope = pageScope;
        LayoutElement2 tail = ComponentRegistry.GetInstance().CreateLayoutEngine((LayoutSource)GetOwner());
        tail.pageScope = pageScope;
        tail.breakScope = breakScope;
        for (int k = 0; k < Children.Count; k++)
        {
            LayoutElement3 item = Children[k];
            if (item.IsHidden())
            {
                continue;
            }
            RectangleF bounds = new RectangleF(item.GetPosition(), item.GetSize());
            // Children still crossing the final cut take their recorded parts, or stay whole in
            // the head when no parts were recorded.
            if (bounds.Top < cut && bounds.Bottom > cut + 0.01f)
            {
                if (splits.ContainsKey(k))
                {
                    LayoutElement3[] parts = splits[k];
                    if (parts != null && parts.Length != 0)
                    {
                        head.AddChild(parts[0]);
                        if (parts.Length > 1)
                        {
                            tail.AddChild(parts[1]);
                        }
                    }
                }
                else
                {
                    head.AddChild(item);
                }
            }
            else if (splits.ContainsKey(k))
            {
                // Covers recorded splits whose child no longer crosses the cut, including forced
                // {null, item} entries. A missing or zero-height head part is dropped.
                LayoutElement3[] parts = splits[k];
                if (parts != null && parts.Length != 0)
                {
                    if (parts[0] != null && parts[0].GetSize().Height != 0f)
                    {
                        head.AddChild(parts[0]);
                    }
                    if (parts.Length > 1)
                    {
                        tail.AddChild(parts[1]);
                    }
                }
            }
            else if (bounds.Top < cut)
            {
                head.AddChild(item);
                // With overflow, the cut follows each head child's top, so later children and the
                // head height are judged against that lower line.
                if (overflowing)
                {
                    cut = bounds.Top;
                }
            }
            else if (depth == 0 && head.Children.Count == 0)
            {
                // At depth 0, the first visible child that would go to the tail goes to the head
                // instead, so the top-level head is not empty.
                head.AddChild(item);
            }
            else
            {
                // Tail children are shifted up by cut so their positions start at the tail's top.
                // A child whose top equals cut exactly lands here.
                item.SetPosition(new PointF(item.GetPosition().X, item.GetPosition().Y - cut));
                tail.AddChild(item);
            }
        }
        head.SetPosition(GetPosition());
        float headHeight = cut;
        // A cut of 0 gives no height, so the head takes the lowest child bottom instead.
        if (head.Children.Count != 0 && cut.Equals(0f))
        {
            float bottom = 0f;
            foreach (LayoutElement3 part in head.Children)
            {
                bottom = Math.Max(bottom, part.GetPosition().Y + part.GetSize().Height);
            }
            headHeight = bottom;
        }
        head.SetSize(new SizeF(GetSize().Width, headHeight));
        head.sizeLocked = true;
        float tailHeight = 0f;
        // ColumnLayout tails get 0 here, so their height comes only from this element's height
        // minus the head height.
        if (!(this is ColumnLayout))
        {
            foreach (LayoutElement3 part in tail.Children)
            {
                tailHeight += part.GetSize().Height;
            }
        }
        tail.SetPosition(new PointF(GetPosition().X, tail.Children.Count == 0 ? 0f : (Margins != null ? Margins.GetTop() : 0f)));
        // Example: height 800, head height 500 and tail children summing 200 give max(800, 200) -
        // 500 = 300.
        tail.SetSize(new SizeF(GetSize().Width, Math.Max(GetSize().Height, tailHeight) - headHeight));
        tail.sizeLocked = true;
        // The break info that moved the cut travels with the tail.
        tail.SetPageInfo(breakInfo);
        return new LayoutElement3[2] { head, tail };
    }

    internal void Accept(LayoutCursor result)
    {
        result.AddEntry(this);
    }

    internal void ResetLayout()
    {
    }

    /// <summary>
    /// Unset scope always counts as a container. Otherwise only a TopBottom ElementModel owner with
    /// at least one container child qualifies, and that check recurses.
    /// </summary>
    internal override bool IsContainer()
    {
        if (pageScope == ValueParser.PageScope.Unset)
        {
            return true;
        }
        ElementModel model = GetOwner() as ElementModel;
        if (model == null || model.Geometry() != ValueParser.LayoutDirection.TopBottom)
        {
            return false;
        }
        foreach (LayoutElement3 child in Children)
        {
            if (child.IsContainer())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A null node counts as contained, so an owner without placed children sets both resize flags
    /// in Draw.
    /// </summary>
    private bool ContainsOwner(ConfigNode2 node)
    {
        if (node == null)
        {
            return true;
        }
        foreach (LayoutElement3 child in Children)
        {
            if (child.GetOwner().Equals(node))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the owner's first child node that implements IPlacementLayout, or null if there is
    /// none. The owner must be a BaseElement2 or the cast throws.
    /// </summary>
    private ConfigNode2 FindFirstPlaced()
    {
        BaseElement2 owner = (BaseElement2)GetOwner();
        if (owner.GetChildNodes().GetCount() == 0)
        {
            return null;
        }
        foreach (ChildNode5 node in owner.GetChildNodes().GetItems())
        {
            if (node is IPlacementLayout)
            {
                return (ConfigNode2)(object)node;
            }
        }
        return null;
    }

    /// <summary>
    /// Same as FindFirstPlaced, but scans from the last child backwards.
    /// </summary>
    private ConfigNode2 FindLastPlaced()
    {
        BaseElement2 owner = (BaseElement2)GetOwner();
        if (owner.GetChildNodes().GetCount() == 0)
        {
            return null;
        }
        for (int i = owner.GetChildNodes().GetCount() - 1; i >= 0; i--)
        {
            if (owner.GetChildNodes().GetItems()[i] is IPlacementLayout)
            {
                return (ConfigNode2)(object)owner.GetChildNodes().GetItems()[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Content size is the far corner of the visible children plus all four margins. The owner is
    /// placed with resize flags telling whether this element holds its first and/or last placed
    /// child. The element may then move to a named anchor; it pushes a group translated to its
    /// position, aligns the content and draws the children.
    /// </summary>
    internal void Draw(Canvas2 canvas, SizeF size)
    {
        float width = 0f;
        float height = 0f;
        foreach (LayoutElement3 item in Children)
        {
            if (item.IsHidden())
            {
                continue;
            }
            width = Math.Max(width, item.GetPosition().X + item.GetSize().Width);
            height = Math.Max(height, item.GetPosition().Y + item.GetSize().Height);
        }
        SizeF content = new SizeF(width, height);
        if (Margins != null)
        {
            content.Width += Margins.GetLeft() + Margins.GetRight();
            content.Height += Margins.GetTop() + Margins.GetBottom();
        }
        ResizeFlags flags = ResizeFlags.None;
        if (ContainsOwner(FindFirstPlaced()))
        {
            flags |= ResizeFlags.First;
        }
        if (ContainsOwner(FindLastPlaced()))
        {
            flags |= ResizeFlags.Last;
        }
        try
        {
            canvas.SetResizeFlags(flags);
            float areaWidth = GetCachedSize().Width > 0f ? GetCachedSize().Width : GetSize().Width;
            SizeF area = new SizeF(areaWidth, Math.Max(GetSize().Height, GetCachedSize().Height));
            // Only None or a single flag picks a tailored area; any other combination keeps the
            // default built from the cached and current sizes. Example: First with content height
            // 120 and a top margin of 8 gives height 128.
            switch (flags)
            {
                case ResizeFlags.None:
                    area = new SizeF(GetSize().Width, height);
                    break;
                case ResizeFlags.First:
                    area = new SizeF(GetSize().Width, height + (Margins != null ? Margins.GetTop() : 0f));
                    break;
                case ResizeFlags.Last:
                    area = new SizeF(GetSize().Width, height + (Margins != null ? Margins.GetBottom() : 0f));
                    break;
            }
            GetOwner().Place(canvas, GetPosition(), area);
        }
        finally
        {
            // Restores All even if placing throws.
            canvas.SetResizeFlags(ResizeFlags.All);
        }
        LayoutMetrics anchor = null;
        // ContentArea page info anchors this element to a named metrics element. The new position
        // is taken relative to an origin picked from the canvas groups.
        if (GetPageInfo() != null && GetPageInfo().GetBuzOption() == ValueParser.PageAreaMode.ContentArea)
        {
            anchor = FindMetrics(GetPageInfo().GetSecondaryString(), GetOwner());
        }
        if (anchor != null)
        {
            PointF target = new PointF(anchor.ComputeAscent(), anchor.ComputeDescent());
            PointF origin = FindNearestOrigin(canvas, target);
            SetPosition(new PointF(anchor.ComputeAscent() - origin.X, anchor.ComputeDescent() - origin.Y));
        }
        GroupElement2 group = new GroupElement2();
        group.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, GetPosition().X, GetPosition().Y));
        canvas.PushGroup(group);
        // Alignment applies only when the measured size differs from the content size and the
        // content is smaller than the cached size; other alignments leave it in place. Example:
        // cached height 200, content height 150 and Middle alignment shift the group down 25.
        if (GetSize() != content)
        {
            StyleProvider style = ((ChildNode5)GetOwner()).FindProperty(StyleProvider.GetCategoryName()) as StyleProvider;
            if (style != null)
            {
                if (content.Height < GetCachedSize().Height)
                {
                    ValueParser.VerticalAlignment2 vertical = style.GetStylePen();
                    if (vertical == ValueParser.VerticalAlignment2.Bottom)
                    {
                        group.GetTransform().Translate(0f, GetCachedSize().Height - content.Height);
                    }
                    else if (vertical == ValueParser.VerticalAlignment2.Middle)
                    {
                        group.GetTransform().Translate(0f, (GetCachedSize().Height - content.Height) / 2f);
                    }
                }
                if (content.Width < GetCachedSize().Width)
                {
                    switch (style.GetStyleBrush())
                    {
                        case ValueParser.TextAlignment2.Center:
                            group.GetTransform().Translate((GetCachedSize().Width - content.Width) / 2f, 0f);
                            break;
                        case ValueParser.TextAlignment2.Right:
                            group.GetTransform().Translate(GetCachedSize().Width - content.Width, 0f);
                            break;
                    }
                }
            }
        }
        foreach (LayoutElement3 item in Children)
        {
            if (item.IsHidden())
            {
                continue;
            }
            InlineElement inline = item as InlineElement;
            if (inline != null)
            {
                // Inline children place their owner at zero size first, then draw their content
                // inside a nested group offset by the inline position.
                inline.GetOwner().Place(canvas, new PointF(0f, 0f), new SizeF(0f, 0f));
                GroupElement2 inner = new GroupElement2();
                inner.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, inline.GetPosition().X, inline.GetPosition().Y));
                canvas.PushGroup(inner);
                inline.GetContent().Draw(canvas, size);
                canvas.PopGroup();
            }
            else
            {
                LayoutElement2 child = item as LayoutElement2;
                if (child != null)
                {
                    child.Draw(canvas, size);
                }
                else
                {
                    item.GetOwner().Place(canvas, item.GetPosition(), item.GetSize());
                }
            }
        }
        // Pops the group pushed before alignment, so every push has a matching pop.
        canvas.PopGroup();
    }

    private LayoutMetrics FindMetrics(string name, IPlacementLayout owner)
    {
        // Normalises the name with two replacements before the lookup. Returns null when the owner
        // is not an ElementModel or the entry is not LayoutMetrics.
        string key = name.Replace(StringTable5.Lookup(-843619411), StringTable5.Lookup(-844754872)).Replace(StringTable5.Lookup(-844758521), string.Empty);
        ElementModel model = owner as ElementModel;
        LayoutMetrics result = null;
        if (model != null)
        {
            result = model.GetNamedElements().Get(key) as LayoutMetrics;
        }
        return result;
    }

    /// <summary>
    /// Keeps a group offset only if it is at least the current pick on both axes and at most the
    /// target on both, so the result depends on group order. Example: for target (50, 50), offsets
    /// (10, 40) then (30, 20) keep (10, 40), because 20 is less than 40.
    /// </summary>
    private PointF FindNearestOrigin(Canvas2 canvas, PointF target)
    {
        PointF nearest = new PointF(0f, 0f);
        foreach (GroupElement2 group in canvas.GetGroups())
        {
            if (group.GetTransform() == null)
            {
                continue;
            }
            float x = group.GetTransform().GetOffsetX();
            float y = group.GetTransform().GetOffsetY();
            if (x >= nearest.X && y >= nearest.Y && x <= target.X && y <= target.Y)
            {
                nearest.X = x;
                nearest.Y = y;
            }
        }
        return nearest;
    }
}
