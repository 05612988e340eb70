internal sealed partial class SourceWrapper3 : MarkerRenderer<PolylineElement>
{
    /// <summary>
    /// Creates a copy of this node over the same source.
    /// </summary>
    /// <returns>
    /// The new node.
    /// </returns>
    public override FilterNode Clone()
    {
        // Only the current frey() and frez() results are passed to the copy.
        return new SourceWrapper3(frey(), frez());
    }
}
