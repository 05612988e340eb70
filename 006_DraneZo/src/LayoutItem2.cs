/// <summary>
/// Abstract base whose ParentKind is fixed in the constructor, because the setter is private.
/// Subclasses supply Arrange, Clone and the typed Equals. The ICloneable Clone forwards to the
/// typed Clone. GetHashCode is only the ParentKind cast to int, so items that subclasses treat as
/// equal must share a parent kind. Equals(object) returns false for null; any other object is
/// passed on with an "as" cast, so a non-LayoutItem2 reaches the typed Equals as null.
/// </summary>
internal abstract class LayoutItem2 : ICopyable2<LayoutItem2>, System.ICloneable, System.IEquatable<LayoutItem2>
{
    private ParentKind parent;

    public abstract IPaint Arrange(System.Drawing.RectangleF bounds);

    public abstract LayoutItem2 Clone();

    public abstract bool Equals(LayoutItem2 other);

    public LayoutItem2(ParentKind parent)
    {
        SetParent(parent);
    }

    public ParentKind GetParent()
    {
        return parent;
    }

    private void SetParent(ParentKind value)
    {
        parent = value;
    }

    object System.ICloneable.Clone()
    {
        return Clone();
    }

    public override int GetHashCode()
    {
        return (int)GetParent();
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        return Equals(obj as LayoutItem2);
    }
}
