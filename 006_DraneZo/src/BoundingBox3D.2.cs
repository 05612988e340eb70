/// <summary>
/// Holds the minimum and maximum X, Y and Z of an axis-aligned three-dimensional box.
/// </summary>
internal struct BoundingBox3D
{
	public double MinX;
	public double MinY;
	public double MinZ;
	public double MaxX;
	public double MaxY;
	public double MaxZ;
}
