/// <summary>
/// Writes a shape section to the owning page writer. It writes two records, then calls
/// pathWriter.AddEnd, sends the built geometry through a TextWriter2 visitor, and calls
/// pathWriter.AddStart. WriteEmptySection writes the same frame with no geometry in between.
/// </summary>
internal sealed class ShapeSectionHandler : DocumentWrapper
{
    private PathWriter pathWriter;
    public ShapeSectionHandler(PageWriter2 writer) : base(writer)
    {
        pathWriter = new PathWriter(writer);
    }
    public void WriteSection(PathBuilder3 builder)
    {
        GetOwner().WriteRecord(1, 4, false);
        GetOwner().WriteRecord(0, 4, false);
        pathWriter.AddEnd();
        ShapeGeometry geometry = builder.BuildPath();
        TextWriter2 visitor = new TextWriter2(pathWriter);
        geometry.Apply(visitor);
        pathWriter.AddStart();
    }
    public void WriteEmptySection()
    {
        GetOwner().WriteRecord(1, 4, false);
        GetOwner().WriteRecord(0, 4, false);
        pathWriter.AddEnd();
        pathWriter.AddStart();
    }
}
