/// <summary>
/// Matches element nodes whose name is one of the given names.
/// </summary>
internal sealed class ElementNameFilter : ElementFilterBase<AttributeSet>
{
    private readonly ElementName[] names;

    /// <summary>
    /// An empty names array matches nothing.
    /// </summary>
    public ElementNameFilter(params ElementName[] names)
    {
        this.names = names;
    }

    /// <summary>
    /// Only nodes from a.cluw() with NodeType 1 are tested; their ElementLookup.cngs(...).bsmn is
    /// compared with each name by Equals, and the first match returns true.
    /// </summary>
    public override bool Matches(AttributeSet a)
    {
        if (a.cluw().NodeType == 1)
        {
            AttributeContext context = (AttributeContext)(object)a.cluw();
            foreach (ElementName name in names)
            {
                if (ElementLookup.cngs(context).bsmn.Equals(name))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
