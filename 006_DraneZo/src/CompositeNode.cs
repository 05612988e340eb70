/// <summary>
/// Keeps an ordered list of IRenderable2 children and renders them by passing the same
/// QualifiedReference to each child in the order they were added.
/// </summary>
internal sealed class CompositeNode : IRenderable2
{
    private System.Collections.Generic.List<IRenderable2> children = new System.Collections.Generic.List<IRenderable2>();

    public void Add(IRenderable2 child)
    {
        this.children.Add(child);
    }

    public void Remove(IRenderable2 child)
    {
        // Removes only the first matching entry, so a child that was added twice stays in the list
        // once.
        this.children.Remove(child);
    }

    private int GetCount()
    {
        return this.children.Count;
    }

    public bool HasChildren()
    {
        return this.GetCount() > 0;
    }

    public void Render(QualifiedReference reference)
    {
        int count = this.GetCount();
        for (int i = 0; i < count; i++)
        {
            this.children[i].Render(reference);
        }
    }
}
