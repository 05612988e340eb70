/*
 * Moves a current-node pointer around a TreeNode18 tree, with the node from Context() bounding
 * every walk. Each move asks ComputeCode about candidate nodes: code 1 accepts a node, which
 * becomes current and is returned, and code 2 keeps a walk out of that node's children. A move
 * that finds nothing returns null and leaves the current node unchanged. AdvanceToNext walks
 * forward in document order and MoveNext walks backward.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class TreeCursor : ContextHolderBase, IDisposable
{
    private TreeNode18 current;

    internal TreeCursor(TreeNode18 root, ValueProvider provider) : base(root, provider)
    {
        SetCurrent(root);
    }

    public TreeNode18 GetCurrent()
    {
        TreeNode18 result = current;
        return result;
    }

    public void SetCurrent(TreeNode18 node)
    {
        current = node;
    }

    /// <summary>
    /// Climbs from the current node and returns the first ancestor with code 1. The Context node
    /// itself may be returned, but nothing above it is tested. Starting at the Context node gives
    /// null at once.
    /// </summary>
    public TreeNode18 MoveToMatchingAncestor()
    {
        TreeNode18 node = GetCurrent();
        while (!ReferenceEquals(node, Context()))
        {
            node = node.Parent();
            if (node == null)
            {
                return null;
            }
            if (ComputeCode(node) == 1)
            {
                SetCurrent(node);
                return node;
            }
        }
        return null;
    }

    public TreeNode18 MoveForward()
    {
        return TraverseChildren(this, true);
    }

    public TreeNode18 MoveBackward()
    {
        return TraverseChildren(this, false);
    }

    public TreeNode18 MoveBackwardMatch()
    {
        return TraverseSiblings(this, false);
    }

    public TreeNode18 MoveForwardMatch()
    {
        return TraverseSiblings(this, true);
    }

    /// <summary>
    /// Steps to the previous node in document order. It enters the nearest earlier sibling, follows
    /// last children down while the code is not 2 and tests the deepest node reached, and it tests
    /// a parent only after all of that parent's earlier children. With parent P, children A and B,
    /// and the cursor on B, A's last descendant is tried before A, and A before P.
    /// </summary>
    public TreeNode18 MoveNext()
    {
        TreeNode18 node = GetCurrent();
        while (!ReferenceEquals(node, Context()))
        {
            TreeNode18 sibling = node.PreviousSibling();
            while (sibling != null)
            {
                node = sibling;
                short code = ComputeCode(node);
                while (code != 2 && node.FirstChild() != null)
                {
                    node = node.LastChild();
                    code = ComputeCode(node);
                }
                if (code == 1)
                {
                    SetCurrent(node);
                    return GetCurrent();
                }
                sibling = node.PreviousSibling();
            }
            // Climbing past the Context node or the tree root would leave the searched range, so
            // the walk ends here.
            if (ReferenceEquals(node, Context()) || node.Parent() == null)
            {
                return null;
            }
            node = node.Parent();
            if (ComputeCode(node) == 1)
            {
                SetCurrent(node);
                return GetCurrent();
            }
        }
        return null;
    }

    public TreeNode18 AdvanceToNext()
    {
        TreeNode18 node = GetCurrent();
        // Starting with 1 lets the first pass descend into the current node's children whatever
        // the current node's own code is.
        short code = 1;
        while (true)
        {
            while (code != 2 && node.FirstChild() != null)
            {
                node = node.FirstChild();
                code = ComputeCode(node);
                if (code == 1)
                {
                    SetCurrent(node);
                    return GetCurrent();
                }
            }
            // With no child to enter, climbs until some ancestor has a next sibling; reaching the
            // Context node ends the walk with null.
            for (TreeNode18 ancestor = node; ancestor != null; ancestor = ancestor.Parent())
            {
                if (ReferenceEquals(ancestor, Context()))
                {
                    return null;
                }
                TreeNode18 sibling = ancestor.NextSibling();
                if (sibling != null)
                {
                    node = sibling;
                    break;
                }
            }
            code = ComputeCode(node);
            if (code == 1)
            {
                break;
            }
        }
        SetCurrent(node);
        return GetCurrent();
    }

    /// <summary>
    /// Searches the current node's subtree from its first or last child. Code 1 accepts the node,
    /// code 3 with children descends into it, and anything else moves on to the next node in the
    /// chosen direction.
    /// </summary>
    private static TreeNode18 TraverseChildren(TreeCursor cursor, bool forward)
    {
        TreeNode18 node = cursor.GetCurrent();
        node = forward ? node.FirstChild() : node.LastChild();
        while (node != null)
        {
            short code = cursor.ComputeCode(node);
            if (code == 1)
            {
                cursor.SetCurrent(node);
                return cursor.GetCurrent();
            }
            if (code == 3)
            {
                TreeNode18 child = forward ? node.FirstChild() : node.LastChild();
                if (child != null)
                {
                    node = child;
                    continue;
                }
            }
            TreeNode18 sibling = null;
            while (node != null)
            {
                sibling = forward ? node.NextSibling() : node.PreviousSibling();
                if (sibling != null)
                {
                    break;
                }
                TreeNode18 parent = node.Parent();
                // Climbing stops at the current node or the Context node, so the search never
                // leaves the current subtree.
                if (parent == null || ReferenceEquals(cursor.Context(), parent) || ReferenceEquals(cursor.GetCurrent(), parent))
                {
                    return null;
                }
                node = parent;
            }
            node = sibling;
        }
        return null;
    }

    /// <summary>
    /// Searches the siblings after or before the current node, descending into each one unless its
    /// code is 2. When a level runs out, the search climbs to the parent and repeats from there.
    /// Reaching the top, the Context node or a parent with code 1 ends the search with null.
    /// </summary>
    private static TreeNode18 TraverseSiblings(TreeCursor cursor, bool forward)
    {
        TreeNode18 node = cursor.GetCurrent();
        if (ReferenceEquals(node, cursor.Context()))
        {
            return null;
        }
        do
        {
            TreeNode18 sibling = forward ? node.NextSibling() : node.PreviousSibling();
            while (sibling != null)
            {
                node = sibling;
                short code = cursor.ComputeCode(node);
                if (code == 1)
                {
                    cursor.SetCurrent(node);
                    return cursor.GetCurrent();
                }
                sibling = forward ? node.FirstChild() : node.LastChild();
                if (code == 2 || sibling == null)
                {
                    sibling = forward ? node.NextSibling() : node.PreviousSibling();
                }
            }
            node = node.Parent();
            if (node == null || ReferenceEquals(cursor.Context(), node))
            {
                return null;
            }
        } while (cursor.ComputeCode(node) != 1);
        return null;
    }
}
