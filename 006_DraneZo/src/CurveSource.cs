/// <summary>
/// Supplies the canvas, pen, brush, font, transform, logger and graphics state a drawing step
/// reads, and applies a DrawCommand.
/// </summary>
interface CurveSource
{
    DrawingCanvas GetCanvas();
    PenSource GetPen();
    FillBrush GetBrush();
    FontFace GetFont();
    TransformState GetTransform();
    ILogger GetLogger();
    GraphicsState GetState();
    void Apply(DrawCommand command);
}
