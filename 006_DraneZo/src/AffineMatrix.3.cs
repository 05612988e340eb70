/// <summary>
/// Holds six double coefficients, A through F, as mutable public fields.
/// </summary>
internal struct AffineMatrix
{
  public double A;
  public double B;
  public double C;
  public double D;
  public double E;
  public double F;
}
