/// <summary>
/// A mutable pair of double coordinates whose default value is (0, 0).
/// </summary>
internal struct PointD
{
	public double X { get; set; }

	public double Y { get; set; }
}
