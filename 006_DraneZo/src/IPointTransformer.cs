/// <summary>
/// Applies an hzv matrix to a float array of points with the help of an IVectorMath3.
/// </summary>
internal interface IPointTransformer
{
    void Transform(float[] points, hzv matrix, IVectorMath3 math);
}
