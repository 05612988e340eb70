/// <summary>
/// Holds a base and an applied TransformMatrix4. Combine calls ffsu on the base, then ffsh with the
/// applied matrix and MatrixOrder.Append, so the applied matrix is ordered after the base in the
/// result.
/// </summary>
internal sealed class MatrixPair {
    private TransformMatrix4 appliedMatrix;
    private TransformMatrix4 baseMatrix;
    public MatrixPair(TransformMatrix4 clone, TransformMatrix4 value)
    {
        baseMatrix = clone;
        appliedMatrix = value;
    }
    public TransformMatrix4 Combine()
    {
        var clone = baseMatrix.ffsu();
        clone.ffsh(appliedMatrix, System.Drawing.Drawing2D.MatrixOrder.Append);
        return clone;
    }
    public TransformMatrix4 BaseMatrix() => baseMatrix;
    public void BaseMatrix(TransformMatrix4 value)
    {
        baseMatrix = value;
    }
    public TransformMatrix4 AppliedMatrix() => appliedMatrix;
    public void AppliedMatrix(TransformMatrix4 value)
    {
        appliedMatrix = value;
    }
}
