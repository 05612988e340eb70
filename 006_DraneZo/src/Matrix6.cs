/// <summary>
/// Mutable struct of six public doubles, a through f; a copy duplicates all six.
/// </summary>
internal struct Matrix6
{
    public double a;
    public double b;
    public double c;
    public double d;
    public double e;
    public double f;
}
