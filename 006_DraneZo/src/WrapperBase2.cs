/// <summary>
/// Keeps the typed anchor given to the base constructor in Inner.
/// </summary>
internal abstract class WrapperBase2<TAnchor> : AnchoredElement where TAnchor : PropertyValue2
{
    internal readonly TAnchor Inner;

    protected WrapperBase2(TAnchor anchor) : base(anchor)
    {
        Inner = anchor;
    }
}
