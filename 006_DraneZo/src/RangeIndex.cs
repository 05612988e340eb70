/*
 * Holds several separate internal helpers. RangeIndex keeps ascending range boundaries next to one
 * object per range, and finds the range holding a number by binary search. SpatialPartitioner
 * packs rectangles into a tree. FillNode fills four groups from two orderings of the same items,
 * one by Left and one by Top, and recurses on what is left. BuildTree then repeats this over the
 * groups themselves until one node holds everything, and CollectIntersecting walks only the groups
 * whose bounds meet a query rectangle. The remaining types are small: a display extension, a base
 * that keeps a context, and option and item types whose names come from StringDecoder2.
 */
using System;

/// <summary>
/// Once filled through Add, values holds one more entry than objects. Range i runs from values[i]
/// inclusive to values[i + 1] exclusive and owns objects[i]. For example, Add(0, 10, A) followed by
/// Add(25, B) gives values [0, 10, 25] and objects [A, B].
/// </summary>
internal sealed class RangeIndex
{
    /// <summary>
    /// Search and BinarySearch assume these boundaries are ascending; nothing in this class sorts
    /// them.
    /// </summary>
    private IntList values;
    private System.Collections.Generic.IList<object> objects;

    public RangeIndex() {
        values = new IntList();
        objects = new System.Collections.Generic.List<object>();
    }

    /// <summary>
    /// Unlike Last there is no empty check, so callers need at least one boundary.
    /// </summary>
    public int First() {
        return this.values[0];
    }

    /// <summary>
    /// Returns 0 when empty, so a result of 0 cannot tell an empty index from a real boundary of 0.
    /// </summary>
    public int Last() {
        if (this.values.GetCount() > 0)
        {
            return this.values[this.values.GetCount() - 1];
        }
        return 0;
    }

    /// <summary>
    /// Overwrites the final boundary, which moves the end of the last range; it needs at least one
    /// value.
    /// </summary>
    public void SetLast(int startIndex) {
        this.values[this.values.GetCount() - 1] = startIndex;
    }

    /// <summary>
    /// Counts boundaries, which is one more than GetObjectCount when the index was built through
    /// Add.
    /// </summary>
    public int GetCount() {
        return this.values.GetCount();
    }

    public int GetObjectCount() {
        return this.objects.Count;
    }

    /// <summary>
    /// startIndex is used only when the index is empty. Later calls ignore it and only append the
    /// end boundary.
    /// </summary>
    public int Add(int startIndex, int flags, object data) {
        if (this.values.GetCount() == 0)
        {
            this.values.Add(startIndex);
        }
        return this.Add(flags, data);
    }

    /// <summary>
    /// Appends flags as the exclusive end of a new range and returns the new object's position,
    /// which is also that range's index.
    /// </summary>
    public int Add(int flags, object data) {
        this.values.Add(flags);
        this.objects.Add(data);
        return this.objects.Count - 1;
    }

    /// <summary>
    /// Removes a boundary from values only; objects keeps its count. A value that is not found
    /// gives a negative search result and is ignored.
    /// </summary>
    public void RemoveValue(int flags) {
        int position = this.values.BinarySearch(flags);
        if (position >= 0)
        {
            this.values.RemoveAt(position);
        }
    }

    /// <summary>
    /// Removes values[index] and objects[index] at the same position, so removing range i drops its
    /// start boundary together with its object.
    /// </summary>
    public void RemoveAt(int index) {
        this.values.RemoveAt(index);
        this.objects.RemoveAt(index);
    }

    public void Clear() {
        this.values.Clear();
        this.objects.Clear();
    }

    /// <summary>
    /// Any miss maps to the last range, count - 2, whether num lies below the first boundary or at
    /// or past the last one. With [0, 10, 25], 12 gives 1, and both -5 and 30 also give 1. With
    /// fewer than two boundaries there is no range, so it throws.
    /// </summary>
    public int FindPreviousIndex(int num) {
        int position = Search(num, false);
        if (position < 0) {
            if (this.values.GetCount() > 1) {
                position = this.values.GetCount() - 2;
            } else {
                throw new System.InvalidOperationException(StringDecoder2.GetString(1580498438));
            }
        }
        return position;
    }

    /// <summary>
    /// Gives a range index only when num equals a range start and a negative value otherwise. With
    /// [0, 10, 25], 10 gives 1 and 12 gives ~1 = -2.
    /// </summary>
    public int InsertionPoint(int num) {
        return Search(num, true);
    }

    /// <summary>
    /// Plain binary search over every boundary, including the final end boundary that Search never
    /// treats as a range start.
    /// </summary>
    public int IndexOf(int index) {
        return this.values.BinarySearch(index);
    }

    /// <summary>
    /// Throws unless num is exactly the start of some range.
    /// </summary>
    public int FindIndex(int num) {
        int position = InsertionPoint(num);
        if (position < 0) {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580498438));
        }
        return position;
    }

    /// <summary>
    /// Linear scan for the first boundary at or above num. With [0, 10, 25], Seek(12) gives
    /// position 2 with value 25. When no boundary qualifies, int.MaxValue fills both the position
    /// and the value as an end marker.
    /// </summary>
    public EntryCursor Seek(int num) {
        for (int i = 0; i < this.values.GetCount(); i++)
        {
            if (this.values[i] >= num)
            {
                return new EntryCursor(this, i, this.values[i]);
            }
        }
        return new EntryCursor(this, int.MaxValue, int.MaxValue);
    }

    public int GetValue(int index) {
        return this.values[index];
    }

    public void SetValue(int index, int value) {
        this.values[index] = value;
    }

    public object GetObject(int index) {
        return this.objects[index];
    }

    public override string ToString() {
        return this.values.ToString();
    }

    /// <summary>
    /// Searches over ranges, not boundaries: mid is a range index, and values[mid + 1] is that
    /// range's exclusive end.
    /// </summary>
    private int Search(int number, bool returnNegOnly) {
        // binary search
        int min = 0, max = this.values.GetCount() - 1;

        // Lowers max from the last boundary to the last range index so values[mid + 1] stays in
        // bounds. With zero or one boundary the loop never runs and the result is ~0 = -1.
        max--;

        while (min <= max)
        {
            // min and max stay non-negative inside the loop, so the shift halves their sum.
            int mid = (min + max) >> 1;

            int level = this.values[mid];
            int nextLevelStart = this.values[mid + 1];
            
            if (number < level)
                max = mid - 1;
            else if (number >= nextLevelStart)
                min = mid + 1;
            else
            {
                // num lies inside this range. An exact start always returns mid. A strictly inner
                // value returns mid only when returnNegOnly is false; otherwise it returns the
                // complement of the current min. For 12 in [0, 10, 25] with true, that is ~1 = -2.
                if (number == level)
                    return mid;
                else if (returnNegOnly == false)
                    return mid;
                else
                    return ~min;
            }
        }
        
        // Reached when num is below the first start or at or past the last end. For 30 in [0, 10,
        // 25], min ends at 2, giving -3.
        return ~min;
    }
}

internal static class DisplayExtensions
{
    /// <summary>
    /// The cast goes through object to BatchOperation, so an item that is not a BatchOperation at
    /// runtime throws InvalidCastException.
    /// </summary>
    public static string ToDisplayString(this ContentNode3 item) {
        return ((BatchOperation)(object)item).Describe();
    }
}

internal sealed partial class SpatialPartitioner
{
    /// <summary>
    /// Caps how many items each of a node's four groups may take in FillNode; the default is 4.
    /// </summary>
    private int maxGroupSize = 4;
    /// <summary>
    /// Stays null until BuildTree runs, and CollectIntersecting dereferences it, so BuildTree must
    /// come first.
    /// </summary>
    private SpatialPartitioner.SpatialNode root;

    public SpatialPartitioner() {
    }

    public int GetMaxGroupSize() {
        return this.maxGroupSize;
    }

    /// <summary>
    /// The value, passed here as treeDepth, is the per-group cap. It is read only by FillNode, so a
    /// change takes effect at the next BuildTree.
    /// </summary>
    public void SetMaxGroupSize(int treeDepth) {
        this.maxGroupSize = treeDepth;
    }

    /// <summary>
    /// Builds a node over the items and, while leftovers force child nodes, wraps every nonempty
    /// group as one new Item and packs those again. Each pass works one level higher. It stops once
    /// a level fits in the root's four groups: with a cap of 4, that is any level of at most 16
    /// items.
    /// </summary>
    public void BuildTree(System.Collections.Generic.List<SpatialPartitioner.Item> strips) {
        // Works on a copy, so sorting and the later ClearItems leave the caller's list unchanged.
        System.Collections.Generic.List<SpatialPartitioner.Item> list1 = new System.Collections.Generic.List<SpatialPartitioner.Item>((System.Collections.Generic.IEnumerable<SpatialPartitioner.Item>)strips);
        // FillNode skips marked items, so Items left marked by an earlier build would otherwise
        // never be placed.
        foreach (SpatialPartitioner.Item item in list1)
            item.SetMarked(false);
        root = new SpatialPartitioner.SpatialNode();
        // Both cursors share the same Item objects in two orders, by Left and by Top. Marking an
        // item through one cursor hides it from the other, so no item enters two groups.
        FillNode(root, new SpatialPartitioner.ItemCursor(list1, (System.Collections.Generic.IComparer<SpatialPartitioner.Item>)new SpatialPartitioner.LeftComparer()), new SpatialPartitioner.ItemCursor(new System.Collections.Generic.List<SpatialPartitioner.Item>((System.Collections.Generic.IEnumerable<SpatialPartitioner.Item>)list1), (System.Collections.Generic.IComparer<SpatialPartitioner.Item>)new SpatialPartitioner.TopComparer()));
        while (root.GetFirstChild() != null || root.GetSecondChild() != null)
        {
            System.Collections.Generic.List<SpatialPartitioner.Item> list2 = new System.Collections.Generic.List<SpatialPartitioner.Item>();
            // Gathers the nonempty groups of every node in the current tree into one list for the
            // next level.
            CollectLevelItems(root, list2);
            root = new SpatialPartitioner.SpatialNode();
            FillNode(root, new SpatialPartitioner.ItemCursor(list2, (System.Collections.Generic.IComparer<SpatialPartitioner.Item>)new SpatialPartitioner.LeftComparer()), new SpatialPartitioner.ItemCursor(new System.Collections.Generic.List<SpatialPartitioner.Item>((System.Collections.Generic.IEnumerable<SpatialPartitioner.Item>)list2), (System.Collections.Generic.IComparer<SpatialPartitioner.Item>)new SpatialPartitioner.TopComparer()));
        }
    }

    /// <summary>
    /// Appends to neighbors without clearing it. A leaf payload is added once for each leaf Item
    /// that carries it and meets the region.
    /// </summary>
    public void CollectIntersecting(System.Drawing.RectangleF region, System.Collections.Generic.List<object> neighbors) {
        CollectIntersecting(root, region, neighbors);
    }

    /// <summary>
    /// A group whose union bounds miss the region is skipped whole. Each surviving item's data is
    /// then handled by kind: a SpatialNode is searched as a node, a List of Items is a group from a
    /// higher level and is searched with its own bounds, and anything else is a payload to report.
    /// IntersectsWith counts edge-only contact as a miss.
    /// </summary>
    private void CollectFromItems(System.Drawing.RectangleF region, System.Collections.Generic.List<object> neighbors, System.Collections.Generic.List<SpatialPartitioner.Item> strips, System.Drawing.RectangleF levelRect) {
        if (!levelRect.IntersectsWith(region))
            return;
        foreach (SpatialPartitioner.Item item in strips)
        {
            if (!item.GetBounds().IntersectsWith(region))
                continue;

            SpatialPartitioner.SpatialNode childNode = item.GetData() as SpatialPartitioner.SpatialNode;
            if (childNode != null) {
                CollectIntersecting(childNode, region, neighbors);
                continue;
            }

            System.Collections.Generic.List<SpatialPartitioner.Item> strips1 = item.GetData() as System.Collections.Generic.List<SpatialPartitioner.Item>;
            if (strips1 != null)
                CollectFromItems(region, neighbors, strips1, item.GetBounds());
            else
                neighbors.Add(item.GetData());
        }
    }

    /// <summary>
    /// Visits the node's four groups and then both children, so every Item placed anywhere in the
    /// tree is reachable.
    /// </summary>
    private void CollectIntersecting(SpatialPartitioner.SpatialNode node, System.Drawing.RectangleF region, System.Collections.Generic.List<object> neighbors) {
        CollectFromItems(region, neighbors, node.GetTopLeftItems(), node.GetTopLeftBounds());
        CollectFromItems(region, neighbors, node.GetTopRightItems(), node.GetTopRightBounds());
        CollectFromItems(region, neighbors, node.GetBottomLeftItems(), node.GetBottomLeftBounds());
        CollectFromItems(region, neighbors, node.GetBottomRightItems(), node.GetBottomRightBounds());
        if (node.GetFirstChild() != null)
            CollectIntersecting(node.GetFirstChild(), region, neighbors);
        if (node.GetSecondChild() == null)
            return;
        CollectIntersecting(node.GetSecondChild(), region, neighbors);
    }

    /// <summary>
    /// Each wrapper Item shares the node's group list itself, not a copy, and takes that group's
    /// union bounds. Empty groups are skipped, so no wrapper carries RectangleF.Empty.
    /// </summary>
    private static void CollectLevelItems(SpatialPartitioner.SpatialNode nonSameLevelNode, System.Collections.Generic.List<SpatialPartitioner.Item> sameLevelStrips) {
        if (nonSameLevelNode.GetTopLeftItems().Count > 0)
            sameLevelStrips.Add(new SpatialPartitioner.Item(nonSameLevelNode.GetTopLeftBounds(), nonSameLevelNode.GetTopLeftItems()));
        if (nonSameLevelNode.GetTopRightItems().Count > 0)
            sameLevelStrips.Add(new SpatialPartitioner.Item(nonSameLevelNode.GetTopRightBounds(), nonSameLevelNode.GetTopRightItems()));
        if (nonSameLevelNode.GetBottomLeftItems().Count > 0)
            sameLevelStrips.Add(new SpatialPartitioner.Item(nonSameLevelNode.GetBottomLeftBounds(), nonSameLevelNode.GetBottomLeftItems()));
        if (nonSameLevelNode.GetBottomRightItems().Count > 0)
            sameLevelStrips.Add(new SpatialPartitioner.Item(nonSameLevelNode.GetBottomRightBounds(), nonSameLevelNode.GetBottomRightItems()));
        if (nonSameLevelNode.GetFirstChild() != null)
            CollectLevelItems(nonSameLevelNode.GetFirstChild(), sameLevelStrips);
        if (nonSameLevelNode.GetSecondChild() == null)
            return;
        CollectLevelItems(nonSameLevelNode.GetSecondChild(), sameLevelStrips);
    }

    /// <summary>
    /// Returns the union of all item bounds, or RectangleF.Empty for an empty list. For (0,0,2,2)
    /// and (5,1,1,4) it gives left 0, top 0, right 6 and bottom 5.
    /// </summary>
    private static System.Drawing.RectangleF ComputeBounds(System.Collections.Generic.List<SpatialPartitioner.Item> strips) {
        if (strips.Count == 0)
            return System.Drawing.RectangleF.Empty;
        SpatialPartitioner.Item strip = strips[0];
        float x = strip.GetBounds().Left;
        float y = strip.GetBounds().Top;
        float rightBound = strip.GetBounds().Right;
        float bottomBound = strip.GetBounds().Bottom;
        for (int i = 1; i < strips.Count; ++i)
        {
            System.Drawing.RectangleF levelRect = strips[i].GetBounds();
            x = global::System.Math.Min(x, levelRect.Left);
            y = global::System.Math.Min(y, levelRect.Top);
            rightBound = global::System.Math.Max(rightBound, levelRect.Right);
            bottomBound = global::System.Math.Max(bottomBound, levelRect.Bottom);
        }
        return System.Drawing.RectangleF.FromLTRB(x, y, rightBound, bottomBound);
    }

    private void FillNode(SpatialPartitioner.SpatialNode node, SpatialPartitioner.ItemCursor nonSameLevelStrips, SpatialPartitioner.ItemCursor sameLevelStrips) {
        // Spreads the items over the four groups, limited by the cap. With 10 items and a cap of
        // 4, ceil(2.5) = 3; with 40 items, min(4, 10) = 4.
        int num = global::System.Math.Min(maxGroupSize, (int)global::System.Math.Ceiling((double)((float)nonSameLevelStrips.CountItems() / 4f)));
        // First group: the unmarked items with the smallest Left, taken from the front of the Left
        // order.
        while (node.GetTopLeftItems().Count < num && nonSameLevelStrips.TryAdvance())
        {
            SpatialPartitioner.Item item = nonSameLevelStrips.Current();
            item.SetMarked(true);
            node.GetTopLeftItems().Add(item);
        }
        node.SetTopLeftBounds(ComputeBounds(node.GetTopLeftItems()));
        // Second group: the unmarked items with the largest Top, taken from the back of the Top
        // order.
        while (node.GetTopRightItems().Count < num && sameLevelStrips.TryRetreat())
        {
            SpatialPartitioner.Item item = sameLevelStrips.TakeBackward();
            item.SetMarked(true);
            node.GetTopRightItems().Add(item);
        }
        node.SetTopRightBounds(ComputeBounds(node.GetTopRightItems()));
        // Third group: the unmarked items with the largest Left, taken from the back of the Left
        // order.
        while (node.GetBottomLeftItems().Count < num && nonSameLevelStrips.TryRetreat())
        {
            SpatialPartitioner.Item item = nonSameLevelStrips.TakeBackward();
            item.SetMarked(true);
            node.GetBottomLeftItems().Add(item);
        }
        node.SetBottomLeftBounds(ComputeBounds(node.GetBottomLeftItems()));
        // Fourth group: the unmarked items with the smallest Top, taken from the front of the Top
        // order.
        while (node.GetBottomRightItems().Count < num && sameLevelStrips.TryAdvance())
        {
            SpatialPartitioner.Item item = sameLevelStrips.Current();
            item.SetMarked(true);
            node.GetBottomRightItems().Add(item);
        }
        node.SetBottomRightBounds(ComputeBounds(node.GetBottomRightItems()));
        // SplitRemaining must run before CollectMarked, because it sets the First and Second tags
        // that CollectMarked reads. With 20 items and num 4, 16 are placed, and the first 2
        // leftovers in Left order go to the first child.
        System.Collections.Generic.List<System.Collections.Generic.List<SpatialPartitioner.Item>> list1 = nonSameLevelStrips.SplitRemaining(num);
        System.Collections.Generic.List<System.Collections.Generic.List<SpatialPartitioner.Item>> list2 = sameLevelStrips.CollectMarked();
        // Both children receive new lists, so these lists are no longer needed and are emptied.
        nonSameLevelStrips.ClearItems();
        sameLevelStrips.ClearItems();
        // A half with no leftovers creates no child; with 10 items and num 3, all 10 fit and the
        // node has no children.
        if (list1[0].Count > 0)
        {
            node.SetFirstChild(new SpatialPartitioner.SpatialNode());
            FillNode(node.GetFirstChild(), new SpatialPartitioner.ItemCursor(list1[0]), new SpatialPartitioner.ItemCursor(list2[0]));
        }
        if (list1[1].Count <= 0)
            return;
        node.SetSecondChild(new SpatialPartitioner.SpatialNode());
        FillNode(node.GetSecondChild(), new SpatialPartitioner.ItemCursor(list1[1]), new SpatialPartitioner.ItemCursor(list2[1]));
    }

    /// <summary>
    /// Walks one list from both ends: frontIndex starts at -1 and backIndex at Count. Both walks
    /// skip marked items, so the unmarked items strictly between the two indexes are the leftovers.
    /// </summary>
    private sealed class ItemCursor
    {
        private int backIndex;
        private int frontIndex = -1;
        private System.Collections.Generic.List<SpatialPartitioner.Item> items;

        /// <summary>
        /// Sorts the passed list in place. List.Sort is not stable, so items with equal Left or Top
        /// keep no set order.
        /// </summary>
        internal ItemCursor(System.Collections.Generic.List<SpatialPartitioner.Item> strips, System.Collections.Generic.IComparer<SpatialPartitioner.Item> sorter) {
            this.items = strips;
            this.items.Sort(sorter);
            this.backIndex = strips.Count;
        }

        /// <summary>
        /// Does not sort; the child lists built by SplitRemaining and CollectMarked already keep
        /// their cursor's order.
        /// </summary>
        internal ItemCursor(System.Collections.Generic.List<SpatialPartitioner.Item> strips) {
            this.items = strips;
            this.backIndex = strips.Count;
        }

        /// <summary>
        /// Returns false once the front reaches the end. frontIndex then rests on the last index.
        /// </summary>
        internal bool TryAdvance() {
            bool flag = false;
            while (this.frontIndex < this.items.Count - 1)
            {
                ++this.frontIndex;
                if (this.items[this.frontIndex].IsMarked())
                    continue;

                flag = true;
                break;
            }
            return flag;
        }

        /// <summary>
        /// Valid only after TryAdvance has returned true.
        /// </summary>
        internal SpatialPartitioner.Item Current() {
            return this.items[this.frontIndex];
        }

        /// <summary>
        /// Returns false once the back reaches 0.
        /// </summary>
        internal bool TryRetreat() {
            bool flag = false;
            while (this.backIndex > 0)
            {
                --this.backIndex;
                if (this.items[this.backIndex].IsMarked())
                    continue;

                flag = true;
                break;
            }
            return flag;
        }

        /// <summary>
        /// Valid only after TryRetreat has returned true.
        /// </summary>
        internal SpatialPartitioner.Item TakeBackward() {
            return this.items[this.backIndex];
        }

        /// <summary>
        /// num2 is half of what the four groups could not hold. For Count 20 and num 4, num2 is 2,
        /// and any further leftovers go to the second list. Only the tag is set, not the marked
        /// flag, so CollectMarked still sees these items.
        /// </summary>
        internal System.Collections.Generic.List<System.Collections.Generic.List<SpatialPartitioner.Item>> SplitRemaining(int num) {
            int num1, num2;
            SpatialPartitioner.Item item;
            System.Collections.Generic.List<SpatialPartitioner.Item> itemList1 = new System.Collections.Generic.List<SpatialPartitioner.Item>();
            System.Collections.Generic.List<SpatialPartitioner.Item> itemList2 = new System.Collections.Generic.List<SpatialPartitioner.Item>();
            num2 = (items.Count - num * 4) / 2;
            for (num1 = this.frontIndex + 1; num1 < this.backIndex; ++num1)
            {
                item = items[num1];
                if (!item.IsMarked())
                {
                    if (num2 > 0)
                    {
                        item.SetMark(Item.ItemMark.First);
                        itemList1.Add(this.items[num1]);
                        --num2;
                    }
                    else
                    {
                        item.SetMark(Item.ItemMark.Second);
                        itemList2.Add(this.items[num1]);
                    }
                }
            }
            return new System.Collections.Generic.List<System.Collections.Generic.List<SpatialPartitioner.Item>>() {
                itemList1,
                itemList2
            };
        }

        /// <summary>
        /// Splits the unmarked leftovers by tag while keeping this cursor's order. Any tag other
        /// than First goes to the second list. Tags are reset to None so a later split starts
        /// clean.
        /// </summary>
        internal System.Collections.Generic.List<System.Collections.Generic.List<SpatialPartitioner.Item>> CollectMarked() {
            int num;
            SpatialPartitioner.Item item;
            System.Collections.Generic.List<SpatialPartitioner.Item> itemList1 = new System.Collections.Generic.List<SpatialPartitioner.Item>();
            System.Collections.Generic.List<SpatialPartitioner.Item> itemList2 = new System.Collections.Generic.List<SpatialPartitioner.Item>();
            for (num = this.frontIndex + 1; num < this.backIndex; ++num)
            {
                item = items[num];
                if (!item.IsMarked())
                {
                    if (item.GetMark() == Item.ItemMark.First)
                        itemList1.Add(this.items[num]);
                    else
                        itemList2.Add(this.items[num]);
                    item.SetMark(Item.ItemMark.None);
                }
            }
            return new System.Collections.Generic.List<System.Collections.Generic.List<SpatialPartitioner.Item>>() {
                itemList1,
                itemList2
            };
        }

        /// <summary>
        /// Empties the very list given to the constructor.
        /// </summary>
        internal void ClearItems() {
            this.items.Clear();
        }

        /// <summary>
        /// Counts every entry, marked or not.
        /// </summary>
        internal int CountItems() {
            return this.items.Count;
        }
    }

    /// <summary>
    /// Orders items by ascending Top.
    /// </summary>
    private sealed class TopComparer : System.Collections.Generic.IComparer<SpatialPartitioner.Item>
    {
        public int Compare(SpatialPartitioner.Item a, SpatialPartitioner.Item b) {
            return a.GetBounds().Top.CompareTo(b.GetBounds().Top);
        }
    }

    /// <summary>
    /// Each group keeps its own union bounds, set by FillNode. The two children hold the leftovers,
    /// split in two.
    /// </summary>
    public sealed class SpatialNode
    {
        private System.Drawing.RectangleF topLeftBounds;
        private System.Collections.Generic.List<SpatialPartitioner.Item> topLeftItems;
        private System.Drawing.RectangleF topRightBounds;
        private System.Collections.Generic.List<SpatialPartitioner.Item> topRightItems;
        private System.Drawing.RectangleF bottomLeftBounds;
        private System.Collections.Generic.List<SpatialPartitioner.Item> bottomLeftItems;
        private System.Drawing.RectangleF bottomRightBounds;
        private System.Collections.Generic.List<SpatialPartitioner.Item> bottomRightItems;
        private SpatialPartitioner.SpatialNode firstChild;
        private SpatialPartitioner.SpatialNode secondChild;

        /// <summary>
        /// The group lists are created up front, so the getters return empty lists rather than null
        /// until a setter replaces them.
        /// </summary>
        public SpatialNode() {
            this.topLeftItems = new System.Collections.Generic.List<SpatialPartitioner.Item>();
            this.topRightItems = new System.Collections.Generic.List<SpatialPartitioner.Item>();
            this.bottomLeftItems = new System.Collections.Generic.List<SpatialPartitioner.Item>();
            this.bottomRightItems = new System.Collections.Generic.List<SpatialPartitioner.Item>();
        }

        internal System.Collections.Generic.List<SpatialPartitioner.Item> GetTopLeftItems() {
            return this.topLeftItems;
        }

        internal void SetTopLeftItems(System.Collections.Generic.List<SpatialPartitioner.Item> strips) {
            this.topLeftItems = strips;
        }

        internal System.Collections.Generic.List<SpatialPartitioner.Item> GetTopRightItems() {
            return this.topRightItems;
        }

        internal void SetTopRightItems(System.Collections.Generic.List<SpatialPartitioner.Item> strips) {
            this.topRightItems = strips;
        }

        internal System.Collections.Generic.List<SpatialPartitioner.Item> GetBottomLeftItems() {
            return this.bottomLeftItems;
        }

        internal void SetBottomLeftItems(System.Collections.Generic.List<SpatialPartitioner.Item> strips) {
            this.bottomLeftItems = strips;
        }

        internal System.Collections.Generic.List<SpatialPartitioner.Item> GetBottomRightItems() {
            return this.bottomRightItems;
        }

        internal void SetBottomRightItems(System.Collections.Generic.List<SpatialPartitioner.Item> strips) {
            this.bottomRightItems = strips;
        }

        internal SpatialPartitioner.SpatialNode GetFirstChild() {
            return this.firstChild;
        }

        internal void SetFirstChild(SpatialPartitioner.SpatialNode left) {
            this.firstChild = left;
        }

        internal SpatialPartitioner.SpatialNode GetSecondChild() {
            return this.secondChild;
        }

        internal void SetSecondChild(SpatialPartitioner.SpatialNode right) {
            this.secondChild = right;
        }

        public System.Drawing.RectangleF GetTopLeftBounds() {
            return this.topLeftBounds;
        }

        public void SetTopLeftBounds(System.Drawing.RectangleF rect) {
            this.topLeftBounds = rect;
        }

        public System.Drawing.RectangleF GetTopRightBounds() {
            return this.topRightBounds;
        }

        public void SetTopRightBounds(System.Drawing.RectangleF rect) {
            this.topRightBounds = rect;
        }

        public System.Drawing.RectangleF GetBottomLeftBounds() {
            return this.bottomLeftBounds;
        }

        public void SetBottomLeftBounds(System.Drawing.RectangleF rect) {
            this.bottomLeftBounds = rect;
        }

        public System.Drawing.RectangleF GetBottomRightBounds() {
            return this.bottomRightBounds;
        }

        public void SetBottomRightBounds(System.Drawing.RectangleF rect) {
            this.bottomRightBounds = rect;
        }
    }

    public sealed partial class Item
    {
        /// <summary>
        /// The rectangle used for sorting, for union bounds and for intersection tests.
        /// </summary>
        private System.Drawing.RectangleF bounds;
        /// <summary>
        /// Holds a caller payload, a List of Items for a group wrapper, or a SpatialNode;
        /// CollectFromItems branches on which it is.
        /// </summary>
        private object data;
        /// <summary>
        /// Set once FillNode places the item in a group, and cleared for the input items at the
        /// start of BuildTree.
        /// </summary>
        private bool marked;
        /// <summary>
        /// A temporary First or Second tag, set by SplitRemaining and cleared by CollectMarked.
        /// </summary>
        private SpatialPartitioner.Item.ItemMark mark;

        /// <summary>
        /// marked starts false and mark starts at the enum default.
        /// </summary>
        public Item(System.Drawing.RectangleF rect, object owner) {
            this.bounds = rect;
            this.data = owner;
        }

        internal SpatialPartitioner.Item.ItemMark GetMark() {
            return this.mark;
        }

        internal void SetMark(SpatialPartitioner.Item.ItemMark state) {
            this.mark = state;
        }

        public bool IsMarked() {
            return this.marked;
        }

        public void SetMarked(bool processed) {
            this.marked = processed;
        }

        public System.Drawing.RectangleF GetBounds() {
            return this.bounds;
        }

        public void SetBounds(System.Drawing.RectangleF rect) {
            this.bounds = rect;
        }

        public object GetData() {
            return this.data;
        }

        public void SetData(object owner) {
            this.data = owner;
        }
    }

    private sealed class LeftComparer : System.Collections.Generic.IComparer<SpatialPartitioner.Item>
    {
        /// <summary>
        /// Orders items by ascending Left.
        /// </summary>
        public int Compare(SpatialPartitioner.Item a, SpatialPartitioner.Item b) {
            return a.GetBounds().Left.CompareTo(b.GetBounds().Left);
        }
    }
}

/// <summary>
/// Keeps the TreeNode4 given at construction; the constructor parameter is named encryption.
/// IsEnabled returns true unless a subclass overrides it.
/// </summary>
internal abstract class ContextBase
{
    private TreeNode4 context;

    internal ContextBase(TreeNode4 encryption) {
        context = encryption;
    }

    internal TreeNode4 GetContext() {
        return context;
    }

    internal virtual bool IsEnabled() {
        return true;
    }
}

internal sealed partial class OptionSet : GroupNode3, IRenderable3, IRenderable, INamed3
{
    /// <summary>
    /// Filled once by the static constructor with two decoded strings. GetChildNames returns this
    /// same array on every call, so a write into it is seen by all callers.
    /// </summary>
    private static readonly string[] childNames;

    [global::System.Runtime.CompilerServices.SpecialName]
    internal override string[] GetChildNames() {
        return OptionSet.childNames;
    }

    static OptionSet() {
        OptionSet.childNames = new string[2] { StringDecoder2.GetString(1581248459), StringDecoder2.GetString(1581248467) };
    }

    public sealed partial class Variant : EnumBase, OptionSet.IChoice, Element3, INamed3
    {
        /// <summary>
        /// Standard alone receives one child attribute before Seal. Compact and Wide are sealed
        /// with no children.
        /// </summary>
        public static readonly OptionSet.Variant Standard = (OptionSet.Variant)new OptionSet.Variant(StringDecoder2.GetString(1581226934)).WithAttribute(new NodeGroup3(StringDecoder2.GetString(1581248348), new XmlWrapper(StringDecoder2.GetString(1581248353)))).Seal();
        public static readonly OptionSet.Variant Compact = (OptionSet.Variant)new OptionSet.Variant(StringDecoder2.GetString(1581226900)).Seal();
        public static readonly OptionSet.Variant Wide = (OptionSet.Variant)new OptionSet.Variant(StringDecoder2.GetString(1581226917)).Seal();

        /// <summary>
        /// Returns the same instance, so the call can be chained into Seal inside a static field
        /// initializer.
        /// </summary>
        private OptionSet.Variant WithAttribute(NodeGroup3 attribute) {
            this.AddChildren(new ErrorDetail[1]
            {
                attribute
            });
            return this;
        }
    }

    public sealed partial class Group2 : GroupNode3, OptionSet.IChoice, Element3, INamed3
    {
        public sealed partial class Kind : EnumBase
        {
            /// <summary>
            /// Two shared Kind instances, each named by a decoded string.
            /// </summary>
            public static readonly OptionSet.Group2.Kind Primary = new OptionSet.Group2.Kind(StringDecoder2.GetString(1581248263));
            public static readonly OptionSet.Group2.Kind Secondary = new OptionSet.Group2.Kind(StringDecoder2.GetString(1581248278));
        }
    }
}

internal sealed class TitledItem : LocalizedTextBase
{

    /// <summary>
    /// The format name comes from StringDecoder2.
    /// </summary>
    protected override string GetFormatName() {
        return StringDecoder2.GetString(1580724555);
    }
}
