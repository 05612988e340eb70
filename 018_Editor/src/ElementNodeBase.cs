/*
 * Abstract base for document nodes with children, plus nested helpers that expose those children.
 * ChildNodeCollection hands out a NodeEnumerator, which reads every child by position through
 * ownerNode. ChildElementList and ChildElementEnumerator instead walk the sibling chain from
 * FirstChild and yield only DocumentNode instances. ChildElementList remembers the last index it
 * resolved, so that a following lookup can continue from there instead of restarting. None of the
 * helpers snapshot the children; each call reads the owner again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base class of the element nodes that hold child nodes.
/// </summary>
internal abstract partial class ElementNodeBase : DocumentNode
{
    protected ElementNodeBase()
    {
    }

    /// <summary>
    /// Read-only collection of all child nodes.
    /// </summary>
    internal sealed class ChildNodeCollection : IReadOnlyCollection<NodeBase>
    {
        /// <summary>
        /// Locked only while an enumerator is created; the iteration itself runs outside the lock.
        /// </summary>
        private readonly object syncRoot;

        private readonly ElementNodeBase owner;

        public ChildNodeCollection(ElementNodeBase owner)
        {
            syncRoot = new object();
            this.owner = owner;
        }

        /// <summary>
        /// Each call returns a fresh NodeEnumerator starting at position 0, so separate loops do
        /// not share progress.
        /// </summary>
        public IEnumerator<NodeBase> GetEnumerator()
        {
            lock (syncRoot)
            {
                return new NodeEnumerator(owner);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Count is owner.ChildCount without filtering, unlike ChildElementList.Count, which counts
        /// only DocumentNode children.
        /// </summary>
        public int Count
        {
            get { return owner.ChildCount; }
        }
    }

    /// <summary>
    /// List of the child document nodes with a cached position.
    /// </summary>
    internal sealed class ChildElementList : IEnumerable
    {
        private readonly ElementNodeBase owner;

        /// <summary>
        /// The last node returned by the indexer and its position among the DocumentNode children.
        /// A cachedIndex of -1 means nothing is cached.
        /// </summary>
        private DocumentNode cachedNode;

        private int cachedIndex;

        public ChildElementList(ElementNodeBase owner)
        {
            cachedIndex = -1;
            this.owner = owner;
        }

        /// <summary>
        /// Scans positions 0 to ChildCount - 1 of the item source and counts the items that are
        /// DocumentNode instances. Each read therefore costs one pass over all children.
        /// </summary>
        public int Count
        {
            get
            {
                var count = 0;
                ItemSource<NodeBase> source = ((gt)owner).__nbd59c873b72f6f4b3453ba2f();
                for (var i = 0; i < owner.ChildCount; i++)
                {
                    if (source.gzh(i).gyk() is DocumentNode)
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Each call starts a new enumerator that begins at the first child.
        /// </summary>
        public IEnumerator<DocumentNode> GetEnumerator()
        {
            return new ChildElementEnumerator(owner);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The index counts only DocumentNode children; any other siblings in the chain are
        /// skipped.
        /// </summary>
        public DocumentNode this[int index]
        {
            get
            {
                // A negative index throws before the empty check, so -1 on an empty node reports
                // out of range rather than an argument error.
                if (index < 0)
                {
                    throw new ArgumentOutOfRangeException(StringTable.Lookup(2080312260), index, StringTable.Lookup(2080182280));
                }

                if (owner.ChildCount == 0)
                {
                    throw new ArgumentException(StringTable.Lookup(2080312275), StringTable.Lookup(2080312311));
                }

                // Asking again for the last index returns the cached node without walking.
                if (index == cachedIndex)
                {
                    return cachedNode;
                }

                // With no cache, walk forward from FirstChild counting DocumentNode children. For
                // example, with children [Doc, other, Doc], index 1 returns the third sibling and
                // caches position 1.
                if (cachedIndex == -1)
                {
                    var position = 0;
                    for (NodeBase current = owner.FirstChild; current != null; current = current.__n9f9be212bcd8a3d21b62fa23())
                    {
                        if (current is DocumentNode documentNode)
                        {
                            if (position == index)
                            {
                                cachedIndex = position;
                                cachedNode = documentNode;
                                return documentNode;
                            }

                            position++;
                        }
                    }

                    // Running off the end throws; at that point position equals the number of
                    // DocumentNode children.
                    throw new ArgumentOutOfRangeException(StringTable.Lookup(2080311810), index, string.Format(StringTable.Lookup(2080311817), index, position + 1));
                }

                // An index just before the cached one is answered by the nearest preceding
                // DocumentNode sibling. For example, cached 5 and index 4 returns that sibling.
                // Any smaller index, such as 2, exhausts this loop and falls through to a fresh
                // walk from FirstChild.
                if (index < cachedIndex)
                {
                    var position = cachedIndex - 1;
                    for (NodeBase current = cachedNode.__n2522dd4cd09fcdf647ea9567(); current != null; current = current.__n2522dd4cd09fcdf647ea9567())
                    {
                        if (current is DocumentNode documentNode)
                        {
                            if (position == index)
                            {
                                cachedIndex = position;
                                cachedNode = documentNode;
                                return documentNode;
                            }

                            position++;
                        }
                    }

                    // Clearing the cache before recursing sends the recursive call into the
                    // from-the-start branch. That branch either returns or throws, so the
                    // recursion is one level deep.
                    cachedIndex = -1;
                    cachedNode = null;
                    return this[index];
                }

                // The index is past the cache: continue counting from the cached node's next
                // sibling at cachedIndex + 1. For example, cached 2 and index 4 passes one more
                // DocumentNode before matching.
                var nextPosition = cachedIndex + 1;
                for (NodeBase current = cachedNode.__n9f9be212bcd8a3d21b62fa23(); current != null; current = current.__n9f9be212bcd8a3d21b62fa23())
                {
                    if (current is DocumentNode documentNode)
                    {
                        if (nextPosition == index)
                        {
                            cachedIndex = nextPosition;
                            cachedNode = documentNode;
                            return documentNode;
                        }

                        nextPosition++;
                    }
                }

                // If the forward walk runs out, the cache is dropped and the lookup repeats from
                // FirstChild. That walk either finds the node or throws the out-of-range error.
                cachedIndex = -1;
                cachedNode = null;
                return this[index];
            }
        }
    }

    /// <summary>
    /// Enumerates the child document nodes.
    /// </summary>
    internal sealed class ChildElementEnumerator : IEnumerator<DocumentNode>
    {
        private readonly ElementNodeBase owner;

        /// <summary>
        /// A null current while finished is false means enumeration has not started yet.
        /// </summary>
        private DocumentNode current;

        private bool finished;

        public ChildElementEnumerator(ElementNodeBase owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The first call scans from FirstChild to the first DocumentNode. Later calls scan forward
        /// from the next sibling of current, skipping siblings that are not DocumentNode.
        /// </summary>
        public bool MoveNext()
        {
            if (finished)
            {
                return false;
            }

            if (current == null)
            {
                for (NodeBase item = owner.FirstChild; item != null; item = item.__n9f9be212bcd8a3d21b62fa23())
                {
                    if (item is DocumentNode first)
                    {
                        current = first;
                        return true;
                    }
                }

                // With no DocumentNode child at all, finished is set so later calls return false
                // without scanning again.
                finished = true;
                return false;
            }

            for (NodeBase item = current.__n9f9be212bcd8a3d21b62fa23(); item != null; item = item.__n9f9be212bcd8a3d21b62fa23())
            {
                if (item is DocumentNode next)
                {
                    current = next;
                    return true;
                }
            }

            // After the last DocumentNode, Current becomes null and finished stays set until
            // Reset.
            finished = true;
            current = null;
            return false;
        }

        public DocumentNode Current
        {
            get { return current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Clearing both fields makes the next MoveNext start again from FirstChild.
        /// </summary>
        public void Reset()
        {
            current = null;
            finished = false;
        }
    }

    /// <summary>
    /// Enumerates all child nodes by position.
    /// </summary>
    internal sealed class NodeEnumerator : IEnumerator<NodeBase>
    {
        private readonly ElementNodeBase owner;

        private NodeBase current;

        /// <summary>
        /// Position of the next item to read; starts at 0.
        /// </summary>
        private int index;

        public NodeEnumerator(ElementNodeBase owner)
        {
            this.owner = owner;
        }

        public NodeBase Current
        {
            get { return current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Reads owner.ownerNode by position: gze() bounds the loop and gzh(index).gyk() supplies
        /// each item. There is no DocumentNode filter, so every kind of child is returned.
        /// </summary>
        public bool MoveNext()
        {
            if (index < owner.ownerNode.gze())
            {
                current = owner.ownerNode.gzh(index).gyk();
                index++;
                return true;
            }

            // Past the end, Current becomes null and index is left unchanged, so repeated calls
            // keep returning false.
            current = null;
            return false;
        }

        public void Reset()
        {
            index = 0;
            current = null;
        }
    }
}
