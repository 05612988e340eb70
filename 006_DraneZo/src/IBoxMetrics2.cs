/// <summary>
/// Box contract that is measured against a context and a provider, with settable width and height
/// and a read-only depth.
/// </summary>
internal interface IBoxMetrics2
{
    void Measure(BoxContext context, IMeasureProvider provider);
    void SetWidth(double width);
    void SetHeight(double height);
    double GetWidth();
    double GetHeight();
    double GetDepth();
}
