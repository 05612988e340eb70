/*
 * Base of a content tree: each node keeps an ordered child list and an attribute set, and
 * subclasses supply Accept and Layout. The node is its own enumerator: GetEnumerator stores the
 * list's enumerator in a field that MoveNext, Current and Reset forward to, so it must be called
 * before them. Dispose tears down the whole subtree and releases the attribute set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal abstract class ContentNode : IEnumerable<ContentNode>, IEnumerator<ContentNode>
{
    /// <summary>
    /// Null until GetEnumerator runs and again after Dispose; the forwarding members throw
    /// NullReferenceException while it is null.
    /// </summary>
    private IEnumerator<ContentNode> enumerator;

    private AttributeSet resource;

    private bool disposed;

    internal abstract void Accept(IPathWriter writer);

    internal abstract void Layout(ref ActionReader reader, ref AttributeSet attributes);

    private List<ContentNode> children = new List<ContentNode>();

    internal ContentNode(AttributeSet attributes)
    {
        this.resource = attributes;
    }

    internal ContentNode()
    {
        this.resource = new AttributeSet();
    }

    internal virtual void AddChild(ContentNode child)
    {
        this.children.Add(child);
    }

    internal int GetChildCount()
    {
        return this.children.Count;
    }

    /// <summary>
    /// Sets the enumerator to its initial position.
    /// </summary>
    public void Reset()
    {
        this.enumerator.Reset();
    }

    /// <summary>
    /// Advances the enumerator to the next element of the collection.
    /// </summary>
    public bool MoveNext()
    {
        return this.enumerator.MoveNext();
    }

    public IEnumerator<ContentNode> GetEnumerator()
    {
        // The list enumerator is boxed once into this field, so the returned object and this
        // node's MoveNext and Current share one position.
        this.enumerator = this.children.GetEnumerator();
        Reset();
        return this.enumerator;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    [IndexerName("ChildAt")]
    internal virtual ContentNode this[int index]
    {
        get
        {
            return this.children[index];
        }
    }

    internal AttributeSet GetResource()
    {
        return this.resource;
    }

    public ContentNode Current
    {
        get
        {
            return this.enumerator.Current;
        }
    }

    object IEnumerator.Current
    {
        get
        {
            return Current;
        }
    }

    public virtual void Dispose()
    {
        // Later calls do nothing; after the first call children is null, so AddChild and
        // GetChildCount throw.
        if (this.disposed) return;
        this.enumerator = null;
        foreach (ContentNode t in this.children)
        {
            ContentNode child = t;
            child.Dispose();
        }
        this.children.Clear();
        this.children = null;
        if (this.resource != null) this.resource.Release();
        this.resource = null;
        this.disposed = true;
    }
}
