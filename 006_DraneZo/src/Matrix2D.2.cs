/// <summary>
/// Affine 2D matrix whose default is all zeros, not identity, so set m11 and m22 to 1.
/// </summary>
internal struct Matrix2D
{
    public double m11;
    public double m12;
    public double m21;
    public double m22;
    public double offsetX;
    public double offsetY;
}
