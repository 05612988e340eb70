/*
 * Collapses runs of mergeable items in a graphics-state list into a few inserted records.
 * ProcessSequence removes each run from the list and splits it around at most one OperatorRange
 * into before and after lists. The constructor snapshots each item's content as an offset, and
 * Normalize nulls the offsets of dropped items and collapses separator runs. Emit then inserts
 * ValueRecord, Segment and StatusDescriptor entries with the summed offsets, passing in a
 * ProxyNode for the range or a FallbackNode when there is none. MarkBoundaries later finds those
 * node types as items' parent nodes and has them apply the stored offsets.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class SegmentMerger2
{
    /// <summary>
    /// Wraps the range's parent node, skipping NestedNode wrappers via GetNext. Because GetNext
    /// returns that target, a walk continues past the proxy at the real node.
    /// </summary>
    internal sealed class ProxyNode : NodeBase6
    {
        private SegmentMerger2 owner;

        private NodeBase6 target;

        public ProxyNode(SegmentMerger2 owner, OperatorRange range)
            : base((ILayoutNode2)null)
        {
            this.owner = owner;
            target = range.GetParentNode();
            while (target is NestedNode)
            {
                target = target.GetNext();
            }
        }

        public SegmentMerger2 GetOwner()
        {
            SegmentMerger2 result = owner;
            return result;
        }

        /// <summary>
        /// A boundary call with Start applies the after declarations, and a boundary call with any
        /// other position applies the before ones. A non-boundary call applies allItems with
        /// allOffsets, whose only possible change is separator resolution; position is then
        /// ignored.
        /// </summary>
        public void Apply(bool applyBoundary, Position3 position)
        {
            if (applyBoundary)
            {
                if (Position3.Start == position)
                {
                    for (int i = 0; i < owner.afterItems.Length; i++)
                    {
                        owner.afterItems[i].Apply(owner.afterOffsets[i]);
                    }

                    return;
                }

                for (int j = 0; j < owner.beforeItems.Length; j++)
                {
                    owner.beforeItems[j].Apply(owner.beforeOffsets[j]);
                }

                return;
            }

            for (int k = 0; k < owner.allItems.Length; k++)
            {
                owner.allItems[k].Apply(owner.allOffsets[k]);
            }
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1579533452));
            stringBuilder.Append(target);
            stringBuilder.Append(')');
            return stringBuilder.ToString();
        }

        public NodeBase6 GetTarget()
        {
            NodeBase6 result = target;
            return result;
        }

        public override NodeBase6 GetNext()
        {
            NodeBase6 result = target;
            return result;
        }
    }

    internal sealed class FallbackNode : NodeBase6
    {
        private SegmentMerger2 owner;

        public FallbackNode(SegmentMerger2 owner)
            : base((ILayoutNode2)null)
        {
            this.owner = owner;
        }

        public SegmentMerger2 GetOwner()
        {
            SegmentMerger2 result = owner;
            return result;
        }

        /// <summary>
        /// Valid only for a merger built without a range. Trimmed declarations receive their null
        /// offset.
        /// </summary>
        public void ApplyRemaining()
        {
            if (owner.operatorRange != null)
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1579533486));
            }

            for (int i = 0; i < owner.afterItems.Length; i++)
            {
                owner.afterItems[i].Apply(owner.afterOffsets[i]);
            }
        }

        public string GetDescription()
        {
            return StringDecoder2.GetString(1579534173);
        }
    }

    /// <summary>
    /// After construction, beforeItems and afterItems begin with the range's extra and child items
    /// respectively.
    /// </summary>
    private PropertyDeclaration[] beforeItems;

    private OperatorRange operatorRange;

    private PropertyDeclaration[] afterItems;

    /// <summary>
    /// The run exactly as collected, without the range's own extra and child items.
    /// </summary>
    private PropertyDeclaration[] allItems;

    /// <summary>
    /// Each offset array parallels its item array. A null entry marks a dropped item, which Sum
    /// then skips.
    /// </summary>
    private IntVector3[] beforeOffsets;

    private IntVector3[] afterOffsets;

    private IntVector3[] allOffsets;

    /// <summary>
    /// Set when the run began at the first list item; atEnd is set when the run reached the end of
    /// the list.
    /// </summary>
    private bool atStart;

    private bool atEnd;

    private SegmentMerger2(System.Collections.Generic.List<WxyHolderBase> before, OperatorRange range, System.Collections.Generic.List<WxyHolderBase> after, bool atStart, bool atEnd)
    {
        this.atStart = atStart;
        this.atEnd = atEnd;
        int total = 0;
        if (before != null)
        {
            total += before.Count;
        }

        if (after != null)
        {
            total += after.Count;
        }

        // allItems is filled before the range's items are prepended. InsertRange then modifies the
        // caller's before and after lists directly.
        allItems = new PropertyDeclaration[total];
        allOffsets = new IntVector3[total];
        int position = 0;
        IQueue<WxyHolderBase> cursor;
        if (before != null)
        {
            cursor = new ListCursor3<WxyHolderBase>(before);
            while (cursor.MoveNext())
            {
                allItems[position] = (PropertyDeclaration)(object)cursor.Next();
                allOffsets[position] = allItems[position].GetContent();
                position++;
            }
        }

        if (after != null)
        {
            cursor = new ListCursor3<WxyHolderBase>(after);
            while (cursor.MoveNext())
            {
                allItems[position] = (PropertyDeclaration)(object)cursor.Next();
                allOffsets[position] = allItems[position].GetContent();
                position++;
            }
        }

        if (range != null)
        {
            if (range.ExtraItems() != null)
            {
                before.InsertRange(0, range.ExtraItems().ConvertAll((PropertyDeclaration i) => i));
            }

            if (range.ChildItems() != null)
            {
                after.InsertRange(0, range.ChildItems().ConvertAll((PropertyDeclaration i) => i));
            }
        }

        if (before != null)
        {
            beforeItems = new PropertyDeclaration[before.Count];
            beforeOffsets = new IntVector3[beforeItems.Length];
            position = 0;
            cursor = new ListCursor3<WxyHolderBase>(before);
            while (cursor.MoveNext())
            {
                beforeItems[position] = (PropertyDeclaration)(object)cursor.Next();
                beforeOffsets[position] = beforeItems[position].GetContent();
                position++;
            }
        }

        operatorRange = range;
        if (after != null)
        {
            afterItems = new PropertyDeclaration[after.Count];
            afterOffsets = new IntVector3[afterItems.Length];
            position = 0;
            cursor = new ListCursor3<WxyHolderBase>(after);
            while (cursor.MoveNext())
            {
                afterItems[position] = (PropertyDeclaration)(object)cursor.Next();
                afterOffsets[position] = afterItems[position].GetContent();
                position++;
            }
        }

        // Runs last, so every offset is final before Emit reads it.
        Normalize();
    }

    /// <summary>
    /// Needs equal-length arrays whose elements are strings, otherwise the cast fails. It builds a
    /// decoded prefix, then name/value pairs joined by '/' with a decoded separator between pairs,
    /// and closes with ']'.
    /// </summary>
    private static string FormatPairs(object[] names, object[] values)
    {
        if (names.Length != values.Length)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579534177));
        }

        StringBuilder stringBuilder = new StringBuilder(StringDecoder2.GetString(1580709942));
        for (int i = 0; i < names.Length; i++)
        {
            if (i > 0)
            {
                stringBuilder.Append(StringDecoder2.GetString(1580704150));
            }

            stringBuilder.Append((string)names[i]);
            stringBuilder.Append('/');
            stringBuilder.Append((string)values[i]);
        }

        stringBuilder.Append(']');
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Nulls every empty, unlocked, non-hidden Removable anywhere in the array; reverse only
    /// changes the visiting order.
    /// </summary>
    private static void ClearRemovable(NodeBase5[] items, IntVector3[] offsets, bool reverse)
    {
        for (int i = 0; i < items.Length; i++)
        {
            int index = ((!reverse) ? i : (items.Length - 1 - i));
            if (items[index] is Removable)
            {
                Removable removable = (Removable)(object)items[index];
                if (removable.IsEmpty() && !removable.IsLocked() && !removable.IsHidden())
                {
                    offsets[index] = null;
                }
            }
        }
    }

    /// <summary>
    /// Scans from the chosen end, nulling empty non-Removable items until it reaches a live
    /// Removable or a non-empty item. Offsets that are already null are skipped and do not stop the
    /// scan, including those cleared by ClearRemovable just before.
    /// </summary>
    private static void ClearLeadingEmpty(NodeBase5[] items, IntVector3[] offsets, bool reverse)
    {
        for (int i = 0; i < items.Length; i++)
        {
            int index = ((!reverse) ? i : (items.Length - 1 - i));
            if (offsets[index] != null)
            {
                if ((object)items[index] is Removable || !items[index].IsEmpty())
                {
                    break;
                }

                offsets[index] = null;
            }
        }
    }

    /// <summary>
    /// Resolves one separator run from first to last. If any live separator is mandatory, only the
    /// mandatory ones survive. Otherwise the highest priority survives, then the highest content Y.
    /// If several still remain, all but the last are dropped, and the last gets the survivors'
    /// maximum X, minimum Z and its own Y. Example: X values 2, 5, 3 and Z values 4, 1, 6 leave the
    /// last separator with X 5 and Z 1.
    /// </summary>
    private static void ResolveSeparators(NodeBase5[] items, IntVector3[] offsets, int first, int last)
    {
        int count = 0;
        bool hasMandatory = false;
        SeparatorNode separator;
        for (int i = first; i <= last; i++)
        {
            if (offsets[i] != null)
            {
                count++;
                // The loop stops at the first mandatory separator, so count only tells whether any
                // live separator exists.
                separator = (SeparatorNode)(object)items[i];
                if (separator.IsMandatory())
                {
                    hasMandatory = true;
                    break;
                }
            }
        }

        if (count == 0)
        {
            return;
        }

        if (hasMandatory)
        {
            for (int i = first; i <= last; i++)
            {
                if (offsets[i] != null)
                {
                    separator = (SeparatorNode)(object)items[i];
                    if (!separator.IsMandatory())
                    {
                        offsets[i] = null;
                    }
                }
            }

            return;
        }

        int maxPriority = int.MinValue;
        for (int i = first; i <= last; i++)
        {
            if (offsets[i] != null)
            {
                separator = (SeparatorNode)(object)items[i];
                maxPriority = Math.Max(maxPriority, separator.GetPriority());
            }
        }

        count = 0;
        int maxY = int.MinValue;
        for (int i = first; i <= last; i++)
        {
            if (offsets[i] != null)
            {
                separator = (SeparatorNode)(object)items[i];
                if (separator.GetPriority() != maxPriority)
                {
                    offsets[i] = null;
                    continue;
                }

                maxY = Math.Max(maxY, separator.GetContent().GetY());
                count++;
            }
        }

        if (count <= 1)
        {
            return;
        }

        count = 0;
        for (int i = first; i <= last; i++)
        {
            if (offsets[i] != null)
            {
                separator = (SeparatorNode)(object)items[i];
                if (separator.GetContent().GetY() < maxY)
                {
                    offsets[i] = null;
                    continue;
                }

                count++;
            }
        }

        if (count <= 1)
        {
            return;
        }

        int maxX = int.MinValue;
        int minZ = int.MaxValue;
        for (int i = first; i <= last; i++)
        {
            if (offsets[i] != null)
            {
                separator = (SeparatorNode)(object)items[i];
                maxX = Math.Max(maxX, separator.GetContent().GetX());
                minZ = Math.Min(minZ, separator.GetContent().GetZ());
                if (count > 1)
                {
                    offsets[i] = null;
                    count--;
                }
                else
                {
                    offsets[i] = IntVector3.Create(maxX, offsets[i].GetY(), minZ);
                }
            }
        }
    }

    /// <summary>
    /// Splits the items into maximal separator runs and resolves each one; null entries do not end
    /// a run, and the item that ends a run is skipped. For example, [A,S1,S2,B,S3] resolves indices
    /// 1–2, then 4–4.
    /// </summary>
    private static void ResolveSeparators(NodeBase5[] items, IntVector3[] offsets)
    {
        int start = 0;
        int i = start;
        while (i < items.Length)
        {
            if (items[i] is SeparatorNode)
            {
                for (; i < items.Length; i++)
                {
                    if (items[i] != null && !((object)items[i] is SeparatorNode))
                    {
                        break;
                    }
                }

                ResolveSeparators(items, offsets, start, i - 1);
            }

            i++;
            start = i;
        }
    }

    private bool HasBeforeItems()
    {
        bool result = beforeItems != null && beforeItems.Length != 0;
        return result;
    }

    private bool HasAfterItems()
    {
        bool result = afterItems != null && afterItems.Length != 0;
        return result;
    }

    private void Normalize()
    {
        // With a range, before is trimmed from its end and after from its start, which are the
        // sides next to the range. Separator runs are then resolved in the before, after and all
        // lists.
        if (operatorRange != null)
        {
            if (HasBeforeItems())
            {
                ClearRemovable(beforeItems, beforeOffsets, true);
                ClearLeadingEmpty(beforeItems, beforeOffsets, true);
                ResolveSeparators(beforeItems, beforeOffsets);
            }

            if (HasAfterItems())
            {
                ClearRemovable(afterItems, afterOffsets, false);
                ClearLeadingEmpty(afterItems, afterOffsets, false);
                ResolveSeparators(afterItems, afterOffsets);
            }

            if (allItems != null)
            {
                ResolveSeparators(allItems, allOffsets);
            }

            return;
        }

        // Without a range, trimming applies to after at the list start and to before at the list
        // end.
        if (atStart)
        {
            ClearRemovable(afterItems, afterOffsets, false);
            ClearLeadingEmpty(afterItems, afterOffsets, false);
        }

        if (atEnd)
        {
            ClearRemovable(beforeItems, beforeOffsets, true);
            ClearLeadingEmpty(beforeItems, beforeOffsets, true);
        }

        // Moves any before items into after. If both sides held items, before is still non-empty
        // after the swap and the method throws.
        if (HasBeforeItems())
        {
            PropertyDeclaration[] array = afterItems;
            IntVector3[] array2 = afterOffsets;
            afterItems = beforeItems;
            afterOffsets = beforeOffsets;
            beforeItems = array;
            beforeOffsets = array2;
            if (HasBeforeItems())
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1579534103));
            }
        }

        ResolveSeparators(afterItems, afterOffsets);
    }

    /// <summary>
    /// Adds only non-null offsets, so an all-null or empty array yields Zero.
    /// </summary>
    private static IntVector3 Sum(IntVector3[] offsets)
    {
        IntVector3 result = IntVector3.Zero;
        for (int i = 0; i < offsets.Length; i++)
        {
            if (offsets[i] != null)
            {
                result = result.Add(offsets[i]);
            }
        }

        return result;
    }

    private void Emit(IQueue<IGraphicsState2> queue)
    {
        IntVector3 beforeSum = Sum(beforeOffsets);
        IntVector3 afterSum = Sum(afterOffsets);
        NodeBase6 fallback;
        bool emittedAfter = false;
        if (operatorRange != null)
        {
            if (beforeSum.IsNonZero())
            {
                queue.Insert(new ValueRecord(0, OperandBase.DefaultLimit, false, (NodeBase6)null, true));
                queue.Insert(new Segment(beforeSum, (NodeBase6)null, true));
                if (operatorRange.IsSelectable())
                {
                    queue.Insert(new StatusDescriptor(0, null, true));
                }
            }

            // The range record is always inserted and carries a ProxyNode for this merger.
            queue.Insert(new ValueRecord(operatorRange.Position(), operatorRange.Index(), false, operatorRange.Code(), new ProxyNode(this, operatorRange), false));
            // A range index at or below -DefaultLimit stops after the range record, so neither the
            // correction segment nor the after segment is emitted.
            if (operatorRange.Index() <= -OperandBase.DefaultLimit)
            {
                return;
            }

            // A correction segment carries the differences in Y, ZMinusY and YMinusX between the
            // full run's offsets and the trimmed before and after sums. It is inserted only when
            // at least one difference is non-zero.
            IntVector3 total = Sum(allOffsets);
            IntVector3 combined = beforeSum.Add(afterSum);
            int deltaY = total.GetY() - combined.GetY();
            int deltaZMinusY = total.ZMinusY() - combined.ZMinusY();
            int deltaYMinusX = total.YMinusX() - combined.YMinusX();
            if (deltaY != 0 || deltaZMinusY != 0 || deltaYMinusX != 0)
            {
                queue.Insert(new Segment(deltaY, deltaZMinusY, deltaYMinusX, (NodeBase6)null, true));
            }
        }
        else if (beforeSum.IsNonZero())
        {
            // Without a range, Normalize leaves before empty, so a non-zero before sum throws.
            throw new InvalidOperationException(StringDecoder2.GetString(1579534295));
        }

        fallback = null;
        if (operatorRange == null)
        {
            fallback = new FallbackNode(this);
        }

        // Without a range, a StatusDescriptor carrying the FallbackNode is inserted even when
        // there is nothing after.
        if (afterSum.IsNonZero() || fallback != null)
        {
            queue.Insert(new StatusDescriptor(0, fallback, true));
        }

        if (afterSum.IsNonZero())
        {
            queue.Insert(new ValueRecord(0, OperandBase.DefaultLimit, false, (NodeBase6)null, true));
            queue.Insert(new Segment(afterSum, (NodeBase6)null, true));
            emittedAfter = true;
        }

        // A run that reached the list end and emitted an after segment is closed by one more
        // StatusDescriptor.
        if (atEnd && emittedAfter)
        {
            queue.Insert(new StatusDescriptor(0, null, true));
        }
    }

    public static void ProcessSequence(System.Collections.Generic.List<IGraphicsState2> items)
    {
        bool isFirst = true;
        bool reachedEnd = false;
        bool canAdvance = false;
        List<WxyHolderBase> before = new List<WxyHolderBase>();
        List<WxyHolderBase> after = new List<WxyHolderBase>();
        IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(items);
        while (cursor.MoveNext())
        {
            WxyHolderBase item = (WxyHolderBase)(object)cursor.Next();
            if (item.IsMergeable())
            {
                OperatorRange range = item as OperatorRange;
                before.Clear();
                after.Clear();
                List<WxyHolderBase> current;
                // A run that starts with a range puts everything into after. Otherwise items go
                // into before until a range is met, and the range itself is removed but never
                // added to a list.
                if (range != null)
                {
                    current = after;
                }
                else
                {
                    current = before;
                    current.Add(item);
                }

                cursor.RemoveCurrent();
                reachedEnd = true;
                canAdvance = true;
                while (cursor.MoveNext())
                {
                    item = cursor.Next().GetHolder();
                    // A second range ends the run. Clearing canAdvance leaves the cursor in place,
                    // so the outer loop can reach that range next.
                    if (item is OperatorRange && range != null)
                    {
                        canAdvance = false;
                        reachedEnd = false;
                        break;
                    }

                    if (current == before && item is OperatorRange)
                    {
                        range = (OperatorRange)(object)item;
                        cursor.RemoveCurrent();
                        current = after;
                    }
                    else if (item.IsMergeable())
                    {
                        current.Add(item);
                        cursor.RemoveCurrent();
                    }
                    else
                    {
                        reachedEnd = false;
                        break;
                    }
                }

                // Without a range, after is always empty here. When the run did not reach the list
                // end, its items are swapped into after.
                if (range == null && after.Count == 0 && !reachedEnd)
                {
                    List<WxyHolderBase> swap = after;
                    after = before;
                    before = swap;
                }

                // isFirst is cleared after the first outer item, so atStart holds only for a run
                // that begins at index 0. reachedEnd holds only when the inner loop ran off the
                // list.
                SegmentMerger2 merger = new SegmentMerger2(before, range, after, isFirst, reachedEnd);
                if (!reachedEnd)
                {
                    // Steps back over the item that stopped the run before emitting. Afterwards,
                    // only a stop on a non-mergeable item steps forward over it again.
                    cursor.Previous();
                }

                merger.Emit(cursor);
                if (!reachedEnd & canAdvance)
                {
                    cursor.Next();
                }
            }

            isFirst = false;
        }
    }

    /// <summary>
    /// Over first to last: the previous item's proxy applies its after side, and the last item's
    /// proxy applies its before side. Every other proxy in range applies all its declarations, and
    /// each fallback applies its remaining after declarations.
    /// </summary>
    public static void MarkBoundaries(System.Collections.Generic.List<IGraphicsState2> items, int first, int last, int previous)
    {
        OperandBase operand = null;
        // A negative index means there is no previous item.
        if (previous >= 0)
        {
            operand = (OperandBase)(object)items[previous].GetHolder();
        }

        SegmentMerger2.ProxyNode startNode = null;
        SegmentMerger2.ProxyNode endNode = null;
        if (operand != null && operand.IsFocusable())
        {
            NodeBase6 node = operand.GetParentNode();
            if (node is SegmentMerger2.ProxyNode)
            {
                startNode = (SegmentMerger2.ProxyNode)(object)node;
                startNode.Apply(true, Position3.Start);
            }
        }

        // The last item is cast directly, whereas the previous item is reached through GetHolder.
        operand = (OperandBase)(object)items[last];
        if (operand != null && operand.IsFocusable())
        {
            NodeBase6 node2 = operand.GetParentNode();
            if (node2 is SegmentMerger2.ProxyNode)
            {
                endNode = (SegmentMerger2.ProxyNode)(object)node2;
                endNode.Apply(true, Position3.Center);
            }
        }

        for (int i = first; i <= last; i++)
        {
            NodeBase6 node3 = ((OperandBase)(object)items[i]).GetParentNode();
            if (node3 is SegmentMerger2.FallbackNode)
            {
                ((SegmentMerger2.FallbackNode)(object)node3).ApplyRemaining();
                continue;
            }

            if (node3 is SegmentMerger2.ProxyNode)
            {
                ProxyNode proxy = (SegmentMerger2.ProxyNode)(object)node3;
                // Proxies already applied as start or end are skipped, so they are not applied a
                // second time in full.
                if ((object)proxy != startNode && (object)proxy != endNode)
                {
                    proxy.Apply(false, null);
                }
            }
        }
    }
}
