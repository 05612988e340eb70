internal sealed partial class ClonedElement : MarkerRenderer<SvgPathElement>
{
    /// <summary>
    /// Builds a copy from the values frey and frez return.
    /// </summary>
    public override FilterNode Clone()
    {
        return new ClonedElement(frey(), frez());
    }
}
