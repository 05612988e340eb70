/// <summary>
/// Wraps a display name given at construction, returns it from ToString, and passes itself to a
/// visitor through VisitStringLiteral.
/// </summary>
internal class NamedItem4 : TypeNode, IVisitable2
{
    private string displayName;

    public string GetDisplayName()
    {
        return displayName;
    }

    public NamedItem4(string displayName)
    {
        this.displayName = displayName;
    }

    public override string ToString()
    {
        return GetDisplayName();
    }

    public override void Accept(IElementVisitor visitor)
    {
        visitor.VisitStringLiteral(this);
    }
}
