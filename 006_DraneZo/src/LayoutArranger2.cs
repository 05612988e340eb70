/*
 * Lays out a node by dispatching on its runtime type, with its own paths for compound blocks and
 * plain block elements, and the helpers those paths share. A compound block is laid out, sized,
 * fitted to its aspect bounds and then clamped against the remaining extent, which may leave a
 * continuation marker. A block element may first be measured in trial layouts against gap spans,
 * then laid out for real and moved to the bounds computed for it. Other helpers split a child list
 * at an allowed break and drop positioned descendants of the removed part from the floater lists,
 * resolve relative offsets, share leftover space between two side values, and fit two dimensions
 * between their minimum and maximum bounds while keeping their ratio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal static partial class LayoutArranger2
{
    private static readonly CssPrimitiveValue DefaultValue = ValueCatalog.Palette.BaseValue;

    /// <summary>
    /// Type checks run in this order and the first match wins, so a node matching more than one
    /// type always takes the earliest branch. A node matching none throws NotImplementedException.
    /// </summary>
    public static RenderContext3 ArrangeElement(TextLayoutEngine3 a, IPropertySet b, CssValue c, TreeNode7 d, IPropertySet e, bool f, System.Collections.Generic.List<SpriteDecorator> g, System.Collections.Generic.List<SpriteDecorator> h, System.Collections.Generic.List<SpriteDecorator> i, System.Collections.Generic.List<CssValue> j)
    {
        if (b is FlowContainer2)
        {
            return LineLayout.ArrangeFlow(a, (FlowContainer2)b, c, d, e, f, g, h, i);            
        }
        else if (b is Element8)
        {
            return ArrangeBlock(a, (Element8)b, c, d, e, f, g, h, i, j);            
        }
        else if (b is BlockNode)
        {
            // A compound block gets the parent as its container and `c` as a float for the extent
            // it may fill. The tuple holds the arranged node and the continuation marker that
            // ClampToViewport produced, which may be null.
            System.Tuple<IPropertySet, TreeNode7> q = ArrangeCompound(a, (BlockNode)b, e, d, (float)c, f, g, i, h);
            IPropertySet t = q.Item1;
            // Item1 and Item2 of the computed bounds become the node's horizontal and vertical
            // position.
            var z = LayoutArranger.GetBounds(a, t, e, false);
            t.Horizontal(z.Item1);
            t.Vertical(z.Item2);
            // This path builds its result with an empty source reference, a fresh empty route list
            // in place of `j`, and the flag false.
            SourceReference ee = new SourceReference(ValueCatalog.Palette.EmptySource, null);
            j = new List<CssValue>();
            return new RenderContext3(t, q.Item2, ee, j, false);            
        }
        else if (b is IEventSource)
        {
            return FlowLayoutEngine.Arrange(a, (IEventSource)b, c, d, e, f, g, h, i, j);            
        }
        else if (b is IFinalMarker)
        {
            return LayoutEngine2.Create(a, (IFinalMarker)b, c, d, e, f, g, h, i, j);            
        }            
        throw new NotImplementedException(StringDecoder2.GetString(1580288375));        
    }
    
    /// <summary>
    /// Clamps `b` against the extent `c`, using the weight of `d` when `d` is a WeightedNode and 0
    /// otherwise. It returns `b` with a marker: a hidden node when `b` starts at or past `c`, a
    /// WeightedNode carrying the cut-off position when `b` is split, or null when nothing needs
    /// resuming.
    /// </summary>
    internal static System.Tuple<IPropertySet, TreeNode7> ClampToViewport(TextLayoutEngine3 a, IPropertySet b, float c, TreeNode7 d, IPropertySet e, bool f)
    {
        var bq = d as WeightedNode;
        
        var b0 = 0f;
        if (bq != null)
        {
            b0 = bq.GetWeight();
        }
        
        ((ILayoutState)b).SetMinWidth((float)b.Host());
        ((ILayoutState)b).SetMaxWidth(b0);
        
        TreeNode7 be = null;
        // The node begins at or after the limit, so none of it fits here. A dirty engine resets
        // Host to 0, and the marker is `d` itself when given (otherwise a new level-0 node),
        // flagged hidden.
        if (b.Gap() >= (CssValue)c)
        {
            if (a.GetIsDirty())
            {                
                b.Host((CssValue)0);                
            }
            
            be = d ?? new TreeNode7(d?.GetLevel() ?? 0);
            be.SetIsHidden(true);            
        }
        else
        {
            // This is the overshoot past the limit once the carried weight is taken off. For
            // example, Gap 10, Host 95, weight 0 and `c` 100 give 5. An infinite `c` never counts
            // as overshooting.
            var bj = b.Gap() + b.Host() - (CssValue)b0 - (CssValue)c;
            if (bj > (CssValue)0 && c < float.PositiveInfinity)
            {
                // An overshoot under 0.75 is absorbed by shrinking Host so the node ends exactly
                // at `c`. For example, Gap 10, Host 90.5 and `c` 100 give 0.5, and Host becomes
                // 100 − 10 + 0 = 90.
                if (bj < (CssValue)0.75f)
                {
                    b.Host((CssValue)c - b.Gap() + (CssValue)b0);
                }
                else if (a.GetIsDirty() | f || (b.Velocity2() + a.GetWidthLimit()) > (CssValue)a.GetSpacing().GetVertical() || e.IsLooping() || Accessors.GetValue(e.Style().GetVerticalAlign()).Key.Equals(Config2.ActionKeys.ActionKey008))
                {
                    // The node keeps only the room left between its Gap and the limit. The marker
                    // records the carried weight plus that room, so the next pass knows where to
                    // resume.
                    var bt = (CssValue)c - b.Gap();
                    be = new WeightedNode(d?.GetLevel() ?? 0, null, (float)((CssValue)b0 + bt));
                    b.Host(bt);
                    be.SetIsFinal(a.GetIsDirty());                    
                }
                else if (b is IPrintable)
                {
                    // A printable node that overshoots but is not cut is hidden whole. Any other
                    // overshooting node keeps its Host and gets a null marker.
                    be = d ?? new TreeNode7(0);
                    be.SetIsHidden(true);                    
                }                
            }
            else
            {
                // With no overshoot, or an unbounded limit, the weight already used by an earlier
                // part is taken off Host.
                b.Host(b.Host() - (CssValue)b0);                
            }            
        }
        
        return System.Tuple.Create<IPropertySet, TreeNode7>(b, be);        
    }
    
    /// <summary>
    /// Lays out the BlockNode returned by `b.Next()` with its own matrix. It then sizes it by one
    /// of two routes depending on whether width and height are both inherit, and finally clamps it
    /// against `e`.
    /// </summary>
    public static System.Tuple<IPropertySet, TreeNode7> ArrangeCompound(TextLayoutEngine3 a, BlockNode b, IPropertySet c, TreeNode7 d, float e, bool f, System.Collections.Generic.List<SpriteDecorator> g, System.Collections.Generic.List<SpriteDecorator> h, System.Collections.Generic.List<SpriteDecorator> i)
    {
        BlockNode j = (BlockNode)b.Next();
        j.GetMatrix().Layout(a, j, d, e, c, f, g, h, i);
        if (j.Style().GetWidth().IsInherit() && j.Style().GetHeight().IsInherit())
        {
            // Acceleration and Friction are saved before Reposition, because Reposition's spacing
            // pass may rewrite the Tint start and end.
            System.Tuple<CssValue, CssValue> s = System.Tuple.Create<CssValue, CssValue>(j.Acceleration(), j.Friction());
            Reposition(j, c, a.GetSpacing());
            FlowLayout2.ClampSize(j, a.GetSpacing());
            FitToAspect(j);
            // After the aspect fit changes the size, Tint start and end go back to the saved
            // values so that the second AlignSpacing works them out again for the final size.
            j.Tint(new ValueRecord3(j.Tint()) { Start = s.Item1, End = s.Item2 });
            AlignSpacing(j, c);            
        }
        else
        {
            // When an explicit width or height is given, PlaceBlock and FitSize are used instead
            // of the flex and aspect steps.
            PlaceBlock(j, c, a.GetSpacing());
            FlowLayout2.FitSize(j, a.GetSpacing());            
        }
        
        return ClampToViewport(a, j, e, d, c, f);        
    }
    
    public static RenderContext3 ArrangeChildren(TextLayoutEngine3 a, IContentWriter b, CssValue c, TreeNode7 d, bool e, System.Collections.Generic.List<SpriteDecorator> f, System.Collections.Generic.List<SpriteDecorator> g, System.Collections.Generic.List<SpriteDecorator> h)
    {
        // The overload without a route list forwards null for it.
        return                 ArrangeChildren(a, b, c, d, e, f, g, h, null);        
    }
    
    /// <summary>
    /// Returns true only when the Contained flag is set and every child that is not split is an
    /// IRangeSettings with no explicit position. Null returns false, and a flagged node with no
    /// children returns true.
    /// </summary>
    private static bool IsContainedBlock(IPropertySet a)
    {
        if (a == null || !a.Vector2Value().HasFlag(ElementNode5.StyleKeys.Contained))
        {
            return false;            
        }
        
        foreach (IPropertySet l in a.Extent())
        {
            if (l.IsSplit())
            {
                continue;                
            }
            
            if (!(l is IRangeSettings) || !FlowLayout2.HasNoExplicitPosition(l))
            {
                return false;                
            }            
        }
        
        return true;        
    }
    
    /// <summary>
    /// Applies relative offsets to `a`, then walks down through wrapper and range children. Every
    /// level resolves against the same `b`, and new wrappers are collected in `c`.
    /// </summary>
    private static void ApplyRelativeOffsets(IPropertySet a, IPropertySet b, List<SpriteDecorator> c)
    {
        if (a.Style().GetPosition() == DisplayKind.Relative)
        {
            // The general offsets are applied first, using the Front and Host of `b`.
            FilterLengthExtensions.ApplyOffsets(a, System.Tuple.Create<CssValue, CssValue>(b.Front(), b.Host()));
            var d = default(CssValue);
            var e = a.Center();
            // When both Center and Weight2 are set, the alignment of `b` decides: value 0 takes
            // Center, anything else takes Weight2 negated. When only one is set, that one is used,
            // and when neither is set the shift is 0.
            if (!e.IsInherit() && !a.Weight2().IsInherit())
            {
                if ((byte)b.Style().GetAlignment() == 0)
                {
                    d = a.Center();                        
                }
                else
                {
                    d = (CssValue)(-(float)a.Weight2());                        
                }                
            }
            else
            {
                e = a.Center();
                if (!e.IsInherit())
                {
                    d = a.Center();                        
                }
                else
                {
                    e = a.Weight2();
                    if (!e.IsInherit())
                    {
                        d = (CssValue)(-(float)a.Weight2());                            
                    }
                    else
                    {
                        d = (CssValue)0;                            
                    }                        
                }                
            }
            
            var f = default(CssValue);
            // The vertical shift is Top when set, otherwise the negated Padding when a bottom
            // style is set, otherwise 0.
            e = a.Top();
            if (!e.IsInherit())
            {
                f = a.Top();                
            }
            else
            {
                e = a.Style().GetBottom();
                if (!e.IsInherit())
                {
                    f = (CssValue)(-(float)a.Padding());                    
                }
                else
                {
                    f = (CssValue)0;                    
                }                
            }
            
            a.Translate((float)d, (float)f);            
        }
        
        if (a is CommentWrapper || a is IRangeSettings)
        {
            // Extent() is read again on every pass because an entry may be replaced inside the
            // loop.
            for (int l = 0; l < a.Extent().Count; l++)
            {
                var m = a.Extent()[l];
                // A relative child with a top or bottom set is replaced in place by its wrapper,
                // and the wrapper is added to `c`. A child that is already a SpriteDecorator is
                // left alone.
                if (!(m is SpriteDecorator) && m.Style().GetPosition() == DisplayKind.Relative)
                {
                    var n = m.Style().GetTop();
                    if (n.IsInherit())
                    {
                        n = m.Style().GetBottom();
                    }
                    
                    if (!n.IsInherit())
                    {
                        a.Extent()[l] = m = ObjectWrapperFactory.CreateWrapper(m);
                        c.Add(m as SpriteDecorator);                            
                    }                    
                }
                
                // The recursion gets the possibly wrapped child but the original `b`.
                ApplyRelativeOffsets(m, b, c);                
            }            
        }        
    }
    
    /// <summary>
    /// Returns the first label part of `b` when it differs from the second label part of `a`, and
    /// null when they match.
    /// </summary>
    private static string GetDistinctLabel(IPropertySet a, IPropertySet b)
    {
        var d = a.Label().Item2;
        var e = b.Label().Item1;
        if (d != e)
        {
            return e;            
        }
        
        return null;        
    }
    
    /// <summary>
    /// Combines the break-after values down the last-child chain of `a` with the break-before
    /// values down the first-child chain of `b`. A node's value is taken only while the node
    /// reports IsAnimated, and the walk goes deeper only through content writers that have
    /// children. When the engine has glyphs, AvoidPage is returned at once.
    /// </summary>
    private static BreakType ResolveBreak(IPropertySet a, IPropertySet b, TextLayoutEngine3 c)
    {
        if (c.HasGlyphs())
        {
            return BreakType.AvoidPage;            
        }
        
        List<BreakType> d = new List<BreakType>();
        for (var l = a; l != null && l.IsAnimated(); l = l.Extent()[l.Extent().Count - 1])
        {
            d.Add(l.Style().GetBreakAfter());
            if (!(l is IContentWriter) || l.Extent().Count <= 0)
            {
                break;                
            }            
        }
        
        // The reversal puts the deepest break-after value first, ahead of the outer values of `a`,
        // and the break-before values of `b` follow.
        d.Reverse();
        for (var m = b; m != null && m.IsAnimated(); m = m.Extent()[0])
        {
            d.Add(m.Style().GetBreakBefore());
            if (!(m is IContentWriter) || m.Extent().Count <= 0)
            {
                break;                
            }            
        }
        
        var e = BreakType.Auto;
        foreach (var n in d)
        {
            // Page, Left, Right and Column always replace the current value. Always replaces Auto,
            // Avoid or AvoidPage, while Avoid and AvoidPage replace only Auto. For example,
            // [Avoid, Always] gives Always, but [Always, Avoid] stays Always. An empty list gives
            // Auto.
            if (n == BreakType.Page || n == BreakType.Left || n == BreakType.Right || n == BreakType.Column || (n == BreakType.Always && e == BreakType.Auto || (n == BreakType.Always && e == BreakType.Avoid) || (n == BreakType.Avoid && e == BreakType.Auto) || (n == BreakType.Always && e == BreakType.AvoidPage) || (n == BreakType.AvoidPage && e == BreakType.Auto)))
            {
                e = n;                
            }            
        }
        
        return e;        
    }
    
    /// <summary>
    /// Finds where to cut child list `a`. It returns the kept prefix with a marker of where to
    /// resume, or null when no allowed cut exists. Floaters belonging to the dropped part are taken
    /// out of `c` and `d`.
    /// </summary>
    private static System.Tuple<ElementNode5.ChildList, TreeNode7> SplitChildren(ElementNode5.ChildList a, TextLayoutEngine3 b, System.Collections.Generic.List<SpriteDecorator> c, System.Collections.Generic.List<SpriteDecorator> d)
    {
        int e;
        ElementNode5.ChildList f = null;
        IPropertySet g;
        TreeNode7 h = null;
        f = null;
        if (a.Count > 0)
        {
            // Range content is cut by count. It keeps Count minus widows, provided that is at
            // least orphans. For example, 10 lines with orphans 2 and widows 3 keep 7. With 4
            // lines, 1 < 2 gives null.
            if (a[0] is IRangeSettings)
            {
                short i = a[0].Style().GetOrphans();
                short j = a[0].Style().GetWidows();
                e = a.Count - j;
                if (e < i)
                {
                    return null;                    
                }

                f = a.Slice(0, e);
                h = f[f.Count - 1].Color();
                RemoveFloaters(a.Slice(e, a.Count - e), c, d);
                return new System.Tuple<ElementNode5.ChildList, TreeNode7>(f, h);                
            }            
        }
        
        IPropertySet n = null;
        var k = true;
        // The scan runs from the last child backwards, so the cut closest to the end wins. For
        // each selected child, a break before the following selected child is tried before any
        // split inside the child itself.
        for (e = a.Count - 1; e >= 0; e--)
        {
            g = a[e];
            if (g.IsSelected())
            {
                var o = ResolveBreak(g, n, b);
                if (n != null && o != BreakType.Avoid && o != BreakType.AvoidPage)
                {
                    // The cut falls just after `g`. The kept part is [0, e) and the marker holds
                    // the index of the first child dropped.
                    e++;
                    f = a.Slice(0, e);
                    h = new TreeNode7(a[e].Index());
                    k = false;
                    break;                    
                }
                
                n = g;
            }
            
            var l = g.Style().GetFloatMode();
            if (g.IsSelected() && l != FloatMode.Left && l != FloatMode.Right)
            {
                if (g is Element8)
                {
                    // A block child is split recursively. If it cannot be split, the scan moves to
                    // earlier children. Otherwise the child is reopened with its kept children and
                    // the marker nests the inner marker under the child's index.
                    var p = SplitChildren(g.Extent(), b, c, d);
                    if (p == null)
                    {
                        continue;                        
                    }
                    
                    var q = p.Item1;
                    h = p.Item2;
                    var r = ((IContentWriter)g).Open(q);
                    f = a.Slice(0, e);
                    f.Add(r);
                    h = new TreeNode7(r.Index(), new TreeNode7[] { h });
                    // `e` moves past `g` because the floaters in the rest of `g` were already
                    // removed by the recursive call.
                    e++;
                    k = false;
                    break;                    
                }
                else if (g is FlowContainer2 s)
                {
                    // Walks back over the flow container's PanelNode children, skipping those
                    // whose break-after avoids a break, to find the last one after which a break
                    // is allowed. Reaching the first child while still avoiding leaves u at −1.
                    int t = s.Extent().Count - 1, u = -1;
                    while (t >= 0)
                    {
                        if (s.Extent()[t] is PanelNode v)
                        {
                            var w = v.Style().GetBreakAfter();
                            if (w == BreakType.Avoid || w == BreakType.AvoidPage)
                            {
                                if (t > 0)
                                {
                                    t--;
                                    continue;
                                }
                                else
                                {
                                    u = -1;
                                    break;                                    
                                }                                
                            }
                            else
                            {
                                u = t;
                                break;                                
                            }                            
                        }
                        
                        t--;                        
                    }
                    
                    // The cut is used only if at least one child stays after it. Children 0..u are
                    // kept, and the inner marker resumes at u + 1.
                    if (u >= 0 && u < s.Extent().Count - 1)
                    {
                        f = new ElementNode5.ChildList();
                        for (int m = 0; m <= u; m++)
                        {
                            f.Add(s.Extent()[m]);                            
                        }
                        
                        h = new TreeNode7(u + 1);
                        int z = a.IndexOf(g);
                        var y = f;
                        f = a.Slice(0, z);
                        f.Add(((IContentWriter)g).Open(y));
                        h = new TreeNode7(g.Index(), new TreeNode7[] { h });
                        e = z + 1;
                        k = false;
                        break;
                    }                    
                }                
            }            
        }
        
        // If nothing was cut, null is returned and the floater lists are left untouched.
        if (k)
        {
            return null;            
        }
        
        RemoveFloaters(a.Slice(e, a.Count - e), c, d);
        return new System.Tuple<ElementNode5.ChildList, TreeNode7>(f, h);        
    }
    
    /// <summary>
    /// Goes depth-first through the dropped children. Absolute ones are removed from `b` when
    /// present, and fixed ones are removed from `c`.
    /// </summary>
    private static void RemoveFloaters(ElementNode5.ChildList a, System.Collections.Generic.List<SpriteDecorator> b, System.Collections.Generic.List<SpriteDecorator> c)
    {
        foreach (IPropertySet d in a)
        {
            if (d is IContentWriter)
            {
                RemoveFloaters(d.Extent(), b, c);                
            }
            
            if (d.Style().GetPosition() == DisplayKind.Absolute && b.Contains((SpriteDecorator)d))
            {
                b.Remove((SpriteDecorator)d);                
            }
            else if (d.Style().GetPosition() == DisplayKind.Fixed)
            {
                c.Remove((SpriteDecorator)d);                
            }            
        }        
    }
    
    /// <summary>
    /// Returns true for enabled or split nodes and for any BlockBox other than Element8. An
    /// Element8 counts only when its style disallows a page break or a column break.
    /// </summary>
    private static bool IsSplittable(IPropertySet a)
    {
        if (a.IsEnabled() || a.IsSplit() || (a is BlockBox && !(a is Element8)))
        {
            return true;            
        }
        
        if (a is Element8)
        {
            return !a.Style().AllowsPageBreak() || !a.Style().AllowsColumnBreak();                
        }
        
        return false;        
    }
    
    /// <summary>
    /// Lays out a block element. With floats beside it, it first looks for a gap span it fits, then
    /// lays out the children for real and moves the result to its computed bounds.
    /// </summary>
    public static RenderContext3 ArrangeBlock(TextLayoutEngine3 a, Element8 b, CssValue c, TreeNode7 d, IPropertySet e, bool f, System.Collections.Generic.List<SpriteDecorator> g, System.Collections.Generic.List<SpriteDecorator> h, System.Collections.Generic.List<SpriteDecorator> i, System.Collections.Generic.List<CssValue> j)
    {
        // A column count or column width hands the whole layout to ElementTreeWalker.
        if (!(b.Style().GetColumnCount().IsInherit() && b.Style().GetColumnWidth().IsInherit()))
        {
            return ElementTreeWalker.Walk(a, b, c, d, e, f, g, h, i, j);            
        }
        
        if (b.IsFocused())
        {
            LineLayout.AlignToLine(a, b, System.Tuple.Create<CssValue, CssValue>(e.Front(), e.Style().GetHeight()));            
        }
        
        PrepareElement(a, b, e);
        // `x` holds for a non-floating block with visible overflow. Only the other blocks are
        // fitted into gap spans and moved to the computed bounds.
        var x = (byte)b.Style().GetFloat() == 0 && b.Style().GetOverflow() == OverflowMode.Visible;
        if (!x && b.Style().GetWidth().IsInherit() && (b.Style().GetHeight().IsInherit() || b.Style().GetHeight().IsLength() || b.Style().GetHeight().IsReference()))
        {
            var m = LayoutArranger.ComputeGapSpans(a, b, e).ToList();
            if (m.Count > 0)
            {
                // A single span that is at least as wide as Weight needs no search.
                if (m.Count != 1 || m.Last().Item2 < b.Weight())
                {
                    if (b.Style().GetHeight().IsInherit() || b.Style().GetHeight().IsReference())
                    {
                        var p = (float)b.Horizontal();
                        var q = (float)b.Vertical();
                        var r = (float)b.Front();
                        foreach (var n in m)
                        {
                            if (n.Item2 <= (CssValue)0)
                            {
                                continue;                                
                            }
                            
                            // The trial width is the span width minus the part of Weight that is
                            // not Front. For example, Weight 120, Front 100 and a span 300 wide
                            // give 280.
                            var s = n.Item2 - (CssValue)((float)b.Weight() - (float)b.Front());
                            b.Front(s);
                            // This trial runs with unlimited extent, fresh floater lists and a
                            // copy of the routes, so nothing from it carries into the real pass.
                            // Velocity2 of its result is the height it needed.
                            var o = ArrangeChildren(a, (IContentWriter)b, CssValue.PositiveInfinity, d, f, new System.Collections.Generic.List<SpriteDecorator>(), new System.Collections.Generic.List<SpriteDecorator>(), new System.Collections.Generic.List<SpriteDecorator>(), j.ToList()).Host().Velocity2();
                            b.Horizontal((CssValue)p);
                            b.Vertical((CssValue)q);
                            // The first span whose Item1 is at least that height keeps the trial
                            // width. Otherwise Front is restored and the next span is tried. The
                            // position is restored after every trial.
                            if (n.Item1 >= o)
                            {
                                b.Front(s);
                                break;                                
                            }
                            
                            b.Front((CssValue)r);                            
                        }                        
                    }
                    else
                    {
                        // A block with a length height is not laid out in trial. The first span
                        // that both its minimum width and its height fit sets its Front directly.
                        float u = LayoutCalculator.MeasureMinWidth(a, b), w = (float)b.Style().GetHeight();
                        foreach (var n in m)
                        {
                            if ((CssValue)u <= n.Item2 && (CssValue)w <= n.Item1)
                            {
                                b.Front(n.Item2 - (CssValue)((float)b.Weight() - (float)b.Front()));
                                break;                                
                            }                            
                        }                        
                    }                    
                }                
            }            
        }
        
        if (b.IsVisible() && b.Style().GetWidth().IsInherit())
        {
            // A visible block with inherit width has its Front clamped to its content size against
            // the parent's Front.
            b.Front((CssValue)LayoutCalculator.ClampContentSize(a, b, (float)e.Front()));            
        }
        
        var cs = ArrangeChildren(a, (IContentWriter)b, (CssValue)c, d, f, g, h, i, j);
        var l = cs.Host();
        var ad = cs.Context();
        var ae = cs.Route();
        j = cs.Routes();
        var af = cs.IsActive();
        if (l != null)
        {
            if (l.IsFocused() || !x)
            {
                if (!l.IsDirty() && !l.IsCached())
                {
                    var ar = LayoutArranger.GetBounds(a, l, e, false);
                    // A right-aligned parent places the node against the right edge of the bounds
                    // (Item1 + Item3 − Front). Otherwise it sits at Item1. Translate moves it by
                    // the difference from its current position.
                    var at = e.Style().GetAlignment() == Alignment7.Right ? ar.Item1 + ar.Item3 - l.Front() : ar.Item1;
                    var ba = ar.Item2;
                    l.Translate((float)(at - l.Horizontal()), (float)(ba - l.Vertical()));                    
                }                
            }            
        }
        
        ElementArranger.ArrangeElement(a, l);
        if (l != null && l.Root() != null)
        {
            // Host is raised to the Host of the root when there is one, never lowered.
            l.Host(CssValue.Max(l.Host(), l.Root().Host()));            
        }
        
        NodeLayout.LayoutSiblings(l);
        return new RenderContext3(l, ad, ae, j, af);        
    }
    
    /// <summary>
    /// Returns how far the bottom of `b` (Vertical + c) must move to clear floats on its clear
    /// side, or on both sides. For example, a float at 50 with Velocity2 30 and a bottom at 50 give
    /// 30. With no such float, Zero is returned.
    /// </summary>
    private static CssValue ComputeClearance(TextLayoutEngine3 a, IPropertySet b, CssValue c)
    {
        CssValue d = CssValue.Zero;
        CssValue f = b.Vertical() + c;
        foreach (IPropertySet e in a.GetRunBuffer())
        {
            var g = b.Style().GetClear();
            if ((byte)g == (byte)e.Style().GetFloatSide() || g == DisplayMode2.Both)
            {
                var h = e.Vertical();
                var i = e.Velocity2();
                if (f < h + i)
                {
                    if (d == CssValue.Zero)
                    {
                        d = (CssValue)0;                        
                    }
                    
                    var j = h + i - f;
                    if (j > d)
                    {
                        d = j;                        
                    }                    
                }                
            }            
        }
        
        return d;        
    }
    
    public static IPropertySet Reposition(IPropertySet a, IPropertySet b, FloatPair4 c)
    {
        return
             RepositionWithFlag(a, b, c, false);        
    }
    
    /// <summary>
    /// Applies flex sizing against `c` and `b`, then spacing alignment against `b`.
    /// </summary>
    public static IPropertySet RepositionWithFlag(IPropertySet a, IPropertySet b, FloatPair4 c, bool d)
    {
        FlowLayout2.ApplyFlexSize(a, c, b);
        AlignSpacing(a, b);
        return a;        
    }
    
    public static IPropertySet AlignSpacing(IPropertySet a, IPropertySet b)
    {
        return AlignSpacingFull(a, b, false, false);        
    }
    
    public static IPropertySet AlignSpacingFlag(IPropertySet a, IPropertySet b, bool c)
    {
        return AlignSpacingFull(a, b, c, false);        
    }
    
    /// <summary>
    /// Shares the free space of container Front `f` between `a`'s Front and its two side values,
    /// Acceleration and Friction, any of which may be inherit. `j` sums the fixed parts: Span,
    /// Cursor, Size and Inset.
    /// </summary>
    public static IPropertySet AlignSpacingFull(IPropertySet a, IPropertySet b, bool c, bool d)
    {
        CssValue e;
        var n = (CssValue)0;
        var p = (CssValue)0;
        var q = (CssValue)0;
        var f = b.Front();
        var g = a.Acceleration();
        var h = a.Friction();
        var w = a.Span();
        var x = a.Cursor();
        n = x;
        var y = a.Size();
        p = y;
        var z = a.Inset();
        q = z;
        var ac = a.Front();
        e = ac;
        var j = w + n + p + q;
        var l = a.Front();
        if (!l.IsInherit())
        {
            var m = j + e;
            if (!g.IsInherit())
            {
                m += g;                
            }
            
            if (!h.IsInherit())
            {
                m += h;                
            }
            
            var r = a.Tint();
            // When the set parts already exceed `f`, inherit sides become 0 in both the locals and
            // Tint. Since 0 is not inherit, the share-out at the end then skips this case.
            if (m > f)
            {
                if (g.IsInherit())
                {
                    g = (CssValue)0;
                    r.Start = (CssValue)0;                    
                }
                
                if (h.IsInherit())
                {
                    h = (CssValue)0;
                    r.End = (CssValue)0;                    
                }                
            }
            
            a.Tint(r);            
        }
        
        // With everything set and a right-aligned container, the leftover space goes before the
        // node by moving its horizontal position.
        if (!e.IsInherit() && !g.IsInherit() && !h.IsInherit() && b.Style().GetAlignment() == Alignment7.Right && !a.IsHidden() && !a.IsDirty() && !a.IsCached())
        {
            a.Horizontal(a.Horizontal() + (f - j - e - h - g));            
        }
        
        // An inherit Front gets zero inherit sides and then whatever `f` leaves after `j` and the
        // sides. A reference Front is resolved against that amount.
        if (e.IsInherit())
        {
            var s = a.Tint();
            if (g.IsInherit())
            {
                g = (CssValue)0;
                s.Start = (CssValue)0;                
            }
            
            if (h.IsInherit())
            {
                h = (CssValue)0;
                s.End = (CssValue)0;                
            }
            
            a.Tint(s);
            e = f - (j + g + h);
            l = a.Front();
            if (l.IsReference())
            {
                e = (CssValue)l.GetFloatValue(e);
                a.Front(e);                
            }
            else
            {
                a.Front(e);                
            }            
        }
        
        // When only Front was inherit, the sides are already 0 and none of the branches below
        // applies. Otherwise the leftover `k` is shared out. For example, `f` 500, `j` 40 and
        // Front 300 leave k = 160, so two inherit sides get 80 each and one inherit side gets `k`
        // minus the other.
        var k = f - j - e;
        if (g.IsInherit() && h.IsInherit())
        {
            var t = (float)k / 2f;
            a.Tint(new ValueRecord3(a.Tint()) { Start = (CssValue)t, End = (CssValue)t });            
        }
        else if (g.IsInherit() && !h.IsInherit())
        {
            a.Acceleration(k - h);            
        }
        else if (!g.IsInherit() && h.IsInherit())
        {
            a.Friction(k - g);            
        }
        
        return a;        
    }
    
    /// <summary>
    /// Fits Front and Host between their bounds (Limit and Floor as minimums, and the larger of
    /// those and Spacing or Ceiling as maximums) while keeping their ratio where possible. The
    /// codes 0, 1 and 2 mean below the minimum, above the maximum and within range.
    /// </summary>
    public static void FitToAspect(IPropertySet a)
    {
        var b = a.Front();
        var c = a.Host();
        var d = a.Limit();
        var f = a.Floor();
        var g = CssValue.Max(d, a.Spacing());
        var h = CssValue.Max(f, a.Ceiling());
        var i = b < d ? 0 : b > g ? 1 : 2;
        var j = c < f ? 0 : c > h ? 1 : 2;
        // A value equal to Initial is replaced by 1e-6 after it has been classified, so the ratios
        // below do not divide by that value.
        if (b == CssValue.Initial)
        {
            b = (CssValue)1e-06f;            
        }
        
        if (c == CssValue.Initial)
        {
            c = (CssValue)1e-06f;            
        }
        
        // When only one dimension is out of range, it is clamped and the other is scaled by the
        // ratio, then kept within its own bound.
        if (i == 1 && j == 2)
        {
            a.Front(g);
            a.Host(CssValue.Max(g * c / b, f));            
        }
        else if (i == 0 && j == 2)
        {
            a.Front(d);
            a.Host(CssValue.Min(d * c / b, h));            
        }
        else if (i == 2 && j == 1)
        {
            a.Front(CssValue.Max(h * b / c, d));
            a.Host(h);            
        }
        else if (i == 2 && j == 0)
        {
            a.Front(CssValue.Min(f * b / c, g));
            a.Host(f);            
        }
        else if (i == 1 && j == 1)
        {
            // When both are too large, the dimension that needs the smaller scale is clamped. For
            // example, Front 400, Host 200 with maximums 200 and 150 give 0.5 ≤ 0.75, so Front
            // becomes 200 and Host becomes 100, or Floor if that is larger.
            if (g / b <= h / c)
            {
                a.Front(g);
                a.Host(CssValue.Max(f, g * c / b));                
            }
            else
            {
                a.Front(CssValue.Max(d, h * b / c));
                a.Host(h);                
            }            
        }
        else if (i == 0 && j == 0)
        {
            // When both are too small, the dimension that needs the larger growth is raised to its
            // minimum, and the other is scaled and capped at its maximum.
            if (d / b <= f / c)
            {
                a.Front(CssValue.Min(g, f * b / c));
                a.Host(f);                
            }
            else
            {
                a.Front(d);
                a.Host(CssValue.Min(h, d * c / b));                
            }            
        }
        else if (i == 0 && j == 1)
        {
            // When one dimension is below its minimum and the other above its maximum, both are
            // clamped and the ratio is not kept. When both are in range, nothing changes.
            a.Front(d);
            a.Host(h);            
        }
        else if (i == 1 && j == 0)
        {
            a.Front(g);
            a.Host(f);            
        }        
    }    
}
