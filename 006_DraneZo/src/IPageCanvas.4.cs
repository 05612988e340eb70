/// <summary>
/// A canvas contract that draws items, images and paths and can be cleared.
/// </summary>
internal interface IPageCanvas : ys
{
    void DrawItem(qpq item);
    void DrawImage(xfi image);
    void DrawPath(ngp path);
    void Clear();
}
