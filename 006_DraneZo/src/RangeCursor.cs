/*
 * Node iterator that remembers a reference node plus a flag for whether the logical pointer sits
 * before or after it. It steps through an internal tree walker over the same root, and AcceptNode
 * keeps only candidates that score 1. CursorList holds live iterators, and AdjustCursors moves any
 * whose reference lies inside a node being removed. Disposal clears the reference and removes the
 * iterator from its document's list.
 */
using System;
using System.Collections.Generic;

internal sealed class RangeCursor : NodeWalker2, INodeIterator, ITreeWalker2, IDisposable
{
    private ITreeWalker m_walker;
    private Node3 m_referenceNode;
    private bool m_pointerBeforeReferenceNode;

    public RangeCursor( Node3 root, long whatToShow, INodeFilter filter )
        : base( root, whatToShow, filter )
    {
        ReferenceNode = root;
        PointerBeforeReferenceNode = true;
        // The walker gets the default filter, so this iterator's own filter is applied only
        // through AcceptNode in the move loops.
        m_walker = new TreeWalkerImpl( root, whatToShow, Filter2.Default );
    }

    public Node3 ReferenceNode
    {
        get
        {
            return m_referenceNode;
        }
        private set
        {
            m_referenceNode = value;
        }
    }

    public bool PointerBeforeReferenceNode
    {
        get
        {
            return m_pointerBeforeReferenceNode;
        }
        private set
        {
            m_pointerBeforeReferenceNode = value;
        }
    }

    public Node3 NextNode()
    {
        return MoveForward();
    }

    public Node3 PreviousNode()
    {
        return MoveBackward();
    }

    public void Detach()
    {
    }

    /// <summary>
    /// When the pointer is after the reference node, that node is the first candidate and the flag
    /// flips to before. Otherwise the walker supplies the previous node.
    /// </summary>
    private Node3 MoveBackward()
    {
        Node3 node = ReferenceNode;
        bool beforeNode = PointerBeforeReferenceNode;
        do
        {
            if ( beforeNode )
            {
                node = m_walker.PreviousNode();
                if ( node == null )
                    return null;
            }
            else
            {
                beforeNode = true;
            }
        } while ( AcceptNode( node ) != 1 );
        // Position is committed only once a node is accepted.
        ReferenceNode = node;
        PointerBeforeReferenceNode = beforeNode;
        return node;
    }

    /// <summary>
    /// Mirror of MoveBackward. A new iterator points before the root, so its first call offers the
    /// root itself.
    /// </summary>
    private Node3 MoveForward()
    {
        Node3 node = ReferenceNode;
        bool beforeNode = PointerBeforeReferenceNode;
        do
        {
            if ( !beforeNode )
            {
                node = m_walker.NextNode();
                if ( node == null )
                    return null;
            }
            else
            {
                beforeNode = false;
            }
        } while ( AcceptNode( node ) != 1 );
        ReferenceNode = node;
        PointerBeforeReferenceNode = beforeNode;
        return node;
    }

    public override Type GetNodeKind()
    {
        return typeof( INodeIterator );
    }

    protected override void Dispose8( bool disposing )
    {
        if ( disposing )
        {
            ReferenceNode = null;
            // Unregistering keeps AdjustCursors from touching a disposed iterator.
            if ( Root != null )
                Root.OwnerDocument.GetCursors().Remove( this );
        }
        base.Dispose8( disposing );
    }

    internal sealed class CursorList : List<RangeCursor>
    {
        /// <summary>
        /// Only iterators in the same document whose reference lies within the removed node, as
        /// IsDescendantOf decides, are moved. A node equal to the iterator's root is skipped.
        /// </summary>
        public void AdjustCursors( Node3 node )
        {
            foreach ( RangeCursor cursor in this )
            {
                if ( cursor.Root.OwnerDocument != node.OwnerDocument )
                    continue;
                if ( node == cursor.Root || !DomNodeHelpers.IsDescendantOf( cursor.ReferenceNode, node ) )
                    continue;
                if ( cursor.PointerBeforeReferenceNode )
                {
                    // NextNode advances the iterator's own state while skipping past the subtree;
                    // the first node outside it becomes the new reference with the pointer before
                    // it.
                    Node3 next = cursor.NextNode();
                    while ( next != null && DomNodeHelpers.IsDescendantOf( next, node ) )
                        next = cursor.NextNode();
                    if ( next != null )
                    {
                        cursor.ReferenceNode = next;
                        cursor.PointerBeforeReferenceNode = true;
                        continue;
                    }
                    // Nothing follows the subtree, so the pointer moves to after the previous
                    // sibling, or after the parent when there is none.
                    cursor.PointerBeforeReferenceNode = false;
                }
                if ( node.PreviousSibling == null )
                    cursor.ReferenceNode = node.ParentNode;
                else
                    cursor.ReferenceNode = node.PreviousSibling;
            }
        }
    }
}
