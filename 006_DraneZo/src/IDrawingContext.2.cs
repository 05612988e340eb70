/// <summary>
/// Drawing contract that exposes a canvas and state, draws text or items, and clips by size
/// settings.
/// </summary>
internal interface IDrawingContext
{
    dfb GetCanvas();
    void DrawText(nwd font, double x, double y, string text, double width, double height);
    void Draw(itl item);
    void Clip(ISizeSettings settings);
    kky GetState();
}
