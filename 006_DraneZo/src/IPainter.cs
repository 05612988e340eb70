/// <summary>
/// Paints a surface with style, element or context overloads, creates paint contexts and counts
/// paints.
/// </summary>
internal interface IPainter {
    void Paint(zls surface);
    void Paint(zls surface, esa style);
    void Paint(zls surface, swz element);
    void Paint(zls surface, qzv context);
    qzv CreatePaintContext(lpb source, esa style);
    int GetPaintCount();
}
