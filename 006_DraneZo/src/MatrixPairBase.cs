/// <summary>
/// Base class that supplies two float arrays, A and B, as its matrices.
/// </summary>
internal abstract class MatrixPairBase : IMatrixBase
{
    public abstract float[] GetMatrixA();

    public abstract float[] GetMatrixB();
}
