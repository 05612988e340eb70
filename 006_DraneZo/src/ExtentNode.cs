internal sealed class ExtentNode : BezierFlattener
{
	/// <summary>
	/// Keeps the second coordinate pair as the end point.
	/// </summary>
	/// <param name="x1">The x coordinate.</param>
	/// <param name="y1">The y coordinate.</param>
	/// <param name="x2">The x coordinate.</param>
	/// <param name="y2">The y coordinate.</param>
	public override void SetExtent(double x1, double y1, double x2, double y2)
	{
		// Only the second pair is kept; x1 and y1 are ignored.
		this.bilt = x2;
		this.bilu = y2;
	}
}
