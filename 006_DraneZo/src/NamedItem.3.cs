/// <summary>
/// Abstract paintable base holding a display name and a style in plain fields; subclasses supply
/// kind comparison and painting, HasDisplayName tests only for a non-null name, and IsValid always
/// returns true.
/// </summary>
internal abstract class NamedItem : IPaintable2
{
    private string displayName;
    private Style style;

    public abstract bool IsSameKind(NamedItem other);

    public abstract void Paint(ILogWriter writer);

    public void SetDisplayName(string value)
    {
        displayName = value;
    }

    public string GetDisplayName()
    {
        return displayName;
    }

    public void SetStyle(Style value)
    {
        style = value;
    }

    public Style GetStyle()
    {
        return style;
    }

    public bool HasDisplayName()
    {
        return displayName != null;
    }

    public bool IsValid()
    {
        return true;
    }

    public virtual string GetKey()
    {
        return null;
    }
}
