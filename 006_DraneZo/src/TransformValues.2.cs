/// <summary>
/// Plain value struct of four matrix elements and two offsets.
/// </summary>
internal struct TransformValues
{
    public double M11;
    public double M12;
    public double M21;
    public double M22;
    public double OffsetX;
    public double OffsetY;
}
