/// <summary>
/// Reports an integer width, height and depth.
/// </summary>
internal interface IDimensions2
{
    int GetWidth();
    int GetHeight();
    int GetDepth();
}
