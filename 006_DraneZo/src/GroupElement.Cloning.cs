internal sealed partial class GroupElement : ElementBase
{
    internal override void Accept(IShapeVisitor visitor)
    {
        // The element hands itself to visitor.adkz.
        visitor.adkz(this);
    }

    internal override int ElementKind
    {
        get
        {
            return 2;
        }
    }

    public GroupElement Clone()
    {
        // The cast throws InvalidCastException if acjz returns another type.
        return (GroupElement)acjz(fnex: true, gabv);
    }

    /// <summary>
    /// The copy is built in texState and filled by acpn. The deep flag is not read here.
    /// </summary>
    internal override ExpressionVisitor Clone(bool deep, Document2 texState)
    {
        gacd();
        GroupElement clone = new GroupElement(texState);
        clone.acpn(this);
        return clone;
    }
}
