/// <summary>
/// Creates a disposable IGraphicsCanvas2 from an integer width and height.
/// </summary>
internal interface ISurfaceFactory
{
    IGraphicsCanvas2 CreateSurface(int width, int height);
}
