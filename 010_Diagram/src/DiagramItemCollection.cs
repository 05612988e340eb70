/// <summary>
/// A typed collection of PointD items that adds nothing to the base Collection except its element
/// type.
/// </summary>
internal sealed class DiagramItemCollection : Aspose.Diagram.Collection<PointD>
{
    public DiagramItemCollection()
        : base()
    {
    }
}
