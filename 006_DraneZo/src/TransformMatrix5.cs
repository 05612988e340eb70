/// <summary>
/// Wraps a System.Drawing Matrix behind IMatrix, reading its Elements array in the order m11, m12,
/// m21, m22, dx, dy. SetM11, SetElements, Assign and Clone build a fresh Matrix from six values,
/// while the other methods act on the wrapped matrix directly. Produce hands out the live Matrix,
/// and Dispose releases it.
/// </summary>
internal sealed class TransformMatrix5 : IMatrix, IProducer<System.Drawing.Drawing2D.Matrix>, System.IDisposable {
    private System.Drawing.Drawing2D.Matrix matrix;
    public TransformMatrix5() {
        matrix = new System.Drawing.Drawing2D.Matrix();
    }
    internal TransformMatrix5(System.Drawing.Drawing2D.Matrix source) {
        // Stores the given matrix as is, so disposing this wrapper disposes the caller's matrix
        // too.
        matrix = source;
    }
    public TransformMatrix5(float m11, float m12, float m21, float m22, float dx, float dy) {
        matrix = new System.Drawing.Drawing2D.Matrix(m11, m12, m21, m22, dx, dy);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.Drawing2D.Matrix Produce() {
        return matrix;
    }
    public void SetMatrix(System.Drawing.Drawing2D.Matrix value) {
        matrix = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetM11() {
        return matrix.Elements[0];
    }
    public void SetM11(float value) {
        // The other five elements are read first so SetElements can rebuild the matrix with them
        // unchanged.
        float[] elements = matrix.Elements;
        SetElements(value, elements[1], elements[2], elements[3], elements[4], elements[5]);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetM12() {
        return matrix.Elements[1];
    }
    public void SetM12(float value) {
        matrix.Elements[1] = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetM21() {
        return matrix.Elements[2];
    }
    public void SetM21(float value) {
        matrix.Elements[2] = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetM22() {
        return matrix.Elements[3];
    }
    public void SetM22(float value) {
        matrix.Elements[3] = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetOffsetX() {
        return matrix.Elements[4];
    }
    public void SetOffsetX(float value) {
        matrix.Elements[4] = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float GetOffsetY() {
        return matrix.Elements[5];
    }
    public void SetOffsetY(float value) {
        matrix.Elements[5] = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float[] GetElements() {
        return matrix.Elements;
    }
    public IMatrix Clone() {
        // Builds a separate Matrix from the six values, so the copy and the original can change
        // and be disposed independently.
        TransformMatrix5 copy = new TransformMatrix5();
        float[] elements = matrix.Elements;
        copy.SetElements(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
        return copy;
    }
    public void Invert() {
        matrix.Invert();
    }
    public void InvertMatrix() {
        matrix.Invert();
    }
    public void Multiply(IMatrix other) {
        // The other matrix must be a TransformMatrix5, because its Matrix is reached through
        // Produce.
        matrix.Multiply((other as TransformMatrix5).Produce());
    }
    public void MultiplyWithOrder(IMatrix other, System.Drawing.Drawing2D.MatrixOrder order) {
        matrix.Multiply((other as TransformMatrix5).Produce(), order);
    }
    public void Translate(float offsetX, float offsetY) {
        matrix.Translate(offsetX, offsetY);
    }
    public void Assign(IMatrix other) {
        SetElements(other.GetM11(), other.GetM12(), other.GetM21(), other.GetM22(), other.GetOffsetX(), other.GetOffsetY());
    }
    public void SetElements(float m11, float m12, float m21, float m22, float dx, float dy) {
        // Replaces the wrapped object, so any Matrix obtained earlier through Produce no longer
        // reflects later changes.
        matrix = new System.Drawing.Drawing2D.Matrix(m11, m12, m21, m22, dx, dy);
    }
    public void TransformPoint(float x, float y, out float resultX, out float resultY) {
        float[] elements = matrix.Elements;
        // Applies only the linear part and ignores dx and dy: matrix (2,0,0,3,5,7) maps the point
        // (1,1) to (2,3).
        resultX = elements[0] * x + elements[2] * y;
        resultY = elements[1] * x + elements[3] * y;
    }
    public void TransformVector(float x, float y, out float resultX, out float resultY) {
        // Applies the inverse of the linear part using the determinant m11·m22 − m21·m12. With
        // m11=2, m22=4 and the rest 0, (4,8) maps to (2,2). A zero determinant gives infinite or
        // NaN results.
        resultX = (GetM22() * x - GetM21() * y) / (GetM11() * GetM22() - GetM21() * GetM12());
        resultY = (GetM11() * y - GetM12() * x) / (GetM11() * GetM22() - GetM21() * GetM12());
    }
    public void Transform(float x, float y, out float resultX, out float resultY) {
        float[] elements = matrix.Elements;
        // Applies the full affine map, offsets included: matrix (2,0,0,3,5,7) maps (1,1) to
        // (7,10).
        resultX = elements[0] * x + elements[2] * y + elements[4];
        resultY = elements[1] * x + elements[3] * y + elements[5];
    }
    public void Dispose() {
        if (matrix != null) {
            matrix.Dispose();
        }
    }
}
