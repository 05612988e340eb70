/// <summary>
/// Fluent canvas in which AddText and the integer and float rectangle draws each return an
/// IDrawingCanvas, so calls can be chained.
/// </summary>
internal interface IDrawingCanvas : IGraphicsStateProvider
{
    IDrawingCanvas AddText(string text);
    IDrawingCanvas DrawRectangle(string name, int x, int y, int width, int height);
    IDrawingCanvas DrawRectangleF(string name, float x, float y, float width, float height);
}
