/// <summary>
/// Line graphics state holding INumericValue settings for width, cap, join, miter limit, flatness,
/// alpha and opacity, plus a dash pattern list. Every setting except line width has a setter.
/// </summary>
internal interface IPropertyHolder : IChannelState, IStreamObject, DocumentContext {
    INumericValue LineWidth();
    INumericValue LineCap();
    void SetLineCap(INumericValue value);
    IMutableNodeList DashPattern();
    void SetDashPattern(IMutableNodeList value);
    INumericValue LineJoin();
    void SetLineJoin(INumericValue value);
    INumericValue MiterLimit();
    void SetMiterLimit(INumericValue value);
    INumericValue Flatness();
    void SetFlatness(INumericValue value);
    INumericValue Alpha();
    void SetAlpha(INumericValue value);
    INumericValue Opacity();
    void SetOpacity(INumericValue value);
}
