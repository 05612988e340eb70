using System.Collections.Generic;
/// <summary>
/// Node that owns an ordered list of child boxes plus depth/order state flags. The child list is
/// created lazily, so it may be null until the first child is attached.
/// </summary>
internal class ElementNode8 : LayoutBox7
{
    protected int depth;
    protected int order;
    private bool locked;
    private bool hidden;
    private bool selected;
    private bool focused;
    protected List<LayoutBox7> Children;
    /// <summary>
    /// Sets the child's parent before adding it, so the child already points here when it appears
    /// in the list. Adding the same child twice stores it twice.
    /// </summary>
    public override void OnAttached(LayoutBox7 child)
    {
        if (Children == null)
        {
            Children = new List<LayoutBox7>();
        }
        child.SetParent(this);
        Children.Add(child);
    }
    public virtual void Append2(ItemLayout item)
    {
        this.OnAttached(item);
    }
    /// <summary>
    /// Returns the live list, or null when no child was ever attached.
    /// </summary>
    public List<LayoutBox7> GetChildren()
    {
        return this.Children;
    }
    /// <summary>
    /// Treats both a null list and an empty list as having no children.
    /// </summary>
    public virtual bool HasNoChildren()
    {
        if (this.Children == null)
        {
            return true;
        }
        return this.Children.Count == 0;
    }
    public void SetDepthState(int depth, bool locked, bool hidden)
    {
        this.depth = depth;
        this.locked = locked;
        this.hidden = hidden;
    }
    public void SetOrderState(int order, bool selected, bool focused)
    {
        this.order = order;
        this.selected = selected;
        this.focused = focused;
    }
    public int GetDepth()
    {
        return this.depth;
    }
    public bool IsSelected2()
    {
        return this.selected;
    }
    public bool IsFocused2()
    {
        return this.focused;
    }
    public int GetOrder2()
    {
        return this.order;
    }
    public bool IsLocked()
    {
        return this.locked;
    }
    public bool IsHidden2()
    {
        return this.hidden;
    }
}
