/// <summary>
/// Extends IAnimationFrame with integer width and height getters for a bitmap.
/// </summary>
internal interface IBitmapReader :
    IAnimationFrame
{
    int GetWidth();
    int GetHeight();
}
