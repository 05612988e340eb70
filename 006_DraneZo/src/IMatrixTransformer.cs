/// <summary>
/// Transforms a matrix and returns the resulting matrix.
/// </summary>
internal interface IMatrixTransformer
{
    IMatrix2 Transform(IMatrix2 p0);
}
