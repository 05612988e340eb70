/// <summary>
/// A draw target that draws an image with its info, either without coordinates or at integer x and
/// y.
/// </summary>
interface IImageDrawer : DrawTarget
{
    void Draw(object image, IImageInfo info);
    void DrawAt(object image, int x, int y, IImageInfo info);
}
