/*
 * Links copies of a node into a two-way chain. Duplicate clones the node, stores the clone as next
 * and points the clone's previous back at the original. IsReadOnly is true once a copy has been
 * made, and IsFrozen is true on a copy. Handlers are added and removed without locks.
 */
using System;
using System.Threading;

internal abstract class Node : ICloneableHandle, IRangeSetter, ICloneable, IDisposable
{
    protected Node(RenderFlags2 document)
    {
        this.next = null;
        this.previous = null;
        this.document = document;
    }

    public ICloneableHandle Negate()
    {
        return this.next;
    }

    public ICloneableHandle Invert()
    {
        return this.previous;
    }

    protected RenderFlags2 GetSource()
    {
        return this.document;
    }

    public bool IsReadOnly()
    {
        return this.next != null;
    }

    public bool IsFrozen()
    {
        return this.previous != null;
    }

    public ICloneableHandle Duplicate()
    {
        // The back link is set after Clone returns, so the clone's previous always refers to the
        // node that duplicated it.
        this.next = (Node)this.Clone();
        ((Node)this.next).previous = this;
        return this.Negate();
    }

    public ICloneableHandle Normalize()
    {
        return this.Invert();
    }

    public abstract object Clone();

    public void SetStart(StringHandler value)
    {
        StringHandler current = this.handler;
        StringHandler expected;
        // This compare-exchange loop retries whenever another thread has replaced the handler
        // since it was read, so concurrent additions are not lost.
        do
        {
            expected = current;
            StringHandler combined = (StringHandler)Delegate.Combine(expected, value);
            current = Interlocked.CompareExchange<StringHandler>(ref this.handler, combined, expected);
        }
        while (current != expected);
    }

    public void SetEnd(StringHandler value)
    {
        StringHandler current = this.handler;
        StringHandler expected;
        do
        {
            expected = current;
            // Delegate.Remove drops the last matching entry, and leaves the list unchanged when
            // the value is not present.
            StringHandler combined = (StringHandler)Delegate.Remove(expected, value);
            current = Interlocked.CompareExchange<StringHandler>(ref this.handler, combined, expected);
        }
        while (current != expected);
    }

    public abstract void Dispose();

    private ICloneableHandle next;

    private ICloneableHandle previous;

    private readonly RenderFlags2 document;

    private StringHandler handler;
}
