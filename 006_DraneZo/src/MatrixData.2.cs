/// <summary>
/// Six double coefficients, A through F; a default value has all six at zero.
/// </summary>
internal struct MatrixData
{
  public double A;
  public double B;
  public double C;
  public double D;
  public double E;
  public double F;
}
