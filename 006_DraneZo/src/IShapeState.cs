/// <summary>
/// Shape state with an alignment setter, an adapter, bounds, and height, width and visibility that
/// can be read and written.
/// </summary>
internal interface IShapeState
{
    void SetAlignment(TextAlignment2 alignment);
    IAdapter GetAdapter();
    double GetHeight();
    void SetHeight(double height);
    double GetWidth();
    void SetWidth(double width);
    IBoundsMeasure GetBounds();
    bool IsVisible();
    void SetVisible(bool visible);
}
