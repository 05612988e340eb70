/// <summary>
/// Read-only element collection that copies the elements produced by an ItemList10 over the given
/// root and state into a List once, at construction. Indexing, Length and enumeration all read that
/// copied list.
/// </summary>
internal sealed class ElementList11 : HtmlCollection
{
    private System.Collections.Generic.List<Element6> _fragments;
    public ElementList11(Node4 root, NodeFlagSource state)
    {
        _fragments = new System.Collections.Generic.List<Element6>(new ItemList10(root, state));
    }
    public override Element6 this[int index]
    {
        get { return _fragments[index]; }
    }
    public override int Length
    {
        get { return _fragments.Count; }
    }
    public override System.Collections.Generic.IEnumerator<Element6> GetEnumerator()
    {
        return _fragments.GetEnumerator();
    }
}
