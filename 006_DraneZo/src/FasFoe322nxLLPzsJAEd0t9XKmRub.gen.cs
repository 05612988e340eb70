/// <summary>
/// Merges runs of mergeable edits in a layer list and records how their extents can be restored
/// later. MergeEdits walks the layers and gathers each run into a left list, an optional EditGroup
/// and a right list. It builds a resolver for the run and has Emit push retain, delete and
/// EventArgsLite entries into the same iterator. The constructor records each side's items with
/// their current extents. Resolve then nulls the extents of items it drops: unanchored, unlocked
/// terminal content nodes, terminal nodes at an outer edge, and losing spans in each run of
/// SpanEdit items. The markers that Emit attaches hold the resolver, so ApplyMarkers can later
/// write one of its extent sets back onto the items.
/// </summary>
internal sealed class EditResolver {
    /// <summary>
    /// Items before the group, with the group's own left items placed first; without a group,
    /// Resolve moves any items to the right side, so this ends with no items.
    /// </summary>
    private EditItem[] leftItems;
    private EditGroup group;
    private EditItem[] rightItems;
    private EditItem[] allItems;
    /// <summary>
    /// Parallel to leftItems: the extent each item had when the resolver was built, set to null by
    /// Resolve for items whose extent should not be restored or summed.
    /// </summary>
    private IntVector3[] leftExtents;
    private IntVector3[] rightExtents;
    /// <summary>
    /// Parallel to allItems, which holds the left and right edits as passed in, without the group's
    /// items; only ResolveSpans trims it, and only when there is a group.
    /// </summary>
    private IntVector3[] allExtents;
    /// <summary>
    /// True when the run started at the first layer; lets Resolve trim terminal nodes at the start
    /// of the right side when there is no group.
    /// </summary>
    private bool isFirst;
    /// <summary>
    /// True when the run reached the end of the layers; lets Resolve trim the trailing edge of the
    /// left side, and makes Emit close with an extra DeleteChange.
    /// </summary>
    private bool isComplete;
    /// <summary>
    /// Created on first use and then shared by all instances; AsLeftEdit and AsRightEdit only
    /// upcast, so ConvertAll just copies the group items into new Edit lists.
    /// </summary>
    private static System.Converter<EditItem, Edit> leftConverter;
    private static System.Converter<EditItem, Edit> rightConverter;
    private EditResolver(System.Collections.Generic.List<Edit> left, EditGroup group, System.Collections.Generic.List<Edit> right, bool isFirst, bool isComplete) {
        this.isFirst = isFirst;
        this.isComplete = isComplete;
        // allItems is sized and filled from the lists as passed, before the group insertion below,
        // so unlike leftItems and rightItems it never contains the group's own items.
        int count = 0;
        if (left != null) {
            count += left.Count;
        }
        if (right != null) {
            count += right.Count;
        }
        allItems = new EditItem[count];
        allExtents = new IntVector3[count];
        int index = 0;
        IValueSlot<Edit> iterator;
        if (left != null) {
            iterator = new ListIterator<Edit>(left);
            while (iterator.HasValue()) {
                allItems[index] = (EditItem)(object)iterator.GetValue();
                allExtents[index] = allItems[index].GetExtent();
                index++;
            }
        }
        if (right != null) {
            iterator = new ListIterator<Edit>(right);
            while (iterator.HasValue()) {
                allItems[index] = (EditItem)(object)iterator.GetValue();
                allExtents[index] = allItems[index].GetExtent();
                index++;
            }
        }
        // InsertRange changes the caller's lists: the group's left items go before the left edits
        // and its right items before the right edits, e.g. left [a,b] with group left [g] becomes
        // [g,a,b].
        if (group != null) {
            if (group.GetLeftItems() != null) {
                System.Collections.Generic.List<EditItem> groupLeftItems = group.GetLeftItems();
                if (leftConverter == null) {
                    leftConverter = new System.Converter<EditItem, Edit>(AsLeftEdit);
                }
                left.InsertRange(0, groupLeftItems.ConvertAll<Edit>(leftConverter));
            }
            if (group.GetRightItems() != null) {
                System.Collections.Generic.List<EditItem> groupRightItems = group.GetRightItems();
                if (rightConverter == null) {
                    rightConverter = new System.Converter<EditItem, Edit>(AsRightEdit);
                }
                right.InsertRange(0, groupRightItems.ConvertAll<Edit>(rightConverter));
            }
        }
        // Built after the insertion, so leftItems and leftExtents include the group's items at the
        // front.
        if (left != null) {
            leftItems = new EditItem[left.Count];
            leftExtents = new IntVector3[leftItems.Length];
            index = 0;
            iterator = new ListIterator<Edit>(left);
            while (iterator.HasValue()) {
                leftItems[index] = (EditItem)(object)iterator.GetValue();
                leftExtents[index] = leftItems[index].GetExtent();
                index++;
            }
        }
        this.group = group;
        if (right != null) {
            rightItems = new EditItem[right.Count];
            rightExtents = new IntVector3[rightItems.Length];
            index = 0;
            iterator = new ListIterator<Edit>(right);
            while (iterator.HasValue()) {
                rightItems[index] = (EditItem)(object)iterator.GetValue();
                rightExtents[index] = rightItems[index].GetExtent();
                index++;
            }
        }
        // Resolve runs right away, so every extent array is already trimmed when Emit or a marker
        // reads it.
        Resolve();
    }
    /// <summary>
    /// Nulls the extent of each ContentNodeBase that is terminal and neither anchored nor locked;
    /// other nodes keep theirs. Each index is decided on its own, so the reverse flag changes only
    /// the visiting order, not the result.
    /// </summary>
    private static void ClearTerminalNodes(RootResolverBase[] nodes, IntVector3[] extents, bool reverse) {
        for (int step = 0; step < nodes.Length; step++) {
            int index;
            if (reverse) {
                index = nodes.Length - 1 - step;
            } else {
                index = step;
            }
            if ((object)nodes[index] is ContentNodeBase) {
                ContentNodeBase node = (ContentNodeBase)(object)nodes[index];
                if (node.IsTerminal() && !node.IsAnchored() && !node.IsLocked()) {
                    extents[index] = null;
                }
            }
        }
    }
    /// <summary>
    /// Walks from one edge (the end when reverse is true) and nulls the extents of terminal nodes
    /// that are not ContentNodeBase. It stops at the first remaining extent that belongs to a
    /// ContentNodeBase or a non-terminal node. Entries already null are skipped, so content nodes
    /// cleared by ClearTerminalNodes do not stop the walk. With plain terminal nodes at 0 and 1 and
    /// a non-terminal at 2, a forward walk nulls 0 and 1 and stops at 2.
    /// </summary>
    private static void TrimTerminalEdge(RootResolverBase[] nodes, IntVector3[] extents, bool reverse) {
        for (int step = 0; step < nodes.Length; step++) {
            int index;
            if (reverse) {
                index = nodes.Length - 1 - step;
            } else {
                index = step;
            }
            if (extents[index] != null) {
                if ((object)nodes[index] is ContentNodeBase) {
                    return;
                }
                if (!nodes[index].IsTerminal()) {
                    return;
                }
                extents[index] = null;
            }
        }
    }
    /// <summary>
    /// Picks one winner among the SpanEdit items in first..last whose extents are still set and
    /// nulls the rest, except that forced spans all survive. The narrowing goes in order: forced
    /// over unforced, then highest priority, then highest Y. Each step returns as soon as at most
    /// one candidate is left.
    /// </summary>
    private static void ResolveSpanRange(RootResolverBase[] nodes, IntVector3[] extents, int first, int last) {
        int count;
        SpanEdit span;
        int maxPriority, maxY, maxX, minZ;
        bool hasForced = false;
        count = 0;
        // This loop stops at the first forced span, so its count only tells whether the range has
        // any live entry at all.
        for (int index = first; index <= last; index++) {
            if (extents[index] != null) {
                count++;
                span = (SpanEdit)(object)nodes[index];
                if (span.IsForced()) {
                    hasForced = true;
                    break;
                }
            }
            continue;
        }
        if (count == 0) {
            return;
        }
        // When any forced span exists, every unforced one is dropped and all forced ones stay,
        // whatever their priority or position.
        if (hasForced) {
            for (int index = first; index <= last; index++) {
                if (extents[index] != null) {
                    span = (SpanEdit)(object)nodes[index];
                    if (!span.IsForced()) {
                        extents[index] = null;
                    }
                }
            }
            return;
        }
        // Priority and Y come from span.GetExtent(), not from the extents array; the array only
        // decides which entries still take part.
        maxPriority = int.MinValue;
        for (int index = first; index <= last; index++) {
            if (extents[index] != null) {
                span = (SpanEdit)(object)nodes[index];
                maxPriority = System.Math.Max(maxPriority, span.GetPriority());
            }
        }
        count = 0;
        maxY = int.MinValue;
        for (int index = first; index <= last; index++) {
            if (extents[index] != null) {
                span = (SpanEdit)(object)nodes[index];
                if (span.GetPriority() != maxPriority) {
                    extents[index] = null;
                } else {
                    maxY = System.Math.Max(maxY, span.GetExtent().GetY());
                    count++;
                }
            }
        }
        if (count <= 1) {
            return;
        }
        count = 0;
        for (int index = first; index <= last; index++) {
            if (extents[index] != null) {
                span = (SpanEdit)(object)nodes[index];
                if (span.GetExtent().GetY() < maxY) {
                    extents[index] = null;
                } else {
                    count++;
                }
            }
        }
        if (count <= 1) {
            return;
        }
        // All survivors except the last are dropped. The last gets X as the maximum and Z as the
        // minimum over all survivors, and keeps its own Y. For example, (6,5,3) and (4,5,2) leave
        // only the second entry, set to (6,5,2).
        maxX = int.MinValue;
        minZ = int.MaxValue;
        for (int index = first; index <= last; index++) {
            if (extents[index] != null) {
                span = (SpanEdit)(object)nodes[index];
                maxX = System.Math.Max(maxX, span.GetExtent().GetX());
                minZ = System.Math.Min(minZ, span.GetExtent().GetZ());
                if (count > 1) {
                    extents[index] = null;
                    count--;
                } else {
                    extents[index] = IntVector3.Create(maxX, extents[index].GetY(), minZ);
                }
            }
        }
    }
    /// <summary>
    /// Splits the nodes into maximal runs of SpanEdit entries and resolves each run separately;
    /// null entries do not end a run. For nodes [s1, s2, c, s3], where c is not a SpanEdit, ranges
    /// 0..1 and 3..3 are resolved.
    /// </summary>
    private static void ResolveSpans(RootResolverBase[] nodes, IntVector3[] extents) {
        int start = 0;
        int index = start;
        while (index < nodes.Length) {
            if ((object)nodes[index] is SpanEdit) {
                for (; index < nodes.Length; index++) {
                    if (nodes[index] != null && !((object)nodes[index] is SpanEdit)) {
                        break;
                    }
                }
                ResolveSpanRange(nodes, extents, start, index - 1);
            }
            // Steps past the node that ended the run, or past a non-span node, so the next run
            // starts after it.
            index++;
            start = index;
        }
    }
    private bool HasLeftItems() {
        return leftItems != null && leftItems.Length > 0;
    }
    private bool HasRightItems() {
        return rightItems != null && rightItems.Length > 0;
    }
    /// <summary>
    /// With a group, each side is trimmed at its outer edge (left from its end, right from its
    /// start), and spans are resolved in the left, right and combined arrays. Without a group, edge
    /// trimming depends on isFirst and isComplete, and the single non-empty side is moved into
    /// rightItems before its spans are resolved.
    /// </summary>
    private void Resolve() {
        if (group != null) {
            if (HasLeftItems()) {
                ClearTerminalNodes(leftItems, leftExtents, true);
                TrimTerminalEdge(leftItems, leftExtents, true);
                ResolveSpans((RootResolverBase[])leftItems, leftExtents);
            }
            if (HasRightItems()) {
                ClearTerminalNodes(rightItems, rightExtents, false);
                TrimTerminalEdge(rightItems, rightExtents, false);
                ResolveSpans((RootResolverBase[])rightItems, rightExtents);
            }
            if (allItems != null) {
                ResolveSpans((RootResolverBase[])allItems, allExtents);
                return;
            }
        } else {
            if (isFirst) {
                ClearTerminalNodes(rightItems, rightExtents, false);
                TrimTerminalEdge(rightItems, rightExtents, false);
            }
            if (isComplete) {
                ClearTerminalNodes(leftItems, leftExtents, true);
                TrimTerminalEdge(leftItems, leftExtents, true);
            }
            if (HasLeftItems()) {
                // Moves the items to the right side; if the right side also had items, both sides
                // were filled, and the check below throws.
                EditItem[] swapItems = rightItems;
                IntVector3[] swapExtents = rightExtents;
                rightItems = leftItems;
                rightExtents = leftExtents;
                leftItems = swapItems;
                leftExtents = swapExtents;
                if (HasLeftItems()) {
                    throw new System.InvalidOperationException(StringTable5.Lookup(-843828446));
                }
            }
            // Without a group, allExtents is never trimmed, and no SpanEditMarker is created for
            // this resolver.
            ResolveSpans((RootResolverBase[])rightItems, rightExtents);
        }
    }
    /// <summary>
    /// Adds the extents that survived Resolve, starting from IntVector3.Zero; an array that is all
    /// null gives Zero.
    /// </summary>
    private static IntVector3 Sum(IntVector3[] extents) {
        IntVector3 total = IntVector3.Zero;
        for (int index = 0; index < extents.Length; index++) {
            if (extents[index] != null) {
                total = total.Add(extents[index]);
            }
        }
        return total;
    }
    /// <summary>
    /// Pushes the change entries for this run into output. With a group, it emits the left total if
    /// non-zero, then a RetainChange for the group carrying a SpanEditMarker, then a correction for
    /// the gap between the combined total and the per-side totals. Without a group, it adds a
    /// DeleteChange carrying a RightEditMarker. In both cases the right total follows when it is
    /// non-zero.
    /// </summary>
    private void Emit(IValueSlot<IShapeLayer> output) {
        IntVector3 leftSum = Sum(leftExtents);
        IntVector3 rightSum = Sum(rightExtents);
        IntVector3 allSum, combined;
        AnnotationEntry marker;
        bool pushedRight = false;
        if (group != null) {
            if (leftSum.HasNonZeroComponent()) {
                output.Push(new RetainChange(0, ElementBase2.DefaultLimit, false, (AnnotationEntry)null, true));
                output.Push(new EventArgsLite(leftSum, (AnnotationEntry)null, true));
                if (group.RequiresDelete()) {
                    output.Push(new DeleteChange(0, null, true));
                }
            }
            output.Push(new RetainChange(group.GetStart(), group.GetLength(), false, group.GetOwnAnnotation(), (AnnotationEntry)new EditResolver.SpanEditMarker(this, group), false));
            // A group length at or below -DefaultLimit ends the output right after the group's
            // retain, skipping the correction and the right side.
            if (group.GetLength() <= -ElementBase2.DefaultLimit) {
                return;
            }
            allSum = Sum(allExtents);
            combined = leftSum.Add(rightSum);
            // Compares Y, Z minus Y and Y minus X of the combined sum with the same values of left
            // plus right; if allSum has Y 7 and left plus right has Y 5, deltaY is 2.
            int deltaY = allSum.GetY() - combined.GetY();
            int deltaZY = allSum.GetZMinusY() - combined.GetZMinusY();
            int deltaYX = allSum.GetYMinusX() - combined.GetYMinusX();
            if (deltaY != 0 || (deltaZY != 0 || deltaYX != 0)) {
                output.Push(new EventArgsLite(deltaY, deltaZY, deltaYX, (AnnotationEntry)null, true));
            }
        } else if (leftSum.HasNonZeroComponent()) {
            // Without a group, Resolve has moved all items to the right, so a non-zero left total
            // throws.
            throw new System.InvalidOperationException(StringTable5.Lookup(-843828254));
        }
        marker = null;
        if (group == null) {
            marker = new EditResolver.RightEditMarker(this);
        }
        // Without a group, this DeleteChange is pushed even when the right total is zero, so the
        // RightEditMarker is always emitted.
        if (rightSum.HasNonZeroComponent() || marker != null) {
            output.Push(new DeleteChange(0, marker, true));
        }
        if (rightSum.HasNonZeroComponent()) {
            output.Push(new RetainChange(0, ElementBase2.DefaultLimit, false, (AnnotationEntry)null, true));
            output.Push(new EventArgsLite(rightSum, (AnnotationEntry)null, true));
            pushedRight = true;
        }
        // A run that reached the end closes with one more DeleteChange, but only when the right
        // total was emitted.
        if (isComplete) {
            if (pushedRight) {
                output.Push(new DeleteChange(0, null, true));
            }
        }
    }
    /// <summary>
    /// Scans the layers and starts a run at each mergeable edit, then consumes following layers
    /// while their transforms are mergeable. Edits before the first EditGroup go to left, that
    /// group is kept apart, and later edits go to right. A second group or a non-mergeable edit
    /// ends the run with complete false; running out of layers leaves complete true.
    /// </summary>
    public static void MergeEdits(System.Collections.Generic.List<IShapeLayer> layers) {
        IValueSlot<IShapeLayer> iterator;
        Edit edit;
        bool complete;
        System.Collections.Generic.List<Edit> right, left;
        EditGroup group;
        System.Collections.Generic.List<Edit> target;
        bool skipNext;
        bool isFirst = true;
        complete = false;
        skipNext = false;
        left = new System.Collections.Generic.List<Edit>();
        right = new System.Collections.Generic.List<Edit>();
        iterator = new ListIterator<IShapeLayer>(layers);
        while (iterator.HasValue()) {
            edit = (Edit)(object)iterator.GetValue();
            if (edit.IsMergeable()) {
                group = (object)edit as EditGroup;
                left.Clear();
                right.Clear();
                // A run that starts at a group has no left side; otherwise the starting edit
                // becomes the first left item.
                if (group != null) {
                    target = right;
                } else {
                    target = left;
                    target.Add(edit);
                }
                iterator.Clear();
                complete = true;
                skipNext = true;
                while (iterator.HasValue()) {
                    edit = iterator.GetValue().GetTransform();
                    // A second group cannot join a run; clearing skipNext means no extra GetValue
                    // after Emit, unlike a stop at a non-mergeable edit.
                    if ((object)edit is EditGroup && group != null) {
                        skipNext = false;
                        complete = false;
                        break;
                    }
                    if ((object)target == (object)left && (object)edit is EditGroup) {
                        group = (EditGroup)(object)edit;
                        iterator.Clear();
                        target = right;
                    } else if (edit.IsMergeable()) {
                        target.Add(edit);
                        iterator.Clear();
                    } else {
                        complete = false;
                        break;
                    }
                }
                System.Collections.Generic.List<Edit> swap;
                // A run without a group that stopped early keeps its items on the right, e.g. left
                // [a,b] and right [] become left [] and right [a,b]. A complete run without a
                // group keeps them on the left, where Resolve trims their trailing edge before
                // moving them right.
                if (group == null && right.Count == 0 && !complete) {
                    swap = right;
                    right = left;
                    left = swap;
                }
                EditResolver resolver = new EditResolver(left, group, right, isFirst, complete);
                // For an incomplete run, Current is called before Emit and, if skipNext is still
                // set, one GetValue after it; complete runs call neither.
                if (!complete) {
                    iterator.Current();
                }
                resolver.Emit(iterator);
                if (!complete) {
                    if (skipNext) {
                        iterator.GetValue();
                    }
                }
            }
            // Cleared after the first layer, whatever it was, so only a run starting at the first
            // layer is marked first.
            isFirst = false;
        }
    }
    /// <summary>
    /// Writes saved extents back for the markers found around layers start..end. A SpanEditMarker
    /// on the transform of layers[previous] restores its right items, and one on layers[end]
    /// restores its left items. Every other SpanEditMarker in the range restores its combined
    /// items, and each RightEditMarker in the range restores its right items.
    /// </summary>
    public static void ApplyMarkers(System.Collections.Generic.List<IShapeLayer> layers, int start, int end, int previous) {
        ElementBase2 element = null;
        // previous is used only when above zero, so layer 0 never serves as the previous layer.
        if (previous > 0) {
            element = (ElementBase2)(object)layers[previous].GetTransform();
        }
        int index;
        AnnotationEntry entry;
        EditResolver.SpanEditMarker previousMarker = null;
        EditResolver.SpanEditMarker lastMarker = null;
        EditResolver.SpanEditMarker marker;
        if (element != null) {
            if (element.HasAnnotation()) {
                AnnotationEntry previousEntry = element.GetAnnotation();
                if ((object)previousEntry is EditResolver.SpanEditMarker) {
                    previousMarker = (EditResolver.SpanEditMarker)(object)previousEntry;
                    previousMarker.SetActive(true, Marker.PrimaryTag);
                }
            }
        }
        // Unlike the previous layer, the end layer is cast directly rather than through
        // GetTransform.
        element = (ElementBase2)(object)layers[end];
        if (element != null && element.HasAnnotation()) {
            AnnotationEntry lastEntry = element.GetAnnotation();
            if ((object)lastEntry is EditResolver.SpanEditMarker) {
                lastMarker = (EditResolver.SpanEditMarker)(object)lastEntry;
                lastMarker.SetActive(true, Marker.SecondaryTag);
            }
        }
        for (index = start; index <= end; index++) {
            entry = ((ElementBase2)(object)layers[index]).GetAnnotation();
            if ((object)entry is EditResolver.RightEditMarker) {
                ((EditResolver.RightEditMarker)(object)entry).ApplyRight();
            } else if ((object)entry is EditResolver.SpanEditMarker) {
                marker = (EditResolver.SpanEditMarker)(object)entry;
                // The two edge markers were activated above and are skipped here, so they keep
                // their side-specific extents instead of the combined ones.
                if ((object)marker != (object)previousMarker && (object)marker != (object)lastMarker) {
                    marker.SetActive(false, null);
                }
            }
        }
    }
    private static Edit AsLeftEdit(EditItem item) {
        return item;
    }
    private static Edit AsRightEdit(EditItem item) {
        return item;
    }
    /// <summary>
    /// Annotation emitted for a run without a group; it lets ApplyMarkers copy that run's resolved
    /// right extents back onto its items.
    /// </summary>
    internal sealed class RightEditMarker : AnnotationEntry {
        private EditResolver owner;
        public RightEditMarker(EditResolver owner) : base((ITreeNode)null) {
            this.owner = owner;
        }
        public EditResolver GetOwner() {
            return owner;
        }
        /// <summary>
        /// Calls SetExtent for every right item with its resolved extent, including null for items
        /// Resolve dropped; a resolver that has a group is rejected.
        /// </summary>
        public void ApplyRight() {
            if (owner.group != null) {
                throw new System.InvalidOperationException(StringTable5.Lookup(-843828567));
            }
            for (int index = 0; index < owner.rightItems.Length; index++) {
                owner.rightItems[index].SetExtent(owner.rightExtents[index]);
                continue;
            }
        }
        public string GetDescription() {
            return StringTable5.Lookup(-843828388);
        }
    }
    /// <summary>
    /// Annotation on the RetainChange that Emit pushes for a group; it chains to the group's first
    /// annotation that is not an ItemCallbackImpl, and selects which of the owner's extent sets to
    /// restore.
    /// </summary>
    internal sealed class SpanEditMarker : AnnotationEntry {
        private EditResolver owner;
        private AnnotationEntry inner;
        public SpanEditMarker(EditResolver owner, EditGroup group) : base((ITreeNode)null) {
            this.owner = owner;
            inner = group.GetAnnotation();
            // Skips leading ItemCallbackImpl entries along GetNext; if the chain ends with no
            // other entry, inner ends up null.
            for (; (object)inner is ItemCallbackImpl; inner = inner.GetNext()) {
                continue;
            }
        }
        public EditResolver GetOwner() {
            return owner;
        }
        /// <summary>
        /// Active with PrimaryTag restores the right items, and active with any other marker
        /// restores the left items. Inactive restores allItems, whose extents only ResolveSpans
        /// trimmed.
        /// </summary>
        public void SetActive(bool active, Marker marker) {
            if (active) {
                if ((object)Marker.PrimaryTag == (object)marker) {
                    for (int index = 0; index < owner.rightItems.Length; index++) {
                        owner.rightItems[index].SetExtent(owner.rightExtents[index]);
                    }
                    return;
                }
                for (int index = 0; index < owner.leftItems.Length; index++) {
                    owner.leftItems[index].SetExtent(owner.leftExtents[index]);
                }
                return;
            }
            for (int index = 0; index < owner.allItems.Length; index++) {
                owner.allItems[index].SetExtent(owner.allExtents[index]);
            }
        }
        public override string ToString() {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable5.Lookup(-843828597));
            builder.Append((object)inner);
            builder.Append(')');
            return builder.ToString();
        }
        public AnnotationEntry GetInner() {
            return inner;
        }
        /// <summary>
        /// Returns inner, so walking the chain from this marker skips the ItemCallbackImpl entries
        /// it passed over.
        /// </summary>
        public override AnnotationEntry GetNext() {
            return inner;
        }
    }
}
