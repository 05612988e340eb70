/// <summary>
/// Mutable value type holding six public double fields and no other members.
/// </summary>
internal struct AffineMatrix4
{
	public double A;
	public double B;
	public double C;
	public double D;
	public double E;
	public double F;
}
