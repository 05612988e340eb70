/// <summary>
/// Plain mutable struct of six doubles, all of which default to zero.
/// </summary>
internal struct AffineMatrix
{
    public double Element1;
    public double Element2;
    public double Element3;
    public double Element4;
    public double Element5;
    public double Element6;
}
