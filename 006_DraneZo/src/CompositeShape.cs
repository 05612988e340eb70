/// <summary>
/// Holds an ordered list of child regions on top of a base region, and merges new regions into that
/// tree by clipping, replacing and pruning children according to their fill colors. InsertInto is
/// the entry point: it walks composite targets recursively, uses Split and Partition to cut
/// existing children against the incoming region, and uses Reassign and Wrap to nest pieces under
/// new composites. Flatten and GetOutline walk the same tree depth-first and collect only leaf
/// results. IsSpecial returning true is how the static helpers recognise a node they may cast to
/// CompositeShape.
/// </summary>
internal sealed class CompositeShape : Region2
{
    /// <summary>
    /// Child order matters: Draw paints children in this order after the base region, so later
    /// children are painted over earlier ones.
    /// </summary>
    private readonly System.Collections.Generic.List<Region2> children = new System.Collections.Generic.List<Region2>();

    internal CompositeShape(PathElement element)
        : base(element)
    {
    }

    internal CompositeShape(Region2 path)
        : base(path)
    {
    }

    public override void Draw(System.Drawing.Graphics graphics, System.Drawing.PointF point)
    {
        // The base region is drawn first, and then every child is drawn at the same point, so no
        // offset is applied per child.
        base.Draw(graphics, point);

        for (int i = 0; i < this.Count(); i++)
        {
            this[i].Draw(graphics, point);
        }
    }

    internal Region2 this[int index]
    {
        // Any index outside 0 to Count()-1 throws ArgumentOutOfRangeException, and so does any
        // index on an empty list.
        get
        {
            if (index >= this.children.Count)
            {
                throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844711834));
            }

            if (this.children.Count == 0)
            {
                throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844711834));
            }

            if (index >= 0)
            {
                return this.children[index];
            }

            throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844711834));
        }

        set
        {
            // Only positions that already exist can be replaced. The setter does not update the
            // new child's parent, so callers such as InsertInto call SetParent themselves.
            if (index >= this.children.Count)
            {
                throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844711834));
            }

            if (index >= 0)
            {
                this.children[index] = value;
                return;
            }

            throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844711834));
        }
    }

    internal bool Contains(Region2 path)
    {
        // Returns InsertInto's result with this shape as the target, so the call can add, replace
        // or remove children of this shape as a side effect.
        return InsertInto(path, this);
    }

    internal RegionList Flatten()
    {
        var list = new RegionList();
        Flatten(this, list);
        return list;
    }

    internal static void Flatten(Region2 path, RegionList list)
    {
        // Composites contribute nothing themselves; only leaves whose TryJoin succeeds are
        // collected, depth-first in child order.
        if (path.IsSpecial())
        {
            var composite = (CompositeShape)path;

            for (int i = 0; i < composite.Count(); i++)
            {
                Flatten(composite[i], list);
            }
        }
        else if (path.TryJoin(out var newPath))
        {
            // The joined region is given its parent's size, so a leaf that reaches this line needs
            // a parent.
            newPath.SetSize(path.GetParent().GetSize());
            list.Add(newPath);
        }
    }

    internal SegmentList GetOutline()
    {
        var list = new SegmentList();
        GetOutline(this, list);
        return list;
    }

    private static void GetOutline(Region2 path, SegmentList list)
    {
        // Same depth-first walk as Flatten, but a leaf adds a split edge only when IsEmptyArea
        // holds; other leaves add nothing.
        if (path.IsSpecial())
        {
            var composite = (CompositeShape)path;

            for (int i = 0; i < composite.Count(); i++)
            {
                GetOutline(composite[i], list);
            }
        }
        else if (path.IsEmptyArea())
        {
            list.AddSegment(path.CreateSplitEdge());
        }
    }

    internal static bool InsertInto(Region2 source, Region2 target)
    {
        // Returns true once source has been placed in, or absorbed by, the target tree. It returns
        // false when UnionEquals fails at the top, or when no child took source and source's fill
        // matches the composite's.
        bool result = false;

        if (source.UnionEquals(target))
        {
            if (target.IsSpecial())
            {
                var composite = (CompositeShape)target;
                // collection3 gathers the pieces produced by Split and collection2 the children to
                // drop. Both are applied only after the loop so the indexed loop never sees the
                // child list change.
                var collection2 = new RegionList();
                var collection3 = new RegionList();
                for (int i = 0; i < composite.Count(); i++)
                {
                    // Children under one unit in either dimension are simply dropped. For example,
                    // bounds of 0.5 by 20 fail the width test.
                    if (composite[i].GetBounds().Width < 1.0f || composite[i].GetBounds().Height < 1.0f)
                    {
                        collection2.Add(composite[i]);
                        continue;
                    }

                    // The first child that accepts source recursively ends the scan; the deferred
                    // additions and removals gathered so far are still applied.
                    if (InsertInto(source, composite[i]))
                    {
                        result = true;
                        break;
                    }

                    if (composite[i].UnionEquals(source))
                    {
                        // A matching child with the composite's own fill adds nothing visible and
                        // is removed. Otherwise source takes that child's slot.
                        if (ArrayHelper.ColorsEqual(source.GetFillColor(), composite.GetFillColor()))
                        {
                            collection2.Add(composite[i]);
                        }
                        else
                        {
                            composite[i] = source;
                            source.SetParent(composite);
                        }

                        result = true;
                        continue;
                    }

                    // Any other child is cut against source, and its pieces replace it after the
                    // loop.
                    Split(source, composite[i], collection3, collection2);
                }

                composite.AddChildren(collection3);
                composite.RemoveChildren(collection2);
                // Children whose fill now equals the composite's are pruned after the deferred
                // updates are applied.
                RemoveRedundant(composite);
                if (!result && !ArrayHelper.ColorsEqual(source.GetFillColor(), composite.GetFillColor()))
                {
                    composite.AddChild(source);
                    result = true;
                }
            }
            else
            {
                // A leaf target becomes a composite only when the colors differ. Either way the
                // call reports success.
                if (!ArrayHelper.ColorsEqual(source.GetFillColor(), target.GetFillColor()))
                {
                    var composite2 = Wrap(target);
                    composite2.AddChild(source);
                }

                result = true;
            }
        }

        return result;
    }

    internal static void RemoveRedundant(CompositeShape path)
    {
        // Iterates from the end so that RemoveChildAt does not shift the indices still to be
        // checked.
        for (int i = path.Count() - 1; i >= 0; i--)
        {
            if (ArrayHelper.ColorsEqual(path.GetFillColor(), path[i].GetFillColor()))
            {
                path.RemoveChildAt(i);
            }
        }
    }

    internal static void Split(Region2 source, Region2 target, RegionList divUpdate, RegionList removeUpdate)
    {
        // For a composite target, each child is split first, from last to first, and its own
        // additions and removals are applied before the composite itself is partitioned.
        if (target.IsSpecial())
        {
            var composite = (CompositeShape)target;
            var collection = new RegionList();
            var collection2 = new RegionList();
            for (int num = composite.Count() - 1; num >= 0; num--)
            {
                Split(source, composite[num], collection2, collection);
            }

            composite.AddChildren(collection2);
            composite.RemoveChildren(collection);
            Partition(source, target, divUpdate, removeUpdate);
        }
        else
        {
            Partition(source, target, divUpdate, removeUpdate);
        }
    }

    internal static void Partition(Region2 source, Region2 target, RegionList divUpdate, RegionList removeUpdate)
    {
        // A null result from ClipAgainst leaves both lists untouched. An empty result removes
        // target without any replacement pieces.
        var collection = Region2.ClipAgainst(source, target);
        if (collection != null)
        {
            if (collection.Count() == 0)
            {
                removeUpdate.Add(target);
                return;
            }

            if (target.IsSpecial())
            {
                // For a composite target, its children are moved under matching pieces before
                // those pieces are reported.
                Reassign(collection, (CompositeShape)target);
            }

            divUpdate.AddRange(collection);
            removeUpdate.Add(target);
        }
    }

    internal static void Reassign(RegionList sourceDivs, CompositeShape compPath)
    {
        // Each child is attached to the first piece that passes UnionEquals with it. That piece's
        // slot is replaced by a new composite built from the piece.
        for (int i = 0; i < compPath.Count(); i++)
        {
            for (int j = 0; j < sourceDivs.Count(); j++)
            {
                if (compPath[i].UnionEquals(sourceDivs[j]))
                {
                    var path = new CompositeShape(sourceDivs[j]);
                    sourceDivs[j] = path;
                    path.AddChild(compPath[i]);
                    break;
                }
            }
        }
    }

    internal static CompositeShape Wrap(Region2 path)
    {
        // The wrapper takes the place of path in path's parent. Path itself is not made a child of
        // the wrapper here.
        var path2 = new CompositeShape(path);
        if (path.GetParent() != null)
        {
            // RemoveChild does not clear path's parent, so the second GetParent call still finds
            // the old parent. Reordering these calls would therefore change which node receives
            // the wrapper.
            path.GetParent().RemoveChild(path);
            path.GetParent().AddChild(path2);
        }

        return path2;
    }

    internal void AddChild(Region2 path)
    {
        // Appends without a duplicate check, and makes this shape the child's parent.
        this.children.Add(path);
        path.SetParent(this);
    }

    private void AddChildren(RegionList sourceDivs)
    {
        for (int i = 0; i < sourceDivs.Count(); i++)
        {
            this.AddChild(sourceDivs[i]);
        }
    }

    private void RemoveChild(Region2 path)
    {
        // Removes only the first matching entry and leaves the child's parent unchanged.
        this.children.Remove(path);
    }

    private void RemoveChildAt(int index)
    {
        this.children.RemoveAt(index);
    }

    private void RemoveChildren(RegionList div)
    {
        for (int i = 0; i < div.Count(); i++)
        {
            this.RemoveChild(div[i]);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool IsSpecial()
    {
        return true;
    }

    internal int Count()
    {
        return this.children.Count;
    }
}
