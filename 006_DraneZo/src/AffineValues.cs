/// <summary>
/// Six mutable double fields held in one value type, so assignment copies all six.
/// </summary>
struct AffineValues
{
    public double ElementA;
    public double ElementB;
    public double ElementC;
    public double ElementD;
    public double ElementE;
    public double ElementF;
}
