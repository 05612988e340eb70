/// <summary>
/// A TextNodeBase fixed to 1, "VariationColorIndex" and 16426, with no other behaviour.
/// </summary>
internal sealed class SimpleRecord2 : TextNodeBase
{
    public SimpleRecord2()
        : base(1, "VariationColorIndex", 16426)
    {
    }
}
