/// <summary>
/// Reports position and size as four doubles: x, y, width and height.
/// </summary>
internal interface IPoint
{
    double GetX();
    double GetY();
    double GetWidth();
    double GetHeight();
}
