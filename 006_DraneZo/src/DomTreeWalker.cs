/*
 * Implements DOM TreeWalker navigation over Node4 trees, reading the inherited AcceptNode result
 * as 1 accept, 2 reject or 3 skip. Each move starts from CurrentNode and sets it only when an
 * accepted node is found, so a null result leaves the position unchanged. Reject excludes a node
 * with its descendants, while skip excludes only the node, so searches still descend into skipped
 * nodes. The child and sibling moves share TraverseChildren and TraverseSiblings through a
 * direction flag.
 */
using System;

internal sealed class DomTreeWalker : TreeWalkerBase, ITreeWalker, INodeIterator, IDisposable
{
    private const short FilterAccept = 1;
    private const short FilterReject = 2;
    private const short FilterSkip = 3;

    private Node4 currentNode;

    public DomTreeWalker(Node4 root, long whatToShow, INodeFilter filter) : base(root, whatToShow, filter)
    {
        CurrentNode = root;
    }

    public Node4 CurrentNode
    {
        get { return currentNode; }
        set { currentNode = value; }
    }

    public Node4 ParentNode()
    {
        Node4 node = CurrentNode;
        // Returns the nearest accepted ancestor. Root itself may be returned if accepted, but
        // nothing above Root is examined.
        while (!ReferenceEquals(node, Root))
        {
            node = node.ParentNode;
            if (node == null)
            {
                return null;
            }
            if (AcceptNode(node) == FilterAccept)
            {
                CurrentNode = node;
                return node;
            }
        }
        return null;
    }

    public Node4 FirstChild()
    {
        return TraverseChildren(this, true);
    }

    public Node4 LastChild()
    {
        return TraverseChildren(this, false);
    }

    public Node4 PreviousSibling()
    {
        return TraverseSiblings(this, false);
    }

    public Node4 NextSibling()
    {
        return TraverseSiblings(this, true);
    }

    public Node4 PreviousNode()
    {
        Node4 node = CurrentNode;
        // Each previous sibling is followed down through last children, stopping under a rejected
        // node. If the deepest node reached is not accepted, the walk moves to that node's
        // previous sibling. The parent is tried only after the siblings run out, giving reverse
        // document order.
        while (!ReferenceEquals(node, Root))
        {
            Node4 sibling = node.PreviousSibling;
            while (sibling != null)
            {
                node = sibling;
                short result = AcceptNode(node);
                while (result != FilterReject && node.FirstChild != null)
                {
                    node = node.LastChild;
                    result = AcceptNode(node);
                }
                if (result == FilterAccept)
                {
                    CurrentNode = node;
                    return CurrentNode;
                }
                sibling = node.PreviousSibling;
            }
            if (ReferenceEquals(node, Root) || node.ParentNode == null)
            {
                return null;
            }
            node = node.ParentNode;
            if (AcceptNode(node) == FilterAccept)
            {
                CurrentNode = node;
                return CurrentNode;
            }
        }
        return null;
    }

    public Node4 NextNode()
    {
        Node4 node = CurrentNode;
        short result = FilterAccept;
        while (true)
        {
            // result starts as accept, so the first pass may descend from CurrentNode. A rejected
            // candidate leaves result at reject, which stops descent into its subtree.
            while (result != FilterReject && node.FirstChild != null)
            {
                node = node.FirstChild;
                result = AcceptNode(node);
                if (result == FilterAccept)
                {
                    CurrentNode = node;
                    return CurrentNode;
                }
            }

            // Finds the next sibling of node or of its nearest ancestor that has one. Reaching
            // Root first means no later node exists inside the walk.
            for (Node4 candidate = node; candidate != null; candidate = candidate.ParentNode)
            {
                if (ReferenceEquals(candidate, Root))
                {
                    return null;
                }
                Node4 next = candidate.NextSibling;
                if (next != null)
                {
                    node = next;
                    break;
                }
            }

            result = AcceptNode(node);
            if (result == FilterAccept)
            {
                break;
            }
        }
        CurrentNode = node;
        return CurrentNode;
    }

    public override Type GetInterfaceType()
    {
        return typeof(ITreeWalker);
    }

    private static Node4 TraverseChildren(DomTreeWalker walker, bool first)
    {
        Node4 node = walker.CurrentNode;
        node = first ? node.FirstChild : node.LastChild;
        while (node != null)
        {
            short result = walker.AcceptNode(node);
            if (result == FilterAccept)
            {
                walker.CurrentNode = node;
                return walker.CurrentNode;
            }
            // A skipped node is transparent: its children are searched before its siblings.
            if (result == FilterSkip)
            {
                Node4 child = first ? node.FirstChild : node.LastChild;
                if (child != null)
                {
                    node = child;
                    continue;
                }
            }

            // After a rejected or childless node, the walk moves to the next sibling in the chosen
            // direction, climbing up but never to the starting node, Root or a parentless node.
            while (true)
            {
                Node4 sibling = first ? node.NextSibling : node.PreviousSibling;
                if (sibling != null)
                {
                    node = sibling;
                    break;
                }
                Node4 parent = node.ParentNode;
                if (parent == null || ReferenceEquals(walker.Root, parent) || ReferenceEquals(walker.CurrentNode, parent))
                {
                    return null;
                }
                node = parent;
            }
        }
        return null;
    }

    private static Node4 TraverseSiblings(DomTreeWalker walker, bool forward)
    {
        Node4 node = walker.CurrentNode;
        if (ReferenceEquals(node, walker.Root))
        {
            return null;
        }
        do
        {
            Node4 sibling = forward ? node.NextSibling : node.PreviousSibling;
            while (sibling != null)
            {
                node = sibling;
                short result = walker.AcceptNode(node);
                if (result == FilterAccept)
                {
                    walker.CurrentNode = node;
                    return walker.CurrentNode;
                }
                // A sibling that is neither accepted nor rejected is entered through its first or
                // last child. A rejected or childless sibling passes on to its own sibling.
                sibling = forward ? node.FirstChild : node.LastChild;
                if (result == FilterReject || sibling == null)
                {
                    sibling = forward ? node.NextSibling : node.PreviousSibling;
                }
            }
            // With no sibling left, the walk climbs one level. An accepted parent ends the search
            // with null, while a skipped or rejected parent lets its siblings be searched.
            node = node.ParentNode;
            if (node == null || ReferenceEquals(walker.Root, node))
            {
                return null;
            }
        }
        while (walker.AcceptNode(node) != FilterAccept);
        return null;
    }
}
