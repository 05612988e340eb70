/// <summary>
/// Transforms a float point array using a SampleValidator and an IVectorMath helper.
/// </summary>
internal interface IPathTransformer
{
    void Transform(float[] points, SampleValidator validator, IVectorMath math);
}
