/// <summary>
/// Draws text, paths and images on a page and exposes its render state and content.
/// </summary>
internal interface IPageRenderer
{
    IRenderState GetRenderState();
    void DrawText(IFont font, double x, double y, string text, double size, double spacing);
    void DrawPath(IPathShape path);
    void DrawImage(IImageShape image);
    IPageContent GetPageContent();
}
