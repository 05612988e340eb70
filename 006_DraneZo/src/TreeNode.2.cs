/*
 * Abstract base for nodes of a document tree, whose children form a doubly linked list kept in
 * each node's firstChild, lastChild and sibling fields, with parent and a DocumentSaver root
 * beside them. Insertion methods validate the child, detach it from any former parent through
 * Adopt, then link it through ChildCollection, which holds no storage of its own and edits the
 * owner's link fields. WriteTo emits the prefix, then the children, then the suffix, and ToString
 * renders the same output into a string. ChildView exposes the children as a NodeList3 by walking
 * the links on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal abstract class TreeNode : IEntryList2
{
    /// <summary>
    /// A struct over this node's link fields; it stores only the owner and a version counter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ChildCollection children;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode firstChild;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode lastChild;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode nextSibling;
    /// <summary>
    /// Set by the constructor and by Adopt; Remove clears it on the detached child. A DocumentSaver
    /// node uses itself in place of this field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DocumentSaver root;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode parent;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode previousSibling;
    /// <summary>
    /// Written before and after the children by WriteTo(IndentWriter).
    /// </summary>
    private readonly WriterList prefix = new WriterList();
    private readonly WriterList suffix = new WriterList();

    protected TreeNode(DocumentSaver root)
    {
        this.root = root;
        this.children = new ChildCollection(this);
    }

    internal virtual string GetTypeName()
    {
        return this.GetType().Name;
    }

    public TreeNode GetParent()
    {
        return this.parent;
    }

    public TreeNode GetFirstChild()
    {
        return this.firstChild;
    }

    public TreeNode GetLastChild()
    {
        return this.lastChild;
    }

    public TreeNode GetPreviousSibling()
    {
        return this.previousSibling;
    }

    public TreeNode GetNextSibling()
    {
        return this.nextSibling;
    }

    /// <summary>
    /// Wrapping the writer and calling the virtual overload means overrides of
    /// WriteTo(IndentWriter) also apply to this path.
    /// </summary>
    public void WriteTo(TextWriter writer)
    {
        this.WriteTo(new IndentWriter(writer));
    }

    public DocumentSaver GetRoot()
    {
        return this.root;
    }

    public NodeList3 GetNodeList()
    {
        // A DocumentSaver asks its own state; any other node goes through its root.
        DocumentSaver saver = this as DocumentSaver;
        if (saver != null)
        {
            return saver.GetState().fwxp(this);
        }
        return this.root.GetState().fwxp(this);
    }

    internal ChildView GetChildView()
    {
        return new ChildView(this.children);
    }

    public WriterList GetPrefix()
    {
        return this.prefix;
    }

    public WriterList GetSuffix()
    {
        return this.suffix;
    }

    public TreeNode Append(TreeNode child)
    {
        // Validation runs before Adopt, so a rejected child keeps its old place. Appending a node
        // that is already a child of this one removes it first, then moves it to the end.
        this.ValidateChild(child);
        this.Adopt(child);
        children.AddLast(child);
        return child;
    }

    public TreeNode Remove(TreeNode child)
    {
        // Only a direct child can be removed; anything else throws the exception built by
        // ExceptionFactory.cadk.
        if (child.parent != this)
        {
            throw ExceptionFactory.cadk();
        }
        this.children.RemoveNode(child);
        child.root = null;
        return child;
    }

    public TreeNode InsertBefore(TreeNode child, TreeNode reference)
    {
        this.ValidateChild(child);
        this.Adopt(child);
        // The child is linked in front of reference and reference is then unlinked, so the child
        // takes reference's position; reference must be non-null, since its previousSibling is
        // read.
        children.InsertBefore(child, reference);
        children.RemoveNode(reference);
        return child;
    }

    public TreeNode InsertBeforeOrAppend(TreeNode child, TreeNode reference)
    {
        this.ValidateChild(child);
        this.Adopt(child);
        // A null reference means append at the end.
        if (reference != null)
        {
            children.InsertBefore(child, reference);
        }
        else
        {
            children.AddLast(child);
        }
        return child;
    }

    private void Adopt(TreeNode child)
    {
        // Detaching first clears stale sibling links, which AddLast does not fully overwrite.
        if (child.parent != null)
        {
            child.parent.Remove(child);
        }
        // A DocumentSaver parent becomes the child's root itself; otherwise the child inherits
        // this node's root.
        DocumentSaver newRoot = (this as DocumentSaver) ?? this.root;
        if (child.root != newRoot)
        {
            child.root = newRoot;
        }
    }

    /// <summary>
    /// Hook that accepts every child by default; an override that throws rejects the child before
    /// any link changes.
    /// </summary>
    protected virtual void ValidateChild(TreeNode child)
    {
    }

    public virtual void Accept(IResultVisitor visitor)
    {
        visitor.__nf0b2862b8d5e775518561392(this);
    }

    public virtual void WriteTo(IndentWriter writer)
    {
        this.prefix.__n66406ac407423b259c208610(writer);
        this.WriteChildren(writer);
        this.suffix.__n66406ac407423b259c208610(writer);
    }

    protected virtual void WriteChildren(IndentWriter writer)
    {
        this.GetChildView().__n66406ac407423b259c208610(writer);
    }

    public override string ToString()
    {
        // Any exception while writing falls back to object's ToString, the full type name.
        try
        {
            using (StringWriter writer = new StringWriter())
            {
                this.WriteTo(writer);
                return writer.ToString();
            }
        }
        catch
        {
            return base.ToString();
        }
    }

    /// <summary>
    /// A live view over the owner's links rather than a copy; Count and GetAt walk the list on
    /// every call.
    /// </summary>
    internal sealed class ChildView : NodeList3
    {
        private readonly ChildCollection collection;
        public ChildView(ChildCollection collection)
        {
            this.collection = collection;
        }

        public override int Count
        {
            get { return this.collection.GetCount(); }
        }

        public void Add(TreeNode node)
        {
            this.collection.AddLast(node);
        }

        public void InsertBefore(TreeNode node, TreeNode reference)
        {
            this.collection.InsertBefore(node, reference);
        }

        public void Remove(TreeNode node)
        {
            this.collection.RemoveNode(node);
        }

        public override TreeNode GetAt(int index)
        {
            return this.collection.ItemAt(index);
        }

        public override IEnumerator<TreeNode> GetEnumerator()
        {
            return this.collection.GetEnumerator();
        }
    }

    /// <summary>
    /// version starts at 1, and each link change increments it.
    /// </summary>
    [DefaultMember("Item")]
    internal struct ChildCollection : IEnumerable<TreeNode>, IEnumerable
    {
        private readonly TreeNode owner;
        private int version;
        public ChildCollection(TreeNode owner)
        {
            this.owner = owner;
            this.version = 1;
        }

        public void AddLast(TreeNode node)
        {
            // An empty list is detected through lastChild; the first node becomes both ends.
            if (this.owner.lastChild == null)
            {
                this.owner.firstChild = node;
                this.owner.lastChild = node;
            }
            else
            {
                TreeNode last = this.owner.lastChild;
                last.nextSibling = node;
                node.previousSibling = last;
                this.owner.lastChild = node;
            }
            node.parent = this.owner;
            this.version++;
        }

        public void InsertBefore(TreeNode node, TreeNode reference)
        {
            // lastChild never changes here because the new node always precedes reference; if
            // reference was first, the new node becomes firstChild.
            TreeNode previous = reference.previousSibling;
            node.previousSibling = previous;
            node.nextSibling = reference;
            if (previous != null)
            {
                previous.nextSibling = node;
            }
            else
            {
                this.owner.firstChild = node;
            }
            reference.previousSibling = node;
            node.parent = this.owner;
            this.version++;
        }

        public void RemoveNode(TreeNode node)
        {
            // Each end pointer is moved inward when node sits there; a lone child leaves both
            // null.
            if (this.owner.firstChild == node)
            {
                this.owner.firstChild = node.nextSibling;
            }
            if (this.owner.lastChild == node)
            {
                this.owner.lastChild = node.previousSibling;
            }
            if (node.previousSibling != null)
            {
                node.previousSibling.nextSibling = node.nextSibling;
            }
            if (node.nextSibling != null)
            {
                node.nextSibling.previousSibling = node.previousSibling;
            }
            // Clearing the node's own links lets it be relinked elsewhere without stale
            // neighbours.
            node.nextSibling = null;
            node.previousSibling = null;
            node.parent = null;
            this.version++;
        }

        public TreeNode ItemAt(int index)
        {
            // Out-of-range indexes, negative or past the end, yield null rather than an exception.
            // With three children, index 2 returns the last one after two steps.
            if (index < 0)
            {
                return null;
            }
            for (TreeNode node = owner.firstChild; node != null; node = node.nextSibling)
            {
                if (index == 0)
                {
                    return node;
                }
                index--;
            }
            return null;
        }

        public int GetCount()
        {
            // Counts by walking the sibling chain, so cost grows with the number of children.
            var count = 0;
            TreeNode node = owner.firstChild;
            while (node != null)
            {
                count++;
                node = node.nextSibling;
            }
            return count;
        }

        public IEnumerator<TreeNode> GetEnumerator()
        {
            return new ChildEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        internal struct ChildEnumerator : IEnumerator<TreeNode>, IDisposable, IEnumerator
        {
            private readonly ChildCollection collection;
            /// <summary>
            /// current is null before the first MoveNext and after Reset.
            /// </summary>
            private TreeNode current;
            private readonly int version;
            public ChildEnumerator(ChildCollection collection)
            {
                this.collection = collection;
                this.version = collection.version;
                this.current = null;
            }

            public bool MoveNext()
            {
                if (this.version != this.collection.version)
                {
                    throw new InvalidOperationException(StringTable5.Lookup(-845065280));
                }
                if (this.current == null)
                {
                    // The first call starts at firstChild and returns false for an empty list.
                    this.current = this.collection.owner.firstChild;
                    return this.current != null;
                }
                // At the end, current stays on the last child, so later calls keep returning
                // false.
                if (this.current.nextSibling == null)
                {
                    return false;
                }
                this.current = this.current.nextSibling;
                return true;
            }

            public TreeNode Current
            {
                get
                {
                    if (this.version != this.collection.version)
                    {
                        throw new InvalidOperationException(StringTable5.Lookup(-845065280));
                    }
                    return this.current;
                }
            }

            object IEnumerator.Current
            {
                get { return this.Current; }
            }

            public void Reset()
            {
                this.current = null;
            }

            public void Dispose()
            {
            }
        }
    }
}
