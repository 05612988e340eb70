/// <summary>
/// Maps four x,y points to left, top, right and bottom outputs; an overload combines two ltn values
/// instead.
/// </summary>
internal abstract class PointTransformBase
{
    public abstract void Transform(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out float left, out float top, out float right, out float bottom);

    public abstract ltn Transform(ltn first, ltn second);
}
