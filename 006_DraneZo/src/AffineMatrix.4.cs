/// <summary>
/// Holds six double coefficients as public mutable fields, with no behavior.
/// </summary>
internal struct AffineMatrix
{
    public double Coefficient1;
    public double Coefficient2;
    public double Coefficient3;
    public double Coefficient4;
    public double Coefficient5;
    public double Coefficient6;
}
