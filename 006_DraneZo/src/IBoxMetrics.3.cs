/// <summary>
/// Exposes a scale and an integer size, either general or for a given element, plus a settable
/// offset, a span and a collapsed state.
/// </summary>
internal interface IBoxMetrics
{
    double GetScale();
    double GetScaleFor(IElementRef element);
    int GetOffset();
    bool IsCollapsed();
    int GetSize();
    int GetSizeFor(IElementRef element);
    void SetOffset(int offset);
    int GetSpan();
}
