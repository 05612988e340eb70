/// <summary>
/// Matrix operations that all return IMatrix, so calls can chain. They cover multiply and
/// pre-multiply with two operand kinds, 3D translate and scale, rotation in degrees or radians,
/// skew and axis-angle rotation.
/// </summary>
internal interface IMatrix : IRecordBase {
    IMatrix Multiply(IFontSource other);
    IMatrix PreMultiply(IFontSource other);
    IMatrix MultiplyBy(IMatrixOperand other);
    IMatrix PreMultiplyBy(IMatrixOperand other);
    IMatrix Translate(double x, double y, double z);
    IMatrix Scale(double x, double y, double z);
    IMatrix RotateDegrees(double angle);
    IMatrix RotateRadians(double angle);
    IMatrix Skew(double a, double b, double c, double d);
    IMatrix RotateAxisAngle(double x, double y, double z, double angle);
}
