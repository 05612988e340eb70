/// <summary>
/// Draws text with a pui font at a position, size and scale, and exposes the device and layout.
/// </summary>
internal interface IRenderer
{
    fng GetDevice();
    void DrawText(pui font, double x, double y, string text, double size, double scale);
    void SetPainter(IPainter painter);
    void SetOptions(yet options);
    ly GetLayout();
}
