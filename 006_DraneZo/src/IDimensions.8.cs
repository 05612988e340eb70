/// <summary>
/// Integer width and height, each exposed through a getter.
/// </summary>
interface IDimensions
{
    int GetWidth();
    int GetHeight();
}
