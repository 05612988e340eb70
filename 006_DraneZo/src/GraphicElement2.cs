/// <summary>
/// Layout container bound to an index. Render asks the style set's painter for a positioned item
/// for that index, adds it as a child and returns it. The cloning override builds a new instance
/// from the same spacing, padding, index and style set, then copies the location.
/// </summary>
internal sealed class GraphicElement2 : LayoutContainer
{
    protected int elementIndex;

    public GraphicElement2(float width, Orientation2 parent, int id, TableBuilder2 writer) : base(width, parent, writer)
    {
        this.elementIndex = id;
    }

    public PositionedItem2 Render()
    {
        PositionedItem2 item = this.styleSet.GetPainter().__nffecdad03635f524fabad42f(this.elementIndex, this);
        this.AddChild(item);
        return item;
    }

    public override LayoutContainer __ne282bacd809af320ebc71963()
    {
        GraphicElement2 copy = new GraphicElement2(this.spacing, this.GetPadding(), this.elementIndex, this.styleSet);
        copy.SetLocation2(this.GetLocation());
        return copy;
    }
}
