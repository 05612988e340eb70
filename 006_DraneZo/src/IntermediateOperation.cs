/// <summary>
/// Стиль пера, задающий окончание линии.
/// </summary>
internal sealed class IntermediateOperation : PenStyleBase
{
    /// <summary>
    /// Sets only the end cap, using the line cap this style converts to.
    /// </summary>
    public override void Apply(StrokeStyle5 style)
    {
        style.EndCap(ToLineCap());
    }

    /// <summary>
    /// Creates a new instance and passes it to CopyFrom before returning it.
    /// </summary>
    public override PenStyleBase Clone()
    {
        IntermediateOperation copy = new IntermediateOperation();
        CopyFrom(copy);
        return copy;
    }
}
