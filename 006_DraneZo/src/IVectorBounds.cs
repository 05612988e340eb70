/// <summary>
/// Float accessors for a rectangle's X, Y, width and height.
/// </summary>
internal interface IVectorBounds
{
    float GetX();

    float GetY();

    float GetWidth();

    float GetHeight();
}
