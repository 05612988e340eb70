/// <summary>
/// Holds an angle and a pivot offset and builds a matrix that rotates about that pivot. The
/// one-argument constructor leaves both offsets at zero, so rotation is about the origin.
/// </summary>
internal sealed class RotationTransform : TransformBase3 {
    private float angle;
    private float offsetX;
    private float offsetY;
    public RotationTransform(float angle) {
        SetAngle(angle);
    }
    public RotationTransform(float angle, float offsetX, float offsetY) : this(angle) {
        SetOffsetX(offsetX);
        SetOffsetY(offsetY);
    }
    public float GetAngle() {
        return angle;
    }
    public void SetAngle(float value) {
        angle = value;
    }
    public float GetOffsetX() {
        return offsetX;
    }
    public void SetOffsetX(float value) {
        offsetX = value;
    }
    public float GetOffsetY() {
        return offsetY;
    }
    public void SetOffsetY(float value) {
        offsetY = value;
    }
    internal override System.Drawing.Drawing2D.Matrix BuildMatrix() {
        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
        // With Matrix's default prepend order, a point is first shifted by minus the offset, then
        // rotated, then shifted back. For example, an angle of 90 with offset (10,10) maps (20,10)
        // to (10,20).
        matrix.Translate(GetOffsetX(), GetOffsetY());
        matrix.Rotate(GetAngle());
        matrix.Translate(-GetOffsetX(), -GetOffsetY());
        return matrix;
    }
}
