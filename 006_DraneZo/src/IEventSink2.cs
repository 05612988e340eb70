/// <summary>
/// Overloaded Accept for outline items, empty shapes and grid cells.
/// </summary>
internal interface IEventSink2
{
    void Accept(OutlineItem item);

    void Accept(EmptyShape2 shape);

    void Accept(ColumnGrid.Cell2 cell);
}
