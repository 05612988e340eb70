/// <summary>
/// Transforms a float array of points with an ung matrix, using geometry operations supplied by the
/// caller.
/// </summary>
internal interface IVertexTransformer
{
    void Transform(float[] points, ung matrix, IGeometryOps operations);
}
