internal sealed partial class BrushElement : ElementBase
{
    internal override void Accept(IShapeVisitor visitor)
    {
        // The element hands itself to visitor.aupg.
        visitor.aupg(this);
    }

    internal override int ElementKind
    {
        get
        {
            return 3;
        }
    }

    public BrushElement Clone()
    {
        // The cast throws InvalidCastException if acjz returns another type.
        return (BrushElement)acjz(fnex: true, gabv);
    }

    /// <summary>
    /// The copy is built in texState and filled by acpn. The deep flag is not read here.
    /// </summary>
    internal override ExpressionVisitor Clone(bool deep, Document2 texState)
    {
        gacd();
        BrushElement clone = new BrushElement(texState);
        clone.acpn(this);
        return clone;
    }
}
