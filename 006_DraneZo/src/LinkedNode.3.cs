/*
 * Keeps a node tree as doubly linked chains: each node holds its parent, its first and last child,
 * and its previous and next sibling. NodeChildList presents a node's children as a list and
 * rewires these links on append, insert and remove. Indexing and counting walk the chain from the
 * first child, and the enumerator follows the sibling links live.
 */
using System.Collections;
using System.Collections.Generic;

[JsName("Node")]
[Exposed]
internal abstract class LinkedNode : DomObject, IVisitorAcceptor
{
    #region Inner classes
    /// <summary>
    /// List of child nodes
    /// </summary>
    private sealed class NodeChildList : VirtualNodeList
    {
        /// <summary>
        /// The list holds no storage of its own; every operation reads and writes the owner's
        /// firstChild and lastChild and the children's sibling links.
        /// </summary>
        private LinkedNode owner;

        public NodeChildList(LinkedNode parent)
        {
            this.owner = parent;
        }

        /// <summary>
        /// Adds node to the end of the collection
        /// </summary>
        public void Append(LinkedNode obj)
        {
            // An empty list gets the node as both first and last child; otherwise it is linked
            // after the old last child. The node should arrive detached, because its nextSibling
            // is not cleared here.
            if (this.owner.firstChild == null)
            {
                this.owner.firstChild = obj;
                this.owner.lastChild = obj;
            }
            else
            {
                LinkedNode last = this.owner.lastChild;
                last.nextSibling = obj;
                obj.previousSibling = last;
                this.owner.lastChild = obj;
            }
            obj.parent = this.owner;
        }
        /// <summary>
        /// Inserts node before specified
        /// </summary>
        public void InsertBefore(LinkedNode newNode, LinkedNode refNode)
        {
            // refNode must already be a child of this owner. lastChild never changes because
            // refNode stays after the new node; a null previous sibling means refNode was first,
            // so the new node becomes firstChild.
            LinkedNode prevNode = refNode.previousSibling;
            newNode.previousSibling = prevNode;
            newNode.nextSibling = refNode;

            if (prevNode != null)
                prevNode.nextSibling = newNode;
            else
                this.owner.firstChild = newNode;

            refNode.previousSibling = newNode;
            newNode.parent = this.owner;
        }
        /// <summary>
        /// Removes node from the collection
        /// </summary>
        /// <param name="obj"></param>
        public void Remove(LinkedNode obj)
        {
            // Head and tail are moved past obj before its neighbours are relinked; for a single
            // child both become null, which empties the list.
            if (this.owner.firstChild == obj)
                this.owner.firstChild = obj.nextSibling;
            if (this.owner.lastChild == obj)
                this.owner.lastChild = obj.previousSibling;

            if (obj.previousSibling != null)
                obj.previousSibling.nextSibling = obj.nextSibling;
            if (obj.nextSibling != null)
                obj.nextSibling.previousSibling = obj.previousSibling;

            obj.nextSibling = null;
            obj.previousSibling = null;
            obj.parent = null;
        }
        public override LinkedNode this[int i]
        {
            get
            {
                // Walks from the first child, counting i down: i = 2 returns the third child, and
                // an index past the end returns null rather than throwing.
                if (i < 0)
                    return null;
                for (LinkedNode n = this.owner.firstChild; n != null; n = n.nextSibling)
                {
                    if (i == 0)
                        return n;
                    i--;
                }
                return null;
            }
        }
        public override int Count
        {
            get
            {
                // Counted by walking the whole chain on each call.
                int i = 0;
                LinkedNode n = this.owner.firstChild;
                while (n != null)
                {
                    i++;
                    n = n.nextSibling;
                }
                return i;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns></returns>
        public override IEnumerator<LinkedNode> GetEnumerator()
        {
            return new NodeChildListEnumerator(this.owner);
        }

        /// <summary>
        /// Enumerator that iterates through 
        /// NodeChildList collection.
        /// </summary>
        internal sealed class NodeChildListEnumerator : IEnumerator<LinkedNode>
        {
            /// <summary>
            /// Links are read at each step rather than copied, so changes to the children during
            /// enumeration show up in the walk.
            /// </summary>
            private LinkedNode owner;
            private LinkedNode current;

            public NodeChildListEnumerator(LinkedNode parent)
            {
                this.owner = parent;
            }

            public void Dispose()
            {
                this.owner = null;
            }

            public bool MoveNext()
            {
                // A null current means enumeration has not started or was reset, so the first call
                // moves to firstChild; an empty list returns false at once.
                if (this.current == null)
                {
                    this.current = this.owner.firstChild;
                    if (this.current == null)
                        return false;
                    return true;
                }
                // At the end current stays on the last child, so further calls keep returning
                // false.
                if (this.current.nextSibling == null)
                    return false;
                this.current = this.current.nextSibling;
                return true;
            }

            public void Reset()
            {
                this.current = null;
            }

            public LinkedNode Current
            {
                get { return this.current; }
            }

            object IEnumerator.Current
            {
                get { return this.Current; }
            }
        }
    }
    #endregion

    // the very first child
    private LinkedNode firstChild;
    // the very last child
    private LinkedNode lastChild;

    private LinkedNode previousSibling;
    private LinkedNode nextSibling;

    private LinkedNode parent;
}
