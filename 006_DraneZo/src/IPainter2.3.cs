/// <summary>
/// Paints a target by filling, stroking or clipping it with a given style.
/// </summary>
internal interface IPainter2
{
    void Fill(PaintTarget target, PaintStyle style);
    void Stroke(PaintTarget target, PaintStyle style);
    void Clip(PaintTarget target, PaintStyle style);
}
