/// <summary>
/// Value struct of six public doubles A through F, all zero by default.
/// </summary>
internal struct Matrix2D
{
    public double A;

    public double B;

    public double C;

    public double D;

    public double E;

    public double F;
}
