/// <summary>
/// Drawing target exposing its canvas and metrics, and drawing sized text at a position, writable
/// objects and images.
/// </summary>
internal interface IGraphicsTarget
{
    DrawingCanvas GetCanvas();
    void DrawText(TextFont font, double x, double y, string text, double width, double height);
    void DrawObject(IWritable item);
    void DrawImage(IColorSetter image);
    MetricsInfo GetMetrics();
}
