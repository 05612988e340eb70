/// <summary>
/// Mutable struct with six public double fields; it is copied on assignment, and its default value
/// has all six fields at zero.
/// </summary>
internal struct Matrix2D
{
    public double ScaleX;
    public double SkewX;
    public double SkewY;
    public double ScaleY;
    public double TranslateX;
    public double TranslateY;
}
