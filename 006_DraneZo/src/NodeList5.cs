/// <summary>
/// Child list that is also its own enumerator. Children are kept in a private List that the
/// mutators edit directly, and foreach walks it with one shared position field that starts at -1.
/// GetChildren flattens one level down by collecting each child's own children.
/// </summary>
internal abstract class NodeList5 : DrawableElement, System.Collections.Generic.IEnumerable<DrawableElement>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<DrawableElement>, System.Collections.IEnumerator, System.IDisposable
{
    private readonly System.Collections.Generic.List<DrawableElement> children = new System.Collections.Generic.List<DrawableElement>();

    private int position = -1;

    protected NodeList5()
    {
    }

    /// <summary>
    /// The enumerator reads the children list directly, so overriding GetCount or GetChild does not
    /// change what foreach yields.
    /// </summary>
    public virtual int GetCount()
    {
        return children.Count;
    }

    public virtual DrawableElement GetChild(int index)
    {
        return children[index];
    }

    public virtual DrawableElement AddChild(DrawableElement child)
    {
        children.Add(child);
        return child;
    }

    public virtual void RemoveChild(DrawableElement child)
    {
        children.Remove(child);
    }

    public virtual DrawableElement InsertChild(int index, DrawableElement child)
    {
        children.Insert(index, child);
        return child;
    }

    public virtual void RemoveChildAt(int index)
    {
        children.RemoveAt(index);
    }

    public virtual void ClearChildren()
    {
        children.Clear();
    }

    /// <summary>
    /// Returns this rather than a new enumerator, so nested or simultaneous loops over the same
    /// list share one cursor and disturb each other.
    /// </summary>
    public System.Collections.Generic.IEnumerator<DrawableElement> GetEnumerator()
    {
        return this;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this;
    }

    public bool MoveNext()
    {
        position++;
        if (position >= children.Count)
        {
            // Position resets when the end is reached, and also in Dispose, which foreach calls
            // when a loop breaks early or throws.
            Reset();
            return false;
        }
        return true;
    }

    public void Reset()
    {
        position = -1;
    }

    public DrawableElement Current
    {
        get
        {
            // Read before MoveNext or after the end, position is -1 and the List indexer throws
            // ArgumentOutOfRangeException.
            return children[position];
        }
    }

    object System.Collections.IEnumerator.Current
    {
        get
        {
            return children[position];
        }
    }

    public void Dispose()
    {
        Reset();
    }

    public override Node5[] GetChildren()
    {
        System.Collections.Generic.List<Node5> list = new System.Collections.Generic.List<Node5>();
        // This loop moves the shared cursor and leaves it at -1, so it must not run inside another
        // loop over the same list.
        foreach (DrawableElement child in this)
        {
            list.AddRange(child.GetChildren());
        }
        return list.ToArray();
    }
}
