/*
 * Builds a static spatial index over rectangles and answers overlap queries. Each TreeNode takes
 * four small groups from the ends of two sorted orders, one by Left and one by Top, and splits the
 * rest in half in Left order between two children. The tree is then flattened into group entries
 * and rebuilt until a single root holds everything. Query walks groups and nested lists, pruning
 * by bounds, and collects the remaining payloads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

// ReSharper disable once CheckNamespace
// ReSharper disable ConvertToAutoProperty
// ReSharper disable InconsistentNaming
// ReSharper disable PossibleMultipleEnumeration
// ReSharper disable LoopCanBeConvertedToQuery
// ReSharper disable SuggestBaseTypeForParameter
internal sealed class SpatialIndex
{
    /// <summary>
    /// Null until BuildTree runs, so Query must not be called before it.
    /// </summary>
    private TreeNode _root;
    /// <summary>
    /// Caps the size of each of a node's four groups; LSHalfSplit uses the smaller of this and a
    /// quarter of its entries, rounded up.
    /// </summary>
    private int _level = 4;

    public SpatialIndex()
    {
    }

    public int GetMaxEntries()
    {
        return _level;
    }

    public void SetMaxEntries(int level_)
    {
        _level = level_;
    }

    public void BuildTree(List<IndexEntry> nodes)
    {
        // Works on a copy because LSHalfSplit sorts and then clears the lists it is given, so the
        // caller's list keeps its order and contents.
        var sorted_nodes = new List<IndexEntry>(nodes);
        foreach (var entry in sorted_nodes)
        {
            // LSHalfSplit marks entries assigned and never clears the mark, so entries reused from
            // an earlier build would otherwise be skipped by both cursors.
            entry.SetAssigned(false);
        }

        _root = new TreeNode();
        // The first cursor sorts sorted_nodes by Left in place before the copy is taken and sorted
        // by Top. Both lists hold the same entry objects, so marking an entry assigned hides it
        // from both cursors.
        LSHalfSplit(_root, new SortedCursor(sorted_nodes, new LeftComparer()),
            new SortedCursor(new List<IndexEntry>(sorted_nodes), new TopComparer()));
        // Example with 20 entries and a cap of 4: the root takes four groups of 4, and its two
        // children take two groups of 1 each, giving 8 group entries. Rebuilding 8 gives four
        // groups of 2 at the root and no children, so the loop stops.
        while (_root.GetFirstChild() != null || _root.GetSecondChild() != null)
        {
            sorted_nodes = new List<IndexEntry>();
            AddToLeaf(_root, sorted_nodes);
            _root = new TreeNode();
            LSHalfSplit(_root, new SortedCursor(sorted_nodes, new LeftComparer()),
                new SortedCursor(new List<IndexEntry>(sorted_nodes), new TopComparer()));
        }
    }

    public void Query(RectangleF searchArea, List<object> subject)
    {
        Query(_root, searchArea, subject);
    }

    /// <summary>
    /// rectAdd bounds every entry in leaves, so a miss skips the whole group. IntersectsWith needs
    /// strict overlap, so a search area that only touches an edge counts as no
    /// overlap.
    /// </summary>
    private void GetLeaves(RectangleF searchArea, List<object> subject, List<IndexEntry> leaves,
        RectangleF rectAdd)
    {
        if (!rectAdd.IntersectsWith(searchArea))
        {
            return;
        }

        foreach (var currentEntry in leaves)
        {
            if (!currentEntry.GetBounds().IntersectsWith(searchArea))
            {
                continue;
            }

            // A payload that is a TreeNode is searched as a whole subtree.
            var childNode = currentEntry.GetPayload() as TreeNode;
            if (childNode != null)
            {
                Query(childNode, searchArea, subject);
                continue;
            }

            // A list payload is a group made by AddToLeaf; its entry bounds cover the list, so
            // they serve as the group test in the recursive call.
            var childEntries = currentEntry.GetPayload() as List<IndexEntry>;
            if (childEntries != null)
            {
                GetLeaves(searchArea, subject, childEntries, currentEntry.GetBounds());
            }
            else
            {
                subject.Add(currentEntry.GetPayload());
            }
        }
    }

    /// <summary>
    /// Visits the node's four groups, then the first and second child subtrees, and appends matches
    /// to subject in that order.
    /// </summary>
    private void Query(TreeNode node, RectangleF searchArea, List<object> subject)
    {
        GetLeaves(searchArea, subject, node.GetLeftItems(), node.GetLeftBounds());
        GetLeaves(searchArea, subject, node.GetTopItems(), node.GetTopBounds());
        GetLeaves(searchArea, subject, node.GetRightItems(), node.GetRightBounds());
        GetLeaves(searchArea, subject, node.GetBottomItems(), node.GetBottomBounds());
        if (node.GetFirstChild() != null)
        {
            Query(node.GetFirstChild(), searchArea, subject);
        }

        if (node.GetSecondChild() != null)
        {
            Query(node.GetSecondChild(), searchArea, subject);
        }
    }

    /// <summary>
    /// Collects non-empty side groups depth first as entries for the next pass. A side with no
    /// items is skipped.
    /// </summary>
    private static void AddToLeaf(TreeNode node, List<IndexEntry> subject)
    {
        var leftTop = node.GetLeftBounds();
        if (node.GetLeftItems().Count > 0)
        {
            // The new entry's payload is the group list itself rather than a copy, and its bounds
            // are the group's bounds.
            subject.Add(new IndexEntry(node.GetLeftBounds(), node.GetLeftItems()));
        }

        var rightTop = node.GetTopBounds();
        if (node.GetTopItems().Count > 0)
        {
            subject.Add(new IndexEntry(node.GetTopBounds(), node.GetTopItems()));
        }

        var leftBottom = node.GetRightBounds();
        if (node.GetRightItems().Count > 0)
        {
            subject.Add(new IndexEntry(node.GetRightBounds(), node.GetRightItems()));
        }

        if (node.GetBottomItems().Count > 0)
        {
            subject.Add(new IndexEntry(node.GetBottomBounds(), node.GetBottomItems()));
        }

        if (node.GetFirstChild() != null)
        {
            AddToLeaf(node.GetFirstChild(), subject);
        }

        if (node.GetSecondChild() != null)
        {
            AddToLeaf(node.GetSecondChild(), subject);
        }
    }

    /// <summary>
    /// Returns the smallest rectangle covering every entry. Example: (Left 0, Top 0, 2×2) and (Left
    /// 1, Top 3, 2×1) give right 3 and bottom 4, so the result has width 3 and height 4.
    /// </summary>
    private static RectangleF GetBounds(List<IndexEntry> nodes)
    {
        if (nodes.Count == 0)
        {
            return RectangleF.Empty;
        }

        var node = nodes[0];
        var left = node.GetBounds().Left;
        var top = node.GetBounds().Top;
        var right = node.GetBounds().Right;
        var bottom = node.GetBounds().Bottom;
        for (var i = 1; i < nodes.Count; i++)
        {
            var node_ = nodes[i];
            left = Math.Min(left, node_.GetBounds().Left);
            top = Math.Min(top, node_.GetBounds().Top);
            right = Math.Max(right, node_.GetBounds().Right);
            bottom = Math.Max(bottom, node_.GetBounds().Bottom);
        }

        return RectangleF.FromLTRB(left, top, right, bottom);
    }

    /// <summary>
    /// Fills the node's four groups in a fixed order, each from unassigned entries at one end of a
    /// cursor, then splits the leftovers between two children. The x cursor must be sorted by Left
    /// and the y cursor by Top, and both must hold the same entries.
    /// </summary>
    private void LSHalfSplit(TreeNode node, SortedCursor xSortedListObj, SortedCursor ySortedListObj)
    {
        // Example: 10 entries with a cap of 4 give min(4, ceil(2.5)) = 3, so the groups take 3, 3
        // and 3, and the last takes only 1 before the entries run out.
        var min = Math.Min(_level, (int) Math.Ceiling(xSortedListObj.Count() / 4f));
        // The left group takes the entries with the smallest Left values.
        while (node.GetLeftItems().Count < min && xSortedListObj.AdvanceLeft())
        {
            var currentNodeLeft = xSortedListObj.CurrentLeft();
            currentNodeLeft.SetAssigned(true);
            node.GetLeftItems().Add(currentNodeLeft);
        }

        node.SetLeftBounds(GetBounds(node.GetLeftItems()));
        // The top group takes from the end of the Top order, so it gets the largest Top values.
        while (node.GetTopItems().Count < min && ySortedListObj.AdvanceRight())
        {
            var currentNodeTop = ySortedListObj.CurrentRight();
            currentNodeTop.SetAssigned(true);
            node.GetTopItems().Add(currentNodeTop);
        }

        node.SetTopBounds(GetBounds(node.GetTopItems()));
        // The right group takes the largest Left values not already taken.
        while (node.GetRightItems().Count < min && xSortedListObj.AdvanceRight())
        {
            var currentNodeRight = xSortedListObj.CurrentRight();
            currentNodeRight.SetAssigned(true);
            node.GetRightItems().Add(currentNodeRight);
        }

        node.SetRightBounds(GetBounds(node.GetRightItems()));
        // The bottom group takes the smallest Top values not already taken.
        while (node.GetBottomItems().Count < min && ySortedListObj.AdvanceLeft())
        {
            var currentNodeBottom = ySortedListObj.CurrentLeft();
            currentNodeBottom.SetAssigned(true);
            node.GetBottomItems().Add(currentNodeBottom);
        }

        node.SetBottomBounds(GetBounds(node.GetBottomItems()));
        // SplitItems must run before CollectAssigned, because it tags each leftover First or
        // Second and CollectAssigned splits the Top-sorted list by those tags.
        var topX = xSortedListObj.SplitItems(min);
        var topY = ySortedListObj.CollectAssigned();
        xSortedListObj.Clear();
        ySortedListObj.Clear();
        // A child is made only for a non-empty half, and its cursors do not re-sort, relying on
        // the order that SplitItems and CollectAssigned kept.
        if (topX[0].Count > 0)
        {
            node.SetFirstChild(new TreeNode());
            LSHalfSplit(node.GetFirstChild(), new SortedCursor(topX[0]), new SortedCursor(topY[0]));
        }

        if (topX[1].Count <= 0)
        {
            return;
        }

        node.SetSecondChild(new TreeNode());
        LSHalfSplit(node.GetSecondChild(), new SortedCursor(topX[1]), new SortedCursor(topY[1]));
    }

    /// <summary>
    /// Walks one sorted list from both ends, skipping assigned entries; _left and _right are
    /// exclusive limits that start at -1 and Count.
    /// </summary>
    private sealed class SortedCursor
    {
        private List<IndexEntry> _items;
        private int _right;
        private int _left = -1;

        internal SortedCursor(List<IndexEntry> items, IComparer<IndexEntry> comparer)
        {
            _items = items;
            _items.Sort(comparer);
            _right = items.Count;
        }

        /// <summary>
        /// Keeps the list in its given order, so callers must pass lists that are already sorted.
        /// </summary>
        internal SortedCursor(List<IndexEntry> items)
        {
            _items = items;
            _right = items.Count;
        }

        /// <summary>
        /// Moves _left to the next unassigned entry and returns true, or returns false at the end
        /// with _left on the last index; CurrentLeft is valid only after a true result.
        /// </summary>
        internal bool AdvanceLeft()
        {
            var found = false;
            while (_left < _items.Count - 1)
            {
                _left++;
                if (!_items[_left].IsAssigned())
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        internal IndexEntry CurrentLeft()
        {
            return _items[_left];
        }

        internal bool AdvanceRight()
        {
            var found = false;
            while (_right > 0)
            {
                _right--;
                if (!_items[_right].IsAssigned())
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        internal IndexEntry CurrentRight()
        {
            return _items[_right];
        }

        /// <summary>
        /// Sends the first remaining unassigned entries between the limits to First and the rest to
        /// Second. Entries outside the limits are all assigned, because the cursors pass only over
        /// taken entries.
        /// </summary>
        internal List<List<IndexEntry>> SplitItems(int count)
        {
            var first = new List<IndexEntry>();
            var second = new List<IndexEntry>();
            // Example: 20 entries and count 4 give (20 - 16) / 2 = 2, so two leftovers go to First
            // and the rest to Second; a zero or negative value sends every leftover to Second.
            var remaining = (_items.Count - 4 * count) / 2;
            for (var i = _left + 1; i < _right; i++)
            {
                var entry = _items[i];
                if (!entry.IsAssigned())
                {
                    if (remaining > 0)
                    {
                        entry.SetSide(IndexEntry.Side.First);
                        first.Add(_items[i]);
                        remaining--;
                    }
                    else
                    {
                        entry.SetSide(IndexEntry.Side.Second);
                        second.Add(_items[i]);
                    }
                }
            }

            var result = new List<List<IndexEntry>>();
            result.Add(first);
            result.Add(second);
            return result;
        }

        /// <summary>
        /// Splits the unassigned entries between the limits by their Side tag, keeping this list's
        /// order, and resets each tag to None for the next split.
        /// </summary>
        internal List<List<IndexEntry>> CollectAssigned()
        {
            var first = new List<IndexEntry>();
            var second = new List<IndexEntry>();
            for (var i = _left + 1; i < _right; i++)
            {
                var entry = _items[i];
                if (!entry.IsAssigned())
                {
                    if (entry.GetSide() == IndexEntry.Side.First)
                    {
                        first.Add(_items[i]);
                    }
                    else
                    {
                        second.Add(_items[i]);
                    }

                    entry.SetSide(IndexEntry.Side.None);
                }
            }

            var result = new List<List<IndexEntry>>();
            result.Add(first);
            result.Add(second);
            return result;
        }

        internal void Clear()
        {
            _items.Clear();
        }

        internal int Count()
        {
            return _items.Count;
        }
    }

    /// <summary>
    /// Orders entries by the Top of their bounds, smallest first.
    /// </summary>
    private sealed class TopComparer : IComparer<IndexEntry>
    {
        public int Compare(IndexEntry x, IndexEntry y)
        {
            return x.GetBounds().Top.CompareTo(y.GetBounds().Top);
        }
    }

    /// <summary>
    /// One split level: four entry groups with their covering bounds, plus up to two children that
    /// hold the leftovers.
    /// </summary>
    public sealed class TreeNode
    {
        private RectangleF _leftBounds;
        private RectangleF _topBounds;
        private RectangleF _rightBounds;
        private RectangleF _bottomBounds;
        private TreeNode _firstChild;
        private TreeNode _secondChild;
        private List<IndexEntry> _leftItems = new List<IndexEntry>();
        private List<IndexEntry> _topItems = new List<IndexEntry>();
        private List<IndexEntry> _rightItems = new List<IndexEntry>();
        private List<IndexEntry> _bottomItems = new List<IndexEntry>();

        internal List<IndexEntry> GetLeftItems()
        {
            return _leftItems;
        }

        internal void SetLeftItems(List<IndexEntry> leftItems)
        {
            _leftItems = leftItems;
        }

        internal List<IndexEntry> GetTopItems()
        {
            return _topItems;
        }

        internal void SetTopItems(List<IndexEntry> topItems)
        {
            _topItems = topItems;
        }

        internal List<IndexEntry> GetRightItems()
        {
            return _rightItems;
        }

        internal void SetRightItems(List<IndexEntry> rightItems)
        {
            _rightItems = rightItems;
        }

        internal List<IndexEntry> GetBottomItems()
        {
            return _bottomItems;
        }

        internal void SetBottomItems(List<IndexEntry> bottomItems)
        {
            _bottomItems = bottomItems;
        }

        internal TreeNode GetFirstChild()
        {
            return _firstChild;
        }

        internal void SetFirstChild(TreeNode firstChild)
        {
            _firstChild = firstChild;
        }

        internal TreeNode GetSecondChild()
        {
            return _secondChild;
        }

        internal void SetSecondChild(TreeNode secondChild)
        {
            _secondChild = secondChild;
        }

        public RectangleF GetLeftBounds()
        {
            return _leftBounds;
        }

        public void SetLeftBounds(RectangleF leftBounds)
        {
            _leftBounds = leftBounds;
        }

        public RectangleF GetTopBounds()
        {
            return _topBounds;
        }

        public void SetTopBounds(RectangleF topBounds)
        {
            _topBounds = topBounds;
        }

        public RectangleF GetRightBounds()
        {
            return _rightBounds;
        }

        public void SetRightBounds(RectangleF rightBounds)
        {
            _rightBounds = rightBounds;
        }

        public RectangleF GetBottomBounds()
        {
            return _bottomBounds;
        }

        public void SetBottomBounds(RectangleF bottomBounds)
        {
            _bottomBounds = bottomBounds;
        }
    }

    /// <summary>
    /// Orders entries by the Left of their bounds, smallest first.
    /// </summary>
    private sealed class LeftComparer : IComparer<IndexEntry>
    {
        public int Compare(IndexEntry x, IndexEntry y)
        {
            return x.GetBounds().Left.CompareTo(y.GetBounds().Left);
        }
    }

    /// <summary>
    /// Pairs a rectangle with a payload of any type; Query treats list and TreeNode payloads as
    /// containers.
    /// </summary>
    public sealed class IndexEntry
    {
        private RectangleF _bounds;
        private object _payload;
        /// <summary>
        /// Set once the entry joins a group, so both cursors skip it.
        /// </summary>
        private bool _assigned;
        /// <summary>
        /// A temporary tag that SplitItems sets and CollectAssigned reads and resets.
        /// </summary>
        private Side _side;

        public IndexEntry(RectangleF bounds, object payload)
        {
            _bounds = bounds;
            _payload = payload;
        }

        internal Side GetSide()
        {
            return _side;
        }

        internal void SetSide(Side side)
        {
            _side = side;
        }

        public bool IsAssigned()
        {
            return _assigned;
        }

        public void SetAssigned(bool assigned)
        {
            _assigned = assigned;
        }

        public RectangleF GetBounds()
        {
            return _bounds;
        }

        public void SetBounds(RectangleF bounds)
        {
            _bounds = bounds;
        }

        public object GetPayload()
        {
            return _payload;
        }

        public void SetPayload(object payload)
        {
            _payload = payload;
        }

        internal enum Side
        {
            None,
            First,
            Second
        }
    }
}
