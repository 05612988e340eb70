/// <summary>
/// Represents a positioned cell which keeps its span values.
/// </summary>
internal sealed class PositionElement : SpannedCell
{
    internal PositionElement()
    {
    }

    public override string Name => Constants.SectionChildrenNodeName;

    /// <summary>
    /// Clones the current node along with its span values and attributes.
    /// </summary>
    /// <returns>A cloned <see cref="PositionElement"/> instance.</returns>
    public override HtmlNode Clone()
    {
        PositionElement node = new PositionElement();
        node.rowSpan = this.rowSpan;
        node.columnSpan = this.columnSpan;
        // Span attributes are excluded because the copied span fields regenerate them.
        AttributeCollection.CopyAttributesExcept(this.GetAttributes(), node.GetAttributes(), SpannedCell.SpanAttributeNames);
        return node;
    }

    internal static PositionElement FromAttributes(AttributeCollection source)
    {
        PositionElement node = new PositionElement();
        SpannedCell.ReadAttributes(node, source);
        return node;
    }
}
