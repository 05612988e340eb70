/// <summary>
/// Accepts an IShapeVisitor through Apply, the target side of a visitor pairing.
/// </summary>
internal interface IVisitorTarget
{
    void Apply(IShapeVisitor visitor);
}
