/// <summary>
/// Applies a Matrix2 through its single Apply method.
/// </summary>
internal interface ILoaderHook
{
    void Apply(Matrix2 matrix);
}
