/*
 * Serves as the base for tree nodes that keep their children in a doubly linked list, with each
 * node storing its parent, its first and last child and its two siblings. The nested ChildList
 * edits those links directly and bumps a version counter on every change, which invalidates open
 * enumerators. AppendChild, ReplaceChild and InsertAfterOrAppend run the ValidateChild hook,
 * detach the child from any old parent and give it this node's owning Exporter before linking it.
 * Writing a node emits its leading items, then its children, then its trailing items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Element)]
internal abstract class TreeNode18 : ITextWritable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ChildList children;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode18 firstChild;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode18 lastChild;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode18 nextSibling;

    /// <summary>
    /// PrepareChild sets this on insertion and RemoveChild clears it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Exporter owner;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode18 parent;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private TreeNode18 previousSibling;

    private readonly pwt leadingItems = new pwt();
    private readonly pwt trailingItems = new pwt();

    protected TreeNode18(Exporter document) {
        owner = document;
        children = new ChildList(this);
    }

    internal virtual string GetNodeName() {
        return GetType().Name;
    }

    public TreeNode18 Parent() {
        return parent;
    }

    public TreeNode18 FirstChild() {
        return firstChild;
    }

    public TreeNode18 LastChild() {
        return lastChild;
    }

    public TreeNode18 PreviousSibling() {
        return previousSibling;
    }

    public TreeNode18 NextSibling() {
        return nextSibling;
    }

    public void __na0468dedb8280cfd70f362e5(TextWriter writer) {
        // Wraps the plain writer so that the NotifyingTextWriter overload does the writing.
        __na0468dedb8280cfd70f362e5(new NotifyingTextWriter(writer));
    }

    public Exporter Owner() {
        return owner;
    }

    public IDeferredResult GetAdapter() {
        if (this is Exporter) {
            // An Exporter uses its own body; any other node needs a non-null owner, so a node
            // detached by RemoveChild throws here until it is added again.
            return ((Exporter)this).GetBody().CreateLazySequence(this);
        }

        LazySequenceFactory factory = owner.GetBody();
        return factory.CreateLazySequence(this);
    }

    internal ChildCollection GetChildren() {
        // Each call returns a new view over the same ChildList, so a change made through one view
        // shows in all of them.
        return new ChildCollection(children);
    }

    public pwt LeadingItems() {
        return leadingItems;
    }

    public pwt TrailingItems() {
        return trailingItems;
    }

    public TreeNode18 AppendChild(TreeNode18 child) {
        // Validation runs before PrepareChild, so a ValidateChild override that throws leaves the
        // child in its old tree.
        ValidateChild(child);
        PrepareChild(child);
        children.Append(child);
        return child;
    }

    public TreeNode18 RemoveChild(TreeNode18 child) {
        if (child.parent != this) {
            throw ExportException.CreateFailure();
        }

        children.Remove(child);
        // Clears the owner too, which ChildList.Remove alone does not do.
        child.owner = null;
        return child;
    }

    public TreeNode18 ReplaceChild(TreeNode18 newChild, TreeNode18 oldChild) {
        ValidateChild(newChild);
        PrepareChild(newChild);
        // ChildList.InsertAfter links newChild just before oldChild, so once oldChild is removed
        // newChild takes its exact place; oldChild must already be a child of this node.
        children.InsertAfter(newChild, oldChild);
        children.Remove(oldChild);
        return newChild;
    }

    public TreeNode18 InsertAfterOrAppend(TreeNode18 newChild, TreeNode18 reference) {
        ValidateChild(newChild);
        PrepareChild(newChild);
        // A null reference appends at the end; otherwise the child goes immediately before
        // reference.
        if (reference != null) {
            children.InsertAfter(newChild, reference);
        } else {
            children.Append(newChild);
        }

        return newChild;
    }

    private void PrepareChild(TreeNode18 child) {
        // Detaching goes through the old parent's RemoveChild, which nulls owner, so the owner is
        // set again below even when the child stays under the same Exporter.
        if (child.parent != null) {
            child.parent.RemoveChild(child);
        }

        Exporter newOwner = this as Exporter;
        if (newOwner == null) {
            newOwner = owner;
        }

        if (child.owner != newOwner) {
            child.owner = newOwner;
        }
    }

    protected virtual void ValidateChild(TreeNode18 child) {
    }

    public virtual void __n8434553e4cedd6c23429b2a2(NodeVisitor7 visitor) {
        visitor.VisitElement(this);
    }

    public virtual void __na0468dedb8280cfd70f362e5(NotifyingTextWriter writer) {
        leadingItems.__na0468dedb8280cfd70f362e5(writer);
        WriteChildren(writer);
        trailingItems.__na0468dedb8280cfd70f362e5(writer);
    }

    protected virtual void WriteChildren(NotifyingTextWriter writer) {
        GetChildren().__na0468dedb8280cfd70f362e5(writer);
    }

    public override string ToString() {
        string result;
        try {
            // The cast picks the TextWriter overload, which wraps the StringWriter in a
            // NotifyingTextWriter.
            using (StringWriter stringWriter = new StringWriter()) {
                __na0468dedb8280cfd70f362e5((TextWriter)stringWriter);
                result = stringWriter.ToString();
            }
        } catch {
            result = base.ToString();
        }

        return result;
    }

    [DefaultMember("Item")]
    internal sealed class ChildList : IEnumerable<TreeNode18>, IEnumerable {
        private readonly TreeNode18 node;
        private int version;

        public ChildList(TreeNode18 owner) {
            node = owner;
            version = 1;
        }

        public void Append(TreeNode18 child) {
            // An empty list has a null lastChild, so the child becomes both first and last.
            if (node.lastChild == null) {
                node.firstChild = child;
                node.lastChild = child;
            } else {
                TreeNode18 last = node.lastChild;
                last.nextSibling = child;
                child.previousSibling = last;
                node.lastChild = child;
            }

            child.parent = node;
            version++;
        }

        public void InsertAfter(TreeNode18 child, TreeNode18 reference) {
            // The child is linked just before reference: with children A and B and reference B,
            // the order becomes A, child, B. lastChild needs no change because reference stays
            // after the child.
            TreeNode18 previous = reference.previousSibling;
            child.previousSibling = previous;
            child.nextSibling = reference;
            if (previous != null) {
                previous.nextSibling = child;
            } else {
                node.firstChild = child;
            }

            reference.previousSibling = child;
            child.parent = node;
            version++;
        }

        public void Remove(TreeNode18 child) {
            // Nothing checks that the child belongs to this list. First and last are updated
            // before the neighbours are spliced, and the child's own links are cleared so it can
            // be linked elsewhere.
            if (node.firstChild == child) {
                node.firstChild = child.nextSibling;
            }

            if (node.lastChild == child) {
                node.lastChild = child.previousSibling;
            }

            if (child.previousSibling != null) {
                child.previousSibling.nextSibling = child.nextSibling;
            }

            if (child.nextSibling != null) {
                child.nextSibling.previousSibling = child.previousSibling;
            }

            child.nextSibling = null;
            child.previousSibling = null;
            child.parent = null;
            version++;
        }

        /// <summary>
        /// Walks from firstChild, so the cost grows with the index; with three children, index 2
        /// returns the last and index 3 returns null.
        /// </summary>
        public TreeNode18 GetAt(int index) {
            if (index < 0) {
                return null;
            }

            TreeNode18 current = node.firstChild;
            while (current != null) {
                if (index == 0) {
                    return current;
                }

                index--;
                current = current.nextSibling;
            }

            return null;
        }

        public int GetCount() {
            int count = 0;
            TreeNode18 current = node.firstChild;
            while (current != null) {
                count++;
                current = current.nextSibling;
            }

            return count;
        }

        public IEnumerator<TreeNode18> GetEnumerator() {
            return new ChildEnumerator(this);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        internal struct ChildEnumerator : IEnumerator<TreeNode18>, IEnumerator, IDisposable {
            private readonly ChildList list;
            private TreeNode18 current;
            /// <summary>
            /// Version snapshot; any edit to the list after this makes MoveNext and Current throw
            /// InvalidOperationException.
            /// </summary>
            private readonly int version;

            public ChildEnumerator(ChildList source) {
                list = source;
                version = source.version;
                current = null;
            }

            public bool MoveNext() {
                if (version != list.version) {
                    throw new InvalidOperationException(StringDecoder2.GetString(1580267592));
                }

                // A null current means not started, so the first call moves to firstChild and
                // returns false on an empty list.
                if (current == null) {
                    current = list.node.firstChild;
                    return current != null;
                }

                // At the last child, current stays where it is, so further calls keep returning
                // false.
                if (current.nextSibling == null) {
                    return false;
                }

                current = current.nextSibling;
                return true;
            }

            public TreeNode18 Current {
                get {
                    if (version != list.version) {
                        throw new InvalidOperationException(StringDecoder2.GetString(1580267592));
                    }

                    return current;
                }
            }

            object IEnumerator.Current {
                get {
                    return Current;
                }
            }

            public void Reset() {
                // Restarts from the beginning but keeps the old version snapshot, so a list
                // changed since creation still throws.
                current = null;
            }

            public void Dispose() {
            }
        }
    }

    internal sealed class ChildCollection : IDeferredResult {
        private readonly ChildList list;

        public ChildCollection(ChildList source) {
            list = source;
        }

        public override int Count => list.GetCount();

        /// <summary>
        /// These go straight to the list, with no validation, no detaching from an old parent and
        /// no owner change.
        /// </summary>
        public void Add(TreeNode18 child) {
            list.Append(child);
        }

        public void InsertAfter(TreeNode18 child, TreeNode18 reference) {
            list.InsertAfter(child, reference);
        }

        public void Remove(TreeNode18 child) {
            list.Remove(child);
        }

        public override TreeNode18 __n262aba43d16d80bf256e52cd(int index) {
            return list.GetAt(index);
        }

        public override IEnumerator<TreeNode18> GetEnumerator() {
            return list.GetEnumerator();
        }
    }
}
