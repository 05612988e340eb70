/// <summary>
/// Reports an integer width, height and depth.
/// </summary>
internal interface IDimensions
{
    int GetWidth();

    int GetHeight();

    int GetDepth();
}
