/// <summary>
/// Visitor with one Visit overload for each of eleven DTO types, so C# overload resolution picks
/// the method from the argument's static type.
/// </summary>
internal interface IDtoVisitor
{
    void Visit(TextElementDto dataset);

    void Visit(TableDto dataset);

    void Visit(ListDto dataset);

    void Visit(SeriesDto datasetSeries);

    void Visit(LinkDto dataset);

    void Visit(GraphicDto dataset);

    void Visit(ShapeDto dataset);

    void Visit(BlankDto dataset);

    void Visit(ImageDto dataset);

    void Visit(EmptyDto dataset);

    void Visit(FormDto dataset);
}
