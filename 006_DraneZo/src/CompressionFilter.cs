/// <summary>
/// Enumeration of seven filter choices whose zero, and thus default, value is Auto.
/// </summary>
internal enum CompressionFilter
{
	Auto = 0,
	None = 1,
	Rle = 2,
	Flate = 3,
	LzwBaselinePredictor = 4,
	LzwOptimizedPredictor = 5,
	Jpeg = 6,
}
