/*
 * Groups the elements of a RegionLayout into base-plus-script structures (ScriptedAtom) by
 * repeatedly running geometric merge passes until none reports a change. RelinkUntilStable is the
 * driver: it first chains aligned runs within each row, then, depending on the current layout
 * engine's mode, either merges stacked neighbours and attaches existing scripted atoms to elements
 * in adjacent rows (Standard), or scores cross-row pairs and applies the best ones (any other
 * mode). Every pass writes its result back through GridCursor.SetCurrent and empties absorbed
 * slots with ClearCurrent, and PruneEmptyGroups removes them. CombineElements and the SetRadius
 * calls store each script's vertical offset from its base, scaled differently in Standard mode.
 */
using System;
using System.Collections.Generic;

internal sealed class ScriptLinker
{
    /// <summary>
    /// Returns at once on null. Otherwise it keeps looping while any pass returns true, so layouts
    /// that keep changing are reprocessed until a pass finds nothing more to merge.
    /// </summary>
    internal static void RelinkUntilStable(RegionLayout a)
    {
        if (a == null)
        {
            return;
        }
        bool b;
        do
        {
            b = false;
            a.CanAdvance();
            b |= GroupAlignedRuns(a);
            // The mode is read again on every iteration, so the choice of passes follows whatever
            // engine the current TextMeasureContext holds at that moment.
            if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetMode() == LayoutMode.Standard)
            {
                b |= MergeStackedRows(a);
                b |= AttachScriptsToNeighbors(a);
            }
            else
            {
                b |= PairCrossRowScripts(a);
            }
            // Empty groups are pruned between iterations so that the next round's neighbour
            // searches do not see slots that were cleared this round.
            a.PruneEmptyGroups();
        }
        while (b);
    }

    /// <summary>
    /// Sets the context's line spacing to b for one full relink and then puts the previous value
    /// back. The spacing is shared context state, so later callers see the old value again.
    /// </summary>
    internal static void RelinkWithScale(RegionLayout a, float b)
    {
        float c = TextMeasureContext.GetCurrent().GetLineSpacing();
        TextMeasureContext.GetCurrent().SetLineSpacing(b);
        RelinkUntilStable(a);
        TextMeasureContext.GetCurrent().SetLineSpacing(c);
    }

    /// <summary>
    /// For each row, collects a chain of consecutive items that are aligned with each other and
    /// folds the chain into one ScriptedAtom stored in the first item's slot. Returns true if any
    /// chain was folded.
    /// </summary>
    private static bool GroupAlignedRuns(RegionLayout a)
    {
        bool b = false;
        ChainEnumerator c = a.GetCursor();
        while (c.MoveNextRow())
        {
            // A row with no items is skipped.
            if (!c.MoveNextItem()) continue;
            GridCursor d = c.GetItem();
            // When the engine requires a label start and the first item fails StartsWithLabel, the
            // second item becomes the head. A row with only one such item is skipped entirely.
            if (TextMeasureContext.GetCurrent().GetLayoutEngine().RequiresLabelStart())
            {
                if (!StartsWithLabel(d.GetCurrent()))
                {
                    if (c.MoveNextItem())
                    {
                        d = c.GetItem();
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            SortedItems e = new SortedItems();
            GridCursor f = d;
            while (c.MoveNextItem())
            {
                GridCursor g = c.GetItem();
                // Alignment is tested against f, the last item appended, not against the head d.
                // This lets a gradually shifting run still chain together.
                if (GeometryRules.AreAligned(f.GetCurrent(), g.GetCurrent()))
                {
                    e.Append(g);
                    f = g;
                    continue;
                }
                // A break in alignment ends the chain. The head is put in front of the collected
                // items so the ScriptedAtom is built from head plus run, and e is cleared for
                // reuse.
                if (!e.IsEmpty())
                {
                    b = true;
                    e.InsertFirst(d);
                    ScriptedAtom h = new ScriptedAtom(e);
                    d.SetCurrent(h);
                    e.ClearAll();
                }
                // The non-aligned item becomes the new head, so a row like A B C where only B and
                // C align yields A alone and a group headed by B.
                d = g;
                f = d;
            }
            // Flushes a chain that reaches the end of the row.
            if (!e.IsEmpty())
            {
                b = true;
                e.InsertFirst(d);
                ScriptedAtom i = new ScriptedAtom(e);
                d.SetCurrent(i);
                e.ClearAll();
            }
        }
        a.PruneEmptyGroups();
        return b;
    }

    /// <summary>
    /// True when the label's first character is a letter or '(', or when a non-letter is followed
    /// by a letter. For example "(x" and "2a" pass while "12" and "" fail.
    /// </summary>
    internal static bool StartsWithLabel(PathNode2 a)
    {
        if (a.GetLabel().Length > 0)
        {
            if (char.IsLetter(a.GetLabel()[0]) || a.GetLabel()[0] == '(')
            {
                return true;
            }
        }
        return a.GetLabel().Length > 1 && !char.IsLetter(a.GetLabel()[0]) && char.IsLetter(a.GetLabel()[1]);
    }

    /// <summary>
    /// Standard-mode pass that hands each element to a ScriptedAtom in the row before or after it.
    /// Loop index d == 0 searches the previous row, and a match there is added as a subscript. d ==
    /// 1 searches the next row, and a match there is added as a superscript. The element's own slot
    /// is then cleared.
    /// </summary>
    private static bool AttachScriptsToNeighbors(RegionLayout a)
    {
        GridCursor i = default;
        bool b = false;
        foreach (GridCursor c in a)
        {
            i = c;
            bool e = false;
            PathNode2 f = i.GetCurrent();
            float g = 1f;
            int d;
            // The outer loop stops as soon as e is set, so each element is attached at most once.
            for (d = 0; d < 2 && !e; d++)
            {
                foreach (GridCursor h in d == 0 ? a.FindPreviousRowAll(i, g, g) : a.FindNextRowAll(i, g, g))
                {
                    // An element that is itself a ScriptedAtom is only offered to a next-row atom
                    // if it has no subscripts, and only to a previous-row atom if it has no
                    // superscripts.
                    if (h.GetCurrent() is ScriptedAtom j && (!(f is ScriptedAtom k) || ((!k.HasSubscripts() || d != 1) && (!k.HasSuperscripts() || d != 0))) && TryAttachScript(f, j, d == 1, a))
                    {
                        e = true;
                        // The atom j was changed in place by TryAttachScript and is written back
                        // to its own slot.
                        h.SetCurrent(j);
                        i.ClearCurrent();
                        break;
                    }
                }
            }
            b |= e;
        }
        return b;
    }

    /// <summary>
    /// Adds a as a superscript (c true) or subscript of b when b's box overlaps a, the pair passes
    /// ShouldMerge and AreMergeable, and at least one part b[f] is mergeable with a on its own.
    /// Returns whether it attached.
    /// </summary>
    private static bool TryAttachScript(PathNode2 a, ScriptedAtom b, bool c, RegionLayout d)
    {
        bool e = false;
        if (GeometryRules.OverlapsBox(a, b) && GeometryRules.ShouldMerge(b, a) && GeometryRules.AreMergeable(b, a, d))
        {
            for (int f = 0; f < b.GetCount(); f++)
            {
                if (GeometryRules.AreMergeable(b[f], a, d))
                {
                    if (c)
                    {
                        b.AddSuperscript(a);
                    }
                    else
                    {
                        b.AddSubscript(a);
                    }
                    // Stores the offset scaled by b's rotation. For example, a location Y of 100,
                    // a position Y of 110 and a rotation of 2 give a radius of -5.
                    a.SetRadius((b.GetLocation().Y - a.GetPosition().Y) / b.GetRotation());
                    e = true;
                    break;
                }
            }
        }
        return e;
    }

    /// <summary>
    /// Flattens every element into one list, taking rows in the reverse of the order SortIndices
    /// returns for their widths. MergeStackedRows therefore visits elements grouped by row in that
    /// reversed order.
    /// </summary>
    private static List<GridCursor> CollectByRowWidth(RegionLayout a)
    {
        List<GridCursor> b = new List<GridCursor>();
        float[] c = new float[a.RowCount()];
        for (int d = 0; d < a.RowCount(); d++)
        {
            c[d] = a[d].GetBounds2().Width;
        }

        int[] e = GeometryUtils.SortIndices(c);
        for (int f = 0; f < a.RowCount(); f++)
        {
            // Reading e from the end reverses the sorted index order.
            int g = e[a.RowCount() - 1 - f];
            for (int h = 0; h < a[g].GetCount(); h++)
            {
                b.Add(a.ElementAt(g, h));
            }
        }
        return b;
    }

    /// <summary>
    /// Returns row indices in the reverse of SortIndices' order of row widths. This is the same row
    /// ordering CollectByRowWidth uses, but as indices only.
    /// </summary>
    private static int[] OrderRowsByWidth(RegionLayout a)
    {
        int i;
        float[] b = new float[a.RowCount()];
        for (i = 0; i < a.RowCount(); i++)
        {
            b[i] = a[i].GetBounds2().Width;
        }

        int[] c = GeometryUtils.SortIndices(b);
        int[] d = new int[c.Length];
        for (i = 0; i < a.RowCount(); i++)
        {
            d[i] = c[a.RowCount() - 1 - i];
        }
        return d;
    }

    /// <summary>
    /// Finds the ShapeElement3 inside a that could anchor a script near x position b. A plain
    /// ShapeElement3 is returned only if its label starts with a word-like character, and d is left
    /// Regular. Any other node is cast to ScriptedAtom, and it tries FindScriptTarget first, then
    /// FindPrecedingAtom.
    /// </summary>
    private static ShapeElement3 FindScriptAnchor(PathNode2 a, float b, TextPosition c, out TextPosition d)
    {
        d = TextPosition.Regular;
        if (a is ShapeElement3 e)
        {
            if (string.IsNullOrEmpty(e.GetLabel()))
            {
                return null;
            }
            if (!IsWordLike(e.GetLabel()[0]))
            {
                return null;
            }
            return e;
        }
        // This cast throws if a is neither ShapeElement3 nor ScriptedAtom.
        e = ((ScriptedAtom)a).FindScriptTarget(b, c, out d);
        if (e != null)
        {
            if (!string.IsNullOrEmpty(e.GetLabel()) && IsWordLike(e.GetLabel()[0]))
            {
                return e;
            }
        }
        // The out value d is overwritten here. When this fallback runs, the kind returned
        // describes the preceding atom, not the first candidate.
        e = ((ScriptedAtom)a).FindPrecedingAtom(b, c, out d);
        if (e != null)
        {
            if (!string.IsNullOrEmpty(e.GetLabel()) && IsWordLike(e.GetLabel()[0]))
            {
                return e;
            }
        }
        return null;
    }

    /// <summary>
    /// Two anchors are close enough when their horizontal gap ratio is below 1.2 times the larger
    /// style segment width and they overlap horizontally by less than 0.3. For example, a width of
    /// 0.5 allows a gap below 0.6. If either anchor is null, the gap is taken as 0.
    /// </summary>
    private static bool AreCloseEnough(ShapeElement3 a, ShapeElement3 b)
    {
        float c = Math.Max(a != null ? ScriptedAtom.GetSegmentWidth(a.GetStyle()) : 0f, b != null ? ScriptedAtom.GetSegmentWidth(b.GetStyle()) : 0f);
        double d = a != null && b != null ? LayoutMath.HorizontalGapRatio(a.GetBounds2(), b.GetBounds2(), 1.0) : 0.0;
        double e = LayoutMath.HorizontalOverlapOfElements(a, b);
        if (d < c * 1.2f)
        {
            return e < 0.30000001192092896;
        }
        return false;
    }

    /// <summary>
    /// Non-Standard pass in two phases. The first phase scores every candidate pairing of an
    /// element l with elements above it (b, reverse index d) and below it (c, reverse index e),
    /// keeping one best partner per neighbour. The second phase applies them: above-row partners
    /// become superscripts of l, and below-row partners become subscripts.
    /// </summary>
    private static bool PairCrossRowScripts(RegionLayout a)
    {
        // b and c map a neighbour cursor to the element l it will join and the ScriptPair
        // describing the anchors. d and e map l back to the neighbours that currently chose it.
        Dictionary<GridCursor, KeyValuePair<GridCursor, ScriptPair>> b = new Dictionary<GridCursor, KeyValuePair<GridCursor, ScriptPair>>();
        Dictionary<GridCursor, KeyValuePair<GridCursor, ScriptPair>> c = new Dictionary<GridCursor, KeyValuePair<GridCursor, ScriptPair>>();
        Dictionary<GridCursor, IList<GridCursor>> d = new Dictionary<GridCursor, IList<GridCursor>>();
        Dictionary<GridCursor, IList<GridCursor>> e = new Dictionary<GridCursor, IList<GridCursor>>();
        // Rows are visited in reversed width order, which decides which l claims a neighbour first
        // when scores tie.
        int[] f = OrderRowsByWidth(a);
        foreach (int g in f)
        {
            PathSegmentList h = a[g];
            // Rows with no qualifying neighbour row on either side are skipped. Different
            // thresholds are used above (0.8) and below (0.87).
            bool i = a.HasNeighborBefore(g, 0.8f, 0.4f);
            bool j = a.HasNeighborAfter(g, 0.87f, 0.4f);
            if (!i && !j)
            {
                continue;
            }
            for (int k = 0; k < h.GetCount(); k++)
            {
                GridCursor l = a.ElementAt(g, k);
                TextPosition m;
                TextPosition n;
                if (i)
                {
                    foreach (GridCursor o in a.FindPreviousRowAll(l, 0.8f, 0.4f))
                    {
                        PathNode2 p = l.GetCurrent();
                        // The anchor in l is searched for a superscript at the neighbour's left
                        // edge, and the neighbour's anchor is searched for a subscript at that
                        // anchor's left edge.
                        ShapeElement3 q = FindScriptAnchor(p, o.GetCurrent().GetBounds2().Left, TextPosition.Superscript, out n);
                        if (q == null)
                        {
                            continue;
                        }
                        PathNode2 r = o.GetCurrent();
                        ShapeElement3 s = FindScriptAnchor(r, q.GetBounds2().Left, TextPosition.Subscript, out TextPosition t);
                        if (s == null)
                        {
                            continue;
                        }
                        // The score is the smaller of the two mutual vertical overlaps, and only
                        // values strictly between 0.2 and 0.8 count as a partial, script-like
                        // overlap.
                        float u = Math.Min(LayoutMath.VerticalOverlapOfBounds(q, s), LayoutMath.VerticalOverlapOfBounds(s, q));
                        // With a Regular anchor, the base must be more than 1.25 times the
                        // neighbour's rotation, and the neighbour's vertical centre must lie below
                        // the base's centre value. With a script-position anchor, the rotations
                        // must be exactly equal. The tops must also differ by less than 0.4 of the
                        // neighbour's height.
                        if (u < 0.8f && u > 0.2f && AreCloseEnough(s, q) && IsWordLike(l.GetCurrent()) && s.GetAdjustedBounds().Top - q.GetAdjustedBounds().Top < 0.4 * s.GetAdjustedBounds().Height && ((n == TextPosition.Regular && q.GetRotation() / s.GetRotation() > 1.25f && s.GetAdjustedBounds().Top + s.GetAdjustedBounds().Height / 2f < q.GetAdjustedBounds().Top + q.GetAdjustedBounds().Height / 2f) || (n != TextPosition.Regular && q.GetRotation().Equals(s.GetRotation()))))
                        {
                            // A neighbour already claimed with an equal or higher score keeps its
                            // claim.
                            if (b.ContainsKey(o) && !(b[o].Value.GetScore() < u))
                            {
                                continue;
                            }
                            // When a better l takes over the neighbour, the neighbour is removed
                            // from the previous owner's list so the reverse index stays
                            // consistent.
                            if (b.ContainsKey(o) && d.ContainsKey(b[o].Key))
                            {
                                d[b[o].Key].Remove(o);
                            }
                            b[o] = new KeyValuePair<GridCursor, ScriptPair>(l, new ScriptPair(q, s, n, t, u));
                            if (!d.ContainsKey(l))
                            {
                                d[l] = new List<GridCursor>();
                            }
                            d[l].Add(o);
                        }
                    }
                }
                if (!j)
                {
                    continue;
                }
                // Mirror of the above-row search for the next row. Here the bottoms, rather than
                // the tops, must lie within 0.4 of the neighbour's height.
                foreach (GridCursor u in a.FindNextRowAll(l, 0.87f, 0.4f))
                {
                    PathNode2 v = l.GetCurrent();
                    ShapeElement3 w = FindScriptAnchor(v, u.GetCurrent().GetBounds2().Left, TextPosition.Subscript, out m);
                    if (w == null)
                    {
                        continue;
                    }
                    PathNode2 x = u.GetCurrent();
                    ShapeElement3 y = FindScriptAnchor(x, w.GetBounds2().Left, TextPosition.Superscript, out TextPosition z);
                    if (y == null)
                    {
                        continue;
                    }
                    float aa = Math.Min(LayoutMath.VerticalOverlapOfBounds(w, y), LayoutMath.VerticalOverlapOfBounds(y, w));
                    if (aa < 0.8f && aa > 0.2f && AreCloseEnough(y, w) && IsWordLike(l.GetCurrent()) && w.GetAdjustedBounds().Bottom - y.GetAdjustedBounds().Bottom < 0.4 * y.GetAdjustedBounds().Height && ((m == TextPosition.Regular && w.GetRotation() / y.GetRotation() > 1.25f && y.GetAdjustedBounds().Top + y.GetAdjustedBounds().Height / 2f > w.GetAdjustedBounds().Top + w.GetAdjustedBounds().Height / 2f) || (m != TextPosition.Regular && w.GetRotation().Equals(y.GetRotation()))))
                    {
                        if (c.ContainsKey(u) && !(c[u].Value.GetScore() < aa))
                        {
                            continue;
                        }
                        if (c.ContainsKey(u) && e.ContainsKey(c[u].Key))
                        {
                            e[c[u].Key].Remove(u);
                        }
                        c[u] = new KeyValuePair<GridCursor, ScriptPair>(l, new ScriptPair(w, y, m, z, aa));
                        if (!e.ContainsKey(l))
                        {
                            e[l] = new List<GridCursor>();
                        }
                        e[l].Add(u);
                    }
                }
            }
        }
        // Merges done in the first loop clear slots, which is why both loops skip entries whose
        // neighbour or base is already empty.
        bool ab = false;
        foreach (KeyValuePair<GridCursor, KeyValuePair<GridCursor, ScriptPair>> ac in b)
        {
            if (ac.Key.GetCurrent().IsEmpty())
            {
                continue;
            }
            KeyValuePair<GridCursor, ScriptPair> b2 = ac.Value;
            if (b2.Key.GetCurrent().IsEmpty())
            {
                continue;
            }
            // A neighbour that scored higher as a below-row partner of some element is left for
            // the second loop.
            if (c.ContainsKey(ac.Key) && c[ac.Key].Value.GetScore() > ac.Value.Value.GetScore())
            {
                continue;
            }
            b2 = ac.Value;
            GridCursor ad = b2.Key;
            GridCursor ae = ac.Key;
            b2 = ac.Value;
            ShapeElement3 af = b2.Value.GetPrimary();
            b2 = ac.Value;
            ShapeElement3 ag = b2.Value.GetSecondary();
            b2 = ac.Value;
            TextPosition ah = b2.Value.GetPrimaryKind();
            b2 = ac.Value;
            TextPosition ai = b2.Value.GetSecondaryKind();
            // A plain pair is only merged when the neighbour's anchor kind is Subscript or
            // IsHyphenSplit accepts it. If either side is already a ScriptedAtom, this test is
            // bypassed.
            if (!(ad.GetCurrent() is ScriptedAtom) && !(ae.GetCurrent() is ScriptedAtom) && ai != TextPosition.Subscript && !GeometryRules.IsHyphenSplit(af, ag, ah))
            {
                continue;
            }
            // A neighbour atom that already has superscripts, or has subscripts while its anchor
            // kind is Subscript, is not nested again.
            ScriptedAtom aj = ae.GetCurrent() as ScriptedAtom;
            if (aj != null && (aj.HasSuperscripts() || (ai == TextPosition.Subscript && aj.HasSubscripts())))
            {
                continue;
            }
            bool ak = false;
            // If l also claimed a below-row neighbour through the same anchor, and that
            // neighbour's label is longer than one character, this above-row merge is dropped.
            if (e.ContainsKey(ad))
            {
                IEnumerator<GridCursor> al = e[ad].GetEnumerator();
                try
                {
                    while (al.MoveNext())
                    {
                        GridCursor am = al.Current;
                        b2 = c[am];
                        if ((object)b2.Value.GetPrimary() == af && am.GetCurrent().GetLabel().Length > 1)
                        {
                            ak = true;
                            break;
                        }
                    }
                }
                finally
                {
                    al.Dispose();
                }
            }
            if (!ak)
            {
                // The neighbour is added as a superscript of l, and the result replaces l in its
                // slot.
                ad.SetCurrent(CombineElements(ad.GetCurrent(), ae.GetCurrent(), true));
                ae.ClearCurrent();
                ab = true;
            }
        }
        // Same checks with the roles of above and below swapped, attaching below-row neighbours as
        // subscripts.
        foreach (KeyValuePair<GridCursor, KeyValuePair<GridCursor, ScriptPair>> an in c)
        {
            if (an.Key.GetCurrent().IsEmpty())
            {
                continue;
            }
            KeyValuePair<GridCursor, ScriptPair> b2 = an.Value;
            if (b2.Key.GetCurrent().IsEmpty())
            {
                continue;
            }
            b2 = an.Value;
            GridCursor ao = b2.Key;
            GridCursor ap = an.Key;
            b2 = an.Value;
            ShapeElement3 aq = b2.Value.GetPrimary();
            b2 = an.Value;
            ShapeElement3 ar = b2.Value.GetSecondary();
            b2 = an.Value;
            TextPosition @as = b2.Value.GetPrimaryKind();
            b2 = an.Value;
            TextPosition at = b2.Value.GetSecondaryKind();
            if (!(ao.GetCurrent() is ScriptedAtom) && !(ap.GetCurrent() is ScriptedAtom) && at != TextPosition.Superscript && !GeometryRules.IsHyphenSplit(aq, ar, @as))
            {
                continue;
            }
            ScriptedAtom au = ap.GetCurrent() as ScriptedAtom;
            if (au != null && (au.HasSubscripts() || (at == TextPosition.Superscript && au.HasSuperscripts())))
            {
                continue;
            }
            bool av = false;
            if (d.ContainsKey(ao))
            {
                IEnumerator<GridCursor> aw = d[ao].GetEnumerator();
                try
                {
                    while (aw.MoveNext())
                    {
                        GridCursor ax = aw.Current;
                        b2 = b[ax];
                        if ((object)b2.Value.GetPrimary() == aq && ax.GetCurrent().GetLabel().Length > 1)
                        {
                            av = true;
                            break;
                        }
                    }
                }
                finally
                {
                    aw.Dispose();
                }
            }
            if (!av)
            {
                // The neighbour is added as a subscript of l, and the result replaces l in its
                // slot.
                ao.SetCurrent(CombineElements(ao.GetCurrent(), ap.GetCurrent(), false));
                ap.ClearCurrent();
                ab = true;
            }
        }
        return ab;
    }

    /// <summary>
    /// This is the Standard-mode pass. It merges stacked elements into whichever is in the wider
    /// row. The result e is set when anything is merged.
    /// </summary>
    private static bool MergeStackedRows(RegionLayout a)
    {
        bool b = false;
        List<GridCursor> c = CollectByRowWidth(a);
        foreach (GridCursor d in c)
        {
            bool e = false;
            GridCursor f = d;
            // Neighbours found with 0.75 thresholds are merged into f only if ShouldMerge and
            // AreMergeable both hold. f.GetCurrent() is re-read each time, so later checks see the
            // grown element.
            foreach (GridCursor h in a.FindPreviousRowAll(f, 0.75f, 0.75f))
            {
                if (!GeometryRules.ShouldMerge(f.GetCurrent(), h.GetCurrent()) || !GeometryRules.AreMergeable(f.GetCurrent(), h.GetCurrent(), a))
                {
                    continue;
                }
                // An upper neighbour is not absorbed if it is a ScriptedAtom that already carries
                // superscripts.
                if (!(h.GetCurrent() is ScriptedAtom) || !((ScriptedAtom)h.GetCurrent()).HasSuperscripts())
                {
                    // The element in the wider row becomes the base. If f's row is narrower, h is
                    // the base and f joins it as a subscript. Otherwise h joins f as a
                    // superscript. Either way the result is stored at f and h is cleared.
                    if (IsNarrowerRow(f, h))
                    {
                        f.SetCurrent(CombineElements(h.GetCurrent(), f.GetCurrent(), false));
                    }
                    else
                    {
                        f.SetCurrent(CombineElements(f.GetCurrent(), h.GetCurrent(), true));
                    }
                    h.ClearCurrent();
                    e = true;
                }
            }
            // Lower neighbours are handled the same way with the roles swapped: atoms already
            // carrying subscripts are skipped, and the narrower side becomes the superscript.
            foreach (GridCursor i in a.FindNextRowAll(f, 0.75f, 0.75f))
            {
                if (!GeometryRules.ShouldMerge(f.GetCurrent(), i.GetCurrent()) || !GeometryRules.AreMergeable(f.GetCurrent(), i.GetCurrent(), a))
                {
                    continue;
                }
                if (!(i.GetCurrent() is ScriptedAtom) || !((ScriptedAtom)i.GetCurrent()).HasSubscripts())
                {
                    if (IsNarrowerRow(f, i))
                    {
                        f.SetCurrent(CombineElements(i.GetCurrent(), f.GetCurrent(), true));
                    }
                    else
                    {
                        f.SetCurrent(CombineElements(f.GetCurrent(), i.GetCurrent(), false));
                    }
                    i.ClearCurrent();
                    e = true;
                }
            }
            b |= e;
        }
        return b;
    }

    /// <summary>
    /// Compares the widths of the rows that hold the two cursors, not the widths of the elements
    /// themselves.
    /// </summary>
    private static bool IsNarrowerRow(GridCursor a, GridCursor b)
    {
        return a.GetRow().GetBounds2().Width < b.GetRow().GetBounds2().Width;
    }

    /// <summary>
    /// Makes b a superscript (c true) or subscript of a. If a is already a ScriptedAtom, it is
    /// extended and returned; if it is a ShapeElement3, it is wrapped in a new ScriptedAtom first.
    /// Any other node type throws.
    /// </summary>
    internal static PathNode2 CombineElements(PathNode2 a, PathNode2 b, bool c)
    {
        ScriptedAtom d;
        PathNode2 e = a;
        if (e is ScriptedAtom f)
        {
            // In non-Standard mode the radius is the raw offset b.Y minus base.Y. In Standard mode
            // it is (base.Y minus b.Y) divided by the base's rotation. For example, a base Y of
            // 100, b Y of 90 and rotation of 2 give 5 in Standard mode and -10 otherwise.
            if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetMode() != LayoutMode.Standard)
            {
                b.SetRadius(-(f.GetLocation().Y - b.GetLocation().Y));
            }
            else
            {
                b.SetRadius((f.GetLocation().Y - b.GetLocation().Y) / f.GetRotation());
            }
            if (c)
            {
                f.AddSuperscript(b);
            }
            else
            {
                f.AddSubscript(b);
            }
            d = f;
        }
        else if (a is ShapeElement3 g)
        {
            d = new ScriptedAtom(g);
            if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetMode() != LayoutMode.Standard)
            {
                b.SetRadius(-(d.GetLocation().Y - b.GetLocation().Y));
            }
            else
            {
                b.SetRadius((d.GetLocation().Y - b.GetLocation().Y) / d.GetRotation());
            }
            if (c)
            {
                d.AddSuperscript(b);
            }
            else
            {
                d.AddSubscript(b);
            }
        }
        else
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580687707));
        }
        return d;
    }

    /// <summary>
    /// Nodes that are not ShapeElement3 always count as word-like, as do labels longer than one
    /// character. A single-character label counts only if it is neither a symbol nor punctuation.
    /// </summary>
    internal static bool IsWordLike(PathNode2 a)
    {
        if (!(a is ShapeElement3 b))
        {
            return true;
        }
        if (b.GetLabel().Length <= 1)
        {
            return !char.IsSymbol(b.GetLabel()[0]) && !char.IsPunctuation(b.GetLabel()[0]);
        }
        return true;
    }

    /// <summary>
    /// Letters, digits, punctuation and symbols count as word-like. Any other character counts only
    /// if its code is above U+A7F8.
    /// </summary>
    internal static bool IsWordLike(char a)
    {
        if (!char.IsLetterOrDigit(a) && !char.IsPunctuation(a) && !char.IsSymbol(a))
        {
            return a > '\ua7f8';
        }
        return true;
    }

    /// <summary>
    /// Like IsWordLike(char), but symbols such as '+' are excluded unless their code is above
    /// U+A7F8.
    /// </summary>
    internal static bool IsLeadingWordChar(char a)
    {
        if (!char.IsLetterOrDigit(a) && !char.IsPunctuation(a))
        {
            return a > '\ua7f8';
        }
        return true;
    }

    /// <summary>
    /// Re-splits the atom's flat element list into base, superscripts and subscripts by comparing
    /// neighbouring elements' rotations. The array d records each element's role: 0 for base, 1 for
    /// superscript, 2 for subscript. If any script is found, the atom is cleared and refilled in
    /// the original order.
    /// </summary>
    internal static void AdjustScriptOffsets(ScriptedAtom a)
    {
        IList<PathNode2> b = new List<PathNode2>();
        bool c = false;
        if (a.CountElements() > 0)
        {
            b.Add(a[0]);
        }
        // The list b is filled in element order, one entry per element, so b[l] lines up with d[l]
        // in the rebuild loop.
        int[] d = new int[a.CountElements()];
        for (int e = 1; e < a.CountElements(); e++)
        {
            PathNode2 f = a[e - 1];
            PathNode2 g = a[e];
            b.Add(g);
            double h = Math.Min(LayoutMath.VerticalOverlapOfElements(f, g), LayoutMath.VerticalOverlapOfElements(g, f));
            double i = LayoutMath.HorizontalGapBetween(g, f);
            // Only pairs that overlap vertically by less than 0.75 and whose horizontal gap is
            // below 1.0 are considered.
            if (h < 0.75 && i < 1.0)
            {
                // The previous element is between 1.15 and 2.5 times the size of g, so g and its
                // following run are treated as scripts of f. For example, rotations of 12 and 8
                // give a ratio of 1.5.
                if (f.GetRotation() / g.GetRotation() > 1.15f && f.GetRotation() / g.GetRotation() < 2.5f)
                {
                    float j = f.GetPosition().Y;
                    if (!j.Equals(g.GetPosition().Y))
                    {
                        if (IsWordLike(f.GetLabel()[f.GetLabel().Length - 1]) && IsLeadingWordChar(g.GetLabel()[0]))
                        {
                            // The role is superscript if f's Y exceeds g's Y minus 5/rotation. For
                            // example, with f.Y = 50, g.Y = 52 and a rotation of 8, 50 > 51.375 is
                            // false, so the role is 2.
                            d[e] = ((f.GetBounds2().Y > g.GetBounds2().Y - 5f / g.GetRotation()) ? 1 : 2);
                            a[e].SetRadius(TextMeasureContext.GetCurrent().GetLayoutEngine().GetMode() != LayoutMode.Standard ? -(f.GetPosition().Y - a[e].GetPosition().Y) : (f.GetPosition().Y - a[e].GetPosition().Y) / f.GetRotation());
                            int k = e + 1;
                            // The run continues while the elements share g's rotation, still
                            // overlap f by less than 0.75, and sit less than 0.75 from their
                            // predecessor.
                            while (k < a.CountElements())
                            {
                                j = g.GetRotation();
                                if (!j.Equals(a[k].GetRotation()))
                                {
                                    break;
                                }
                                if (!(Math.Min(LayoutMath.VerticalOverlapOfElements(a[k], f), LayoutMath.VerticalOverlapOfElements(f, a[k])) < 0.75f) || !(LayoutMath.HorizontalGapBetween(a[k], a[k - 1]) < 0.75))
                                {
                                    break;
                                }
                                d[k] = ((f.GetBounds2().Y > a[k].GetBounds2().Y - 5f / g.GetRotation()) ? 1 : 2);
                                a[k].SetRadius(TextMeasureContext.GetCurrent().GetLayoutEngine().GetMode() != LayoutMode.Standard ? -(f.GetPosition().Y - a[k].GetPosition().Y) : (f.GetPosition().Y - a[k].GetPosition().Y) / f.GetRotation());
                                b.Add(a[k]);
                                k++;
                            }
                            c = true;
                            if (k < a.CountElements())
                            {
                                b.Add(a[k]);
                            }
                            // The loop's e++ then moves to the element after a[k]. a[k] itself was
                            // added to b as a base and is never compared with the run's last
                            // element.
                            e = k;
                            continue;
                        }
                    }
                }
                // The reverse case: g is larger, so f and the elements before it with f's rotation
                // become scripts of g.
                if (g.GetRotation() / f.GetRotation() > 1.15f && g.GetRotation() / f.GetRotation() < 2.5f)
                {
                    float j = f.GetPosition().Y;
                    if (!j.Equals(g.GetPosition().Y) && IsLeadingWordChar(f.GetLabel()[f.GetLabel().Length - 1]) && IsWordLike(g.GetLabel()[0]))
                    {
                        d[e - 1] = ((f.GetBounds2().Y - 5f / f.GetRotation() < g.GetBounds2().Y) ? 1 : 2);
                        a[e - 1].SetRadius(TextMeasureContext.GetCurrent().GetLayoutEngine().GetMode() != LayoutMode.Standard ? -(g.GetPosition().Y - a[e - 1].GetPosition().Y) : (g.GetPosition().Y - a[e - 1].GetPosition().Y) / g.GetRotation());
                        for (int k = e - 2; k >= 0; k--)
                        {
                            j = f.GetRotation();
                            if (!j.Equals(a[k].GetRotation()))
                            {
                                break;
                            }
                            // The backward walk stops at an element that already has a role, so a
                            // run claimed earlier is not reassigned.
                            if (!(Math.Min(LayoutMath.VerticalOverlapOfElements(a[k], g), LayoutMath.VerticalOverlapOfElements(g, a[k])) < 0.75f) || !(LayoutMath.HorizontalGapBetween(a[k + 1], a[k]) < 0.75) || d[k] != 0)
                            {
                                break;
                            }
                            d[k] = ((a[k].GetBounds2().Y - 5f / a[k].GetRotation() < g.GetBounds2().Y) ? 1 : 2);
                            a[k].SetRadius(TextMeasureContext.GetCurrent().GetLayoutEngine().GetMode() != LayoutMode.Standard ? -(g.GetPosition().Y - a[k].GetPosition().Y) : (g.GetPosition().Y - a[k].GetPosition().Y) / g.GetRotation());
                        }
                        c = true;
                    }
                }
            }
        }
        // Nothing changes unless at least one script was found.
        if (!c)
        {
            return;
        }
        // Rows and bounds are reset so that the Add calls below rebuild the atom from scratch in
        // the original order.
        a.ResetRows();
        a.ClearBounds();
        for (int l = 0; l < b.Count; l++)
        {
            switch (d[l])
            {
                case 0:
                    a.AddElement(b[l]);
                    break;
                case 1:
                    a.AddSuperscript(b[l]);
                    break;
                case 2:
                    a.AddSubscript(b[l]);
                    break;
            }
        }
    }

    /// <summary>
    /// Holds the result of one candidate pairing: the anchor inside the base element (primary), the
    /// anchor inside the neighbour (secondary), the position kind each was found at, and the
    /// overlap score used to pick between competing bases.
    /// </summary>
    private sealed class ScriptPair
    {
        private ShapeElement3 primary;
        private ShapeElement3 secondary;
        private TextPosition primaryKind;
        private TextPosition secondaryKind;
        private float score;

        internal ScriptPair(ShapeElement3 a, ShapeElement3 b, TextPosition c, TextPosition d, float e)
        {
            primary = a;
            secondary = b;
            primaryKind = c;
            secondaryKind = d;
            score = e;
        }

        internal ShapeElement3 GetPrimary()
        {
            ScriptPair a = this;
            return a.primary;
        }

        internal ShapeElement3 GetSecondary()
        {
            ScriptPair a = this;
            return a.secondary;
        }

        internal TextPosition GetPrimaryKind()
        {
            ScriptPair a = this;
            return a.primaryKind;
        }

        internal TextPosition GetSecondaryKind()
        {
            ScriptPair a = this;
            return a.secondaryKind;
        }

        internal float GetScore()
        {
            ScriptPair a = this;
            return a.score;
        }
    }
}
