/// <summary>
/// Fixed record descriptor: kind 1, an XML part path and a numeric identifier.
/// </summary>
internal sealed class LineStyleRecord2 : TextNodeBase
{
    public LineStyleRecord2()
        : base(1, "vsd/visio/shapes/vsdxShape.xml", 16434)
    {
    }
}
