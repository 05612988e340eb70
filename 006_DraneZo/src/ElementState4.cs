/// <summary>
/// Holds mutable locked, hidden and selected flags plus an owner reference, each with its own
/// getter and setter; nothing in the class ties the flags to one another.
/// </summary>
internal sealed class ElementState4
{
    private bool locked;
    private bool hidden;
    private bool selected;
    private IHashProvider owner;

    /// <summary>
    /// Selected is not a constructor parameter, so each new instance starts unselected.
    /// </summary>
    public ElementState4(bool locked, bool hidden, IHashProvider owner)
    {
        this.locked = locked;
        this.hidden = hidden;
        this.owner = owner;
    }

    public bool IsLocked()
    {
        return locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public bool IsSelected()
    {
        return selected;
    }

    public void SetSelected(bool value)
    {
        selected = value;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    public void SetHidden(bool value)
    {
        hidden = value;
    }

    public IHashProvider GetOwner()
    {
        return owner;
    }

    public void SetOwner(IHashProvider value)
    {
        owner = value;
    }
}
