/// <summary>
/// Supplies a frame, width and optional height brushes, a computed value, two margins and a float
/// scale.
/// </summary>
internal interface IFrameMetrics
{
    FrameInfo GetFrame();
    IBrushBase GetWidth();

    IBrushBase? GetHeight();

    ComputedValue GetComputedValue();
    MarginValue GetMargin();
    MarginValue GetTopMargin();
    float GetScale();
}
