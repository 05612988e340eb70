/// <summary>
/// A shape that also reports its integer width and height.
/// </summary>
internal interface IBoundedShape : IShape
{
    int GetWidth();
    int GetHeight();
}
