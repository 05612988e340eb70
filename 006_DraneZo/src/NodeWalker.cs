/*
 * Walks a TreeNode18 tree from a cursor to find ancestors, descendants, and following or preceding
 * nodes that the ValueProvider accepts. GetPriority's result steers every walk: 1 accepts a node
 * and moves the cursor to it, 2 keeps the walk out of that node's children, and 3 is the only kind
 * whose children Scan enters. The start node is the sentinel, which bounds the upward climbs.
 * Enumerating repeats Advance and yields accepted nodes in pre-order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal struct NodeWalker
    : IEnumerable<TreeNode18>, IDisposable
{
    private TreeNode18 sentinel;
    private ValueProvider matcher;
    private TreeNode18 cursor;

    /// <summary>
    /// Cursor and sentinel both start at the start node, so FindNext, FindNextInTree and the
    /// Traverse-based searches return null until the cursor has moved away from it.
    /// </summary>
    public NodeWalker(TreeNode18 start, ValueProvider provider)
    {
        sentinel = start;
        matcher = provider ?? ValueProvider.Default;
        cursor = start;
    }

    internal TreeNode18 GetSentinel() => sentinel;

    internal ValueProvider GetMatcher() => matcher;

    internal TreeNode18 GetCursor() => cursor;

    private short Classify(TreeNode18 node) => GetMatcher().GetPriority(node);

    /// <summary>
    /// Climbs one parent at a time and returns the first ancestor classified 1. The sentinel itself
    /// is classified when reached, but nothing above it is.
    /// </summary>
    public TreeNode18 FindNext()
    {
        TreeNode18 node = GetCursor();
        while (!ReferenceEquals(node, GetSentinel()))
        {
            node = node.Parent();
            if (node == null)
                return null;

            if (1 == Classify(node))
            {
                cursor = node;
                return node;
            }
        }
        return null;
    }

    /// <summary>
    /// Scan works on a copy of this struct, so its own cursor write is lost, and this assignment is
    /// what moves the walker.
    /// </summary>
    public TreeNode18 FindForward()
    {
        TreeNode18 found = Scan(this, true);
        if (found != null)
            cursor = found;
        return found;
    }

    public TreeNode18 FindBackward()
    {
        TreeNode18 found = Scan(this, false);
        if (found != null)
            cursor = found;
        return found;
    }

    public TreeNode18 FindPreviousDeep()
    {
        TreeNode18 found = Traverse(this, false);
        if (found != null)
            cursor = found;
        return found;
    }

    public TreeNode18 FindNextDeep()
    {
        TreeNode18 found = Traverse(this, true);
        if (found != null)
            cursor = found;
        return found;
    }

    /// <summary>
    /// Steps backward in document order. Each previous sibling is followed down through last
    /// children until it reaches kind 2 or a leaf, and that deepest node is tested first. The
    /// ancestors passed on the way are tested later, as the climb reaches them through Parent.
    /// </summary>
    public TreeNode18 FindNextInTree()
    {
        TreeNode18 node = GetCursor();
        while (!ReferenceEquals(node, GetSentinel()))
        {
            TreeNode18 sibling = node.PreviousSibling();
            while (sibling != null)
            {
                node = sibling;
                short kind = Classify(node);
                for (; 2 != kind && node.FirstChild() != null; node = node.LastChild(), kind = Classify(node))
                {
                }
                if (kind == 1)
                {
                    cursor = node;
                    return cursor;
                }
                sibling = node.PreviousSibling();
            }

            if (ReferenceEquals(node, GetSentinel()) || node.Parent() == null)
                return null;

            node = node.Parent();
            if (1 == Classify(node))
            {
                cursor = node;
                return cursor;
            }
        }
        return null;
    }

    /// <summary>
    /// Moves forward in pre-order. Because kind starts at 1, the cursor's own children are entered
    /// whatever its class. After that, children are entered unless the node is kind 2. When no
    /// children are entered, the walk climbs to the nearest ancestor that has a next sibling, and
    /// it returns null if the climb meets the sentinel first.
    /// </summary>
    public TreeNode18 Advance()
    {
        TreeNode18 node = cursor;
        short kind = 1;
        while (true)
        {
            if (kind != 2 && node.FirstChild() != null)
            {
                node = node.FirstChild();
                kind = Classify(node);
                if (1 == kind)
                {
                    cursor = node;
                    return cursor;
                }
                continue;
            }

            TreeNode18 next = null;
            for (TreeNode18 ancestor = node; ancestor != null; ancestor = ancestor.Parent())
            {
                if (ReferenceEquals(ancestor, GetSentinel()))
                    return null;

                next = ancestor.NextSibling();
                if (next != null)
                {
                    node = next;
                    break;
                }
            }

            kind = Classify(node);
            if (1 == kind)
            {
                cursor = node;
                return cursor;
            }
        }
    }

    /// <summary>
    /// Searches only below the cursor, starting from the first child going forward or the last
    /// child going backward. A kind-3 node's children are searched before its siblings, and nodes
    /// of other kinds are passed over together with their subtrees. Climbing back to the cursor,
    /// the sentinel or a root ends the search with null.
    /// </summary>
    private static TreeNode18 Scan(NodeWalker state, bool forward)
    {
        TreeNode18 node = state.GetCursor();
        node = forward ? node.FirstChild() : node.LastChild();

        while (node != null)
        {
            short kind = state.Classify(node);
            if (kind == 1)
            {
                state.cursor = node;
                return state.cursor;
            }

            if (kind == 3)
            {
                TreeNode18 child = forward ? node.FirstChild() : node.LastChild();
                if (child != null)
                {
                    node = child;
                    continue;
                }
            }

            while (true)
            {
                TreeNode18 sibling = forward ? node.NextSibling() : node.PreviousSibling();
                if (sibling != null)
                {
                    node = sibling;
                    break;
                }

                TreeNode18 parent = node.Parent();
                if (parent == null || ReferenceEquals(state.GetSentinel(), parent) || ReferenceEquals(state.GetCursor(), parent))
                    return null;
                node = parent;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches the cursor's following siblings and their subtrees, mirrored when forward is false,
    /// and skips the children of kind-2 nodes. Once the siblings run out, it moves on to the
    /// parent's siblings. Reaching a root, the sentinel, or an ancestor classified 1 ends the
    /// search with null, and that ancestor is not returned.
    /// </summary>
    private static TreeNode18 Traverse(NodeWalker state, bool forward)
    {
        TreeNode18 node = state.GetCursor();
        if (ReferenceEquals(node, state.GetSentinel()))
            return null;

        do
        {
            TreeNode18 next = forward ? node.NextSibling() : node.PreviousSibling();
            while (next != null)
            {
                node = next;
                short kind = state.Classify(node);
                if (kind == 1)
                {
                    state.cursor = node;
                    return state.cursor;
                }

                next = forward ? node.FirstChild() : node.LastChild();
                if (kind == 2 || next == null)
                    next = forward ? node.NextSibling() : node.PreviousSibling();
            }

            node = node.Parent();
            if (node == null || ReferenceEquals(state.GetSentinel(), node))
                return null;

        } while (1 != state.Classify(node));
        return null;
    }

    /// <summary>
    /// Clears only this copy. Other copies, such as the one an enumerator holds, keep their
    /// references.
    /// </summary>
    public void Dispose()
    {
        sentinel = null;
        cursor = null;
        matcher = null;
    }

    /// <summary>
    /// The enumerator holds its own copy, so enumerating does not move this walker's cursor.
    /// </summary>
    public IEnumerator<TreeNode18> GetEnumerator()
    {
        return new NodeEnumerator(this);
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private struct NodeEnumerator : IEnumerator<TreeNode18>
    {
        private NodeWalker walker;
        private TreeNode18 current;

        public NodeEnumerator(NodeWalker walker)
        {
            this.walker = walker;
            current = null;
        }

        public bool MoveNext()
        {
            current = walker.Advance();
            return current != null;
        }

        public TreeNode18 Current => current;

        object IEnumerator.Current => Current;

        /// <summary>
        /// Only Current is cleared. The copied walker keeps its cursor, so the next MoveNext
        /// continues from the last node returned.
        /// </summary>
        public void Reset()
        {
            current = null;
        }

        public void Dispose()
        {
            walker.Dispose();
            current = null;
        }
    }
}
